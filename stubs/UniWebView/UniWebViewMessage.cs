// Stand-in for the UniWebView plugin's UniWebViewMessage: a page message "scheme://path?key=value&..."
// split into its parts (a plain word is the path, under the "uniwebview" scheme).
using System;
using System.Collections.Generic;

public class UniWebViewMessage
{
	public readonly string rawMessage;
	public readonly string scheme = "uniwebview";
	public readonly string path;
	public readonly Dictionary<string, string> args = new Dictionary<string, string>();

	public UniWebViewMessage(string raw)
	{
		rawMessage = raw;
		string rest = raw;
		int schemeEnd = raw.IndexOf("://", StringComparison.Ordinal);
		if (schemeEnd >= 0)
		{
			scheme = raw.Substring(0, schemeEnd);
			rest = raw.Substring(schemeEnd + 3);
		}
		int query = rest.IndexOf('?');
		path = Uri.UnescapeDataString(query >= 0 ? rest.Substring(0, query) : rest);
		if (query < 0)
			return;
		foreach (string pair in rest.Substring(query + 1).Split('&'))
		{
			if (pair.Length == 0)
				continue;
			int eq = pair.IndexOf('=');
			string key = Uri.UnescapeDataString(eq >= 0 ? pair.Substring(0, eq) : pair);
			args[key] = eq >= 0 ? Uri.UnescapeDataString(pair.Substring(eq + 1)) : "";
		}
	}
}
