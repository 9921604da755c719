// Stand-in for the Facebook Unity SDK's FBResult: the text of an answer and its error (null when none).
public class FBResult
{
	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
}
