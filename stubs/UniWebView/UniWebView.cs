// Stand-in for the UniWebView plugin's UniWebView component: a web view as a renderer, no page is drawn.
// Load reports its load to OnLoadComplete; the host hands a message from the page to DeliverMessage.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;

	public string url;
	public UniWebViewEdgeInsets insets;

	public void Load()
	{
		Debug.Log("UniWebView.Load: " + url);
		if (OnLoadComplete != null)
			OnLoadComplete(this, true, null);
	}

	public void Show()
	{
		Debug.Log("UniWebView.Show: " + url + " (insets top " + insets.top + ", bottom " + insets.bottom + ")");
	}

	public void Hide()
	{
		Debug.Log("UniWebView.Hide");
	}

	public void CleanCache()
	{
	}

	// Host hook: the page sends "uniwebview://path?key=value" (or a plain word, taken as the path).
	public void DeliverMessage(string raw)
	{
		Debug.Log("UniWebView page message: " + raw);
		if (OnReceivedMessage != null)
			OnReceivedMessage(this, new UniWebViewMessage(raw));
	}
}
