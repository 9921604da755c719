// Stand-in for the UniWebView plugin's UniWebViewHelper: this host is no iOS device.
public static class UniWebViewHelper
{
	public static bool RunningOnRetinaIOS()
	{
		return false;
	}
}
