using UnityEngine;

/// <summary>
/// Lets the player share a score and level through a Facebook post, a tweet or a text message.
/// </summary>
public class ShareScorePanel : GUIPanelBase 
{
//-------------------------------------------------------------------------------
	public GUIPanelBase twitterPanel;
	public TwitterProcessingPanel twitterProcessingPanel;
//-------------------------------------------------------------------------------
    void OnEnable()
    {
		// Listeners are added and removed alongside OnEnable and OnDisable, so results that arrive
		// while the panel is disabled are ignored.
		EventManager<SERVICE_RESULTS, string>.AddListener(GAME_EVENTS.SERVICES_FB_LOGIN_RESULT, OnFacebookLogin);
		EventManager<SERVICE_RESULTS, string>.AddListener(GAME_EVENTS.SERVICES_TWITTER_RESULT, OnTwitterResult);
    }
//-------------------------------------------------------------------------------
    void OnDisable()
    {
		EventManager<SERVICE_RESULTS, string>.RemoveListener(GAME_EVENTS.SERVICES_FB_LOGIN_RESULT, OnFacebookLogin);
		EventManager<SERVICE_RESULTS, string>.RemoveListener(GAME_EVENTS.SERVICES_TWITTER_RESULT, OnTwitterResult);
    }
//-------------------------------------------------------------------------------
	public void ShareFacebook()
	{
		Debug.Log("Sharing to Facebook");
		
		//post to fb wall
		if(FB.IsLoggedIn)
			PostToFBWall();
		else 
			EventManager.Broadcast(GAME_EVENTS.SERVICES_FB_LOGIN);
	} 
//-------------------------------------------------------------------------------
	//orignally existed becuase part of a sequence of events
	public void Cancel()
	{
		Deactivate(0);
	}
//-------------------------------------------------------------------------------
	public void ShareTwitter()
	{
		//activate a panel that requests a twitter username and password
		twitterPanel.Activate(0);	
	}
//-------------------------------------------------------------------------------
	public void ShareSMS()
	{
		// The recipient is left empty so the player picks one. The level is shown 1-based:
		// currentLevelNumber 0 appears as level 1. The body is escaped for the URL.
		Application.OpenURL("sms:" + "" + "?body=" + 
			System.Uri.EscapeDataString(string.Format(Language.Get("SHARE_SMS_MESSAGE"), GameManager.player.score, GameManager.currentLevelNumber + 1)));
        FlurryAnalytics.Instance().LogEvent("Message_Share_SMS_Score", new string[] { "PlayerScore:" + GameManager.player.score.ToString() });
	}
//-------------------------------------------------------------------------------
	void PostToFBWall()
	{
        FlurryAnalytics.Instance().LogEvent("Message_Share_Facebook_Score", new string[] { "PlayerScore:" + GameManager.player.score.ToString() });
		FB.Feed(
			"",
			"https://www.game.example/facebook",
			Language.Get("FACEBOOK_SHARE_LINK_NAME"),
			Language.Get("FACEBOOK_SHARE_LINK_CAPTION"),
			string.Format( Language.Get("FACEBOOK_SHARE_LINK_DESCRIPTION"), GameManager.player.score, GameManager.currentLevelNumber + 1),
			"https://cdn.game.example/ApplicationAssets/game-icon.png");
	}
//-------------------------------------------------------------------------------
	// this function gets called after a login attempt was made in this panel
	void OnFacebookLogin(SERVICE_RESULTS result, string error)
	{
		// A cancelled or failed login only writes a log line; the panel stays open.
		switch(result)
		{
		case SERVICE_RESULTS.SUCCESSFUL:
			PostToFBWall();
			Debug.Log("login successful");
			break;
		case SERVICE_RESULTS.CANCELLED:
			Debug.Log("login cancelled");
			break;
		case SERVICE_RESULTS.FAILED:
			Debug.Log("login failed: " + error);
			break;
		}
	}
//-------------------------------------------------------------------------------
	// this function gets called after a posting an attempt was made using twitter
	void OnTwitterResult(SERVICE_RESULTS result, string error)
	{	
		// Only SUCCESSFUL and FAILED are handled; any other result leaves the processing panel
		// showing its loader.
		switch(result)
		{
		case SERVICE_RESULTS.SUCCESSFUL:
			twitterProcessingPanel.MessagePosted();
		    FlurryAnalytics.Instance().LogEvent("Message_Share_Twitter_Score", new string[] { "PlayerScore:" + GameManager.player.score.ToString() });
			Debug.Log("login successful");
			break;
		case SERVICE_RESULTS.FAILED:
			twitterProcessingPanel.FailedToPostMessage(error);
			Debug.Log("login failed: " + error);
			break;
		}
	}

//-------------------------------------------------------------------------------	
}
