// Stand-in for the UniWebView plugin's UniWebViewEdgeInsets: the web view's top and bottom margins (the side ones are not kept).
public class UniWebViewEdgeInsets
{
	public int top, bottom;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.bottom = bottom;
	}
}
