// Stand-in for the UniWebView plugin's UniWebViewMessage: a page message "scheme://path?key=value&..."
// and its path (a plain word is the path).
using System;

public class UniWebViewMessage
{
	public readonly string rawMessage;
	public readonly string path;

	public UniWebViewMessage(string raw)
	{
		rawMessage = raw;
		string rest = raw;
		int schemeEnd = raw.IndexOf("://", StringComparison.Ordinal);
		if (schemeEnd >= 0)
			rest = raw.Substring(schemeEnd + 3);
		int query = rest.IndexOf('?');
		path = Uri.UnescapeDataString(query >= 0 ? rest.Substring(0, query) : rest);
	}
}
