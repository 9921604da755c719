/*
 * Shows a web page in a UniWebView inset between top and bottom screen margins. Init subscribes to
 * the view's message and load-complete events. UpdatePanelInfo sets the insets, picks a page that
 * depends on the language and starts loading. The view becomes visible only after a successful
 * load, and deactivating the panel hides it. A buy message from the page opens the app link prompt
 * through GUIManager.
 */
using UnityEngine;

public class WEBViewPanel : GUIPanelBase 
{
//-------------------------------------------------------------------------------
	public GameObject uniWebView;
	
	public float screenPercentageTop;
	public float screenPercentageBottom;

	/// <summary>
	/// 2 on retina iOS, otherwise 1; it divides the margins computed from Screen.height.
	/// </summary>
	private int uiFactor;
//-------------------------------------------------------------------------------
	public WEBViewPanel()
	{
	}
//-------------------------------------------------------------------------------------------
	public override void Init()
	{
		uiFactor = UniWebViewHelper.RunningOnRetinaIOS() ? 2 : 1;
		
		// Handlers are added with +=, so each call to Init adds another subscription.
		uniWebView.GetComponent<UniWebView>().OnReceivedMessage += OnReceiveMessage;
		uniWebView.GetComponent<UniWebView>().OnLoadComplete += OnLoadComplete;
	}
//-------------------------------------------------------------------------------
	protected override void UpdatePanelInfo()
	{
        // Margins are fractions of screen height; e.g. height 1136 and top 0.1 on retina give
        // (int)(113.6 / 2) = 56.
        uniWebView.GetComponent<UniWebView>().insets = new UniWebViewEdgeInsets((int)(Screen.height * screenPercentageTop / uiFactor), 0, (int)(Screen.height * screenPercentageBottom / uiFactor), 0);
		
		string url = "http://www.game.example/";
		// Spanish gets its own path segment; every other language uses the default one.
		if(Language.CurrentLanguage() == LanguageCode.ES)
		{
			url += "es/mas/";
		}
		else
		{
			url += "more/";
		}
		url += "free.html";
		uniWebView.GetComponent<UniWebView>().url = url;
        uniWebView.GetComponent<UniWebView>().Load();
	}
//-------------------------------------------------------------------------------
	protected override void OnActivate()
	{
        FlurryAnalytics.Instance().LogTimedEvent("Event_User_Viewed_More");		
	}
//-------------------------------------------------------------------------------
	void ShowWebview()
	{	
		uniWebView.GetComponent<UniWebView>().CleanCache();
        uniWebView.SendMessage("Show");
	}
//-------------------------------------------------------------------------------
	protected override void OnDeactivate()
	{
        uniWebView.SendMessage("Hide");
        FlurryAnalytics.Instance().EndTimedEvent("Event_User_Viewed_More");
	}
//-------------------------------------------------------------------------------
	void OnReceiveMessage(UniWebView webView, UniWebViewMessage message) {
		Debug.Log("Received message: " + message.rawMessage);
		
		if (message.path == "buy") {
			//show gameapp confirmation prompt
			MonoSingleton<GUIManager>.Instance.ShowGameAppLink();
		}
    }
//-------------------------------------------------------------------------------
    void OnLoadComplete(UniWebView webView, bool success, string errorMessage) {
        // Called only for finished loads; on failure the view stays hidden and the error is only
        // logged.
        if (success) {
            ShowWebview();
        } else {
            Debug.LogError("Webview error: " + errorMessage);
        }
    }
//-------------------------------------------------------------------------------
}
