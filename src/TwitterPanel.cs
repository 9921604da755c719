using UnityEngine;

/// <summary>
/// Lets the player edit the prefilled score tweet before it is sent.
/// </summary>
public class TwitterPanel : GUIPanelBase 
{
	public GUIPanelBase twitterProcessingPanel;
	
	public UIInput tweetInput;
	
	protected override void OnActivate()
	{
	    tweetInput.defaultText = string.Format( Language.Get("SHARE_TWITTER_MESSAGE"), GameManager.player.score, GameManager.currentLevelNumber + 1);
		// The value and the label are both set, because changing defaultText alone does not
		// refresh the visible text.
		tweetInput.value = tweetInput.defaultText;	//we have to set the label since the changing default text doesn't update it
		tweetInput.label.text = tweetInput.defaultText; 
	}
	
	public void ShowTwitterProcessing()
	{
		//show the proccessing thing wait for a response
		twitterProcessingPanel.Activate(0);
		
		//send a tweet
		twitterProcessingPanel.gameObject.GetComponent<TwitterProcessingPanel>().SendToTwitter(tweetInput.value);
		//hide thing
		Hide();
	}
	
	public void Hide()
	{
		Deactivate(0);
	}
}
