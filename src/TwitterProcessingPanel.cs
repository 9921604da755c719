/*
 * Shows the progress of a tweet. SendToTwitter asks TwitterService to post and shows the loader.
 * MessagePosted and FailedToPostMessage, called from ShareScorePanel's Twitter result handler,
 * hide the loader and show a localized success or failure text.
 */
using UnityEngine;

public class TwitterProcessingPanel : GUIPanelBase 
{
	public UISprite loaderSprite;
	public UILabel resultLabel;
	public UIButton okButton;
	
	public float timeoutSeconds;
	
	bool resultReceived = false;
	bool timedOut = false;
	
    //-------------------------------------------------------------------------------
	public TwitterProcessingPanel()
	{
	}
    //-------------------------------------------------------------------------------
	public void SendToTwitter(string message)
	{
		MonoSingleton<TwitterService>.Instance.PostToTwitter(message);
		
		// The loader is shown and any earlier result hidden, so a reused panel does not show an
		// old outcome.
		loaderSprite.gameObject.SetActive(true);
		resultLabel.gameObject.SetActive(false);
	}
	
	public void MessagePosted()
	{
		//show message was posted on panel
		resultLabel.gameObject.SetActive(true);
		resultLabel.text = Language.Get("SHARE_TWITTER_PROCESSED_SUCCESS");
		loaderSprite.gameObject.SetActive(false);
	}
	//-------------------------------------------------------------------------------
	public void FailedToPostMessage(string err)
	{
		//show that we could not tweet the error
		resultLabel.gameObject.SetActive(true);
		resultLabel.text = Language.Get("SHARE_TWITTER_PROCESSED_FAIL");
		loaderSprite.gameObject.SetActive(false);
		// The error detail goes only to the log; the player sees the general failure text.
		Debug.Log(err);
	}
	
	public void Hide()
	{
		Deactivate(0);
	}

    //-------------------------------------------------------------------------------
 
}
