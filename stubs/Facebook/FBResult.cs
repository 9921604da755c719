// Stand-in for the Facebook Unity SDK's FBResult: the text of an answer and its error (null: no call fails here).
public class FBResult
{
	public FBResult(string text)
	{
		Text = text;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
}
