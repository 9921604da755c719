/*
 * Drives the main menu: at Init it hides the Game Center icon, shows the free background texture
 * and handles Facebook auto-login through the stored "FBAutoLogin" preference. When that
 * preference is missing, the player is asked once through a delayed confirmation dialogue; when it
 * is 1, login is requested by broadcasting an event. Init also defaults "AutoGameServiceLogin" to
 * on and starts a game-service login if the local user isn't authenticated. The share buttons post
 * through Facebook, SMS or Twitter and log analytics events. A Facebook share made while logged
 * out is held in shareToFB and completed when the login result event reports success.
 */
using UnityEngine;
using System.Collections;

public class MainMenuPanel : GUIPanelBase
{
    public UIWidget gameCenterIcon;
    public UIWidget faceBookIcon;
    public UIWidget buyNowButton;

    public GUIPanelBase facebookLoginConfirmationPanel;

    public UITexture backgroundTexture;
    public Texture freeMainScreenTexture;
    public Texture fullMainScreenTexture;

    private bool FBloginTried = false;

    //Controls the use of Facebook login when using share
    bool shareToFB = false;

    void OnEnable()
    {
        // These listeners are paired with removals in OnDisable, so only an enabled menu reacts to
        // login results.
        EventManager<SERVICE_RESULTS, string>.AddListener(GAME_EVENTS.SERVICES_GC_LOGIN_RESULT, GameCenterLoginResult);
        EventManager<SERVICE_RESULTS, string>.AddListener(GAME_EVENTS.SERVICES_FB_LOGIN_RESULT, FacebookLoginResult);
    }

    void OnDisable()
    {
        EventManager<SERVICE_RESULTS, string>.RemoveListener(GAME_EVENTS.SERVICES_GC_LOGIN_RESULT, GameCenterLoginResult);
        EventManager<SERVICE_RESULTS, string>.RemoveListener(GAME_EVENTS.SERVICES_FB_LOGIN_RESULT, FacebookLoginResult);
    }

    public override void Init()
    {
        base.Init();
		
		// This will make the GameCenter icon to disappear, since we can not use it as a login (we'll use facebook instead)
        gameCenterIcon.transform.parent.gameObject.SetActive(false);
        
        backgroundTexture.mainTexture = freeMainScreenTexture;

        // The key stays absent until the player answers the dialogue, because both
        // AcceptFBAutoLogin and DeclineFBAutoLogin write it; after one answer the prompt is not
        // shown again.
        if (!PlayerPrefs.HasKey("FBAutoLogin"))
        {        
			facebookLoginConfirmationPanel.GetComponent<ConfirmationDialoguePanel>().SetStringKeys("FACEBOOK_LOGIN_DIALOGUE_TITLE", "FACEBOOK_LOGIN_DIALOGUE_MESSAGE", "FACEBOOK_LOGIN_DIALOGUE_ACCEPT", "FACEBOOK_LOGIN_DIALOGUE_REJECT");
            
						// Ask the player whether facebook should be logged in automatically
			StartCoroutine(ShowFacebookLoginDialogueDelayed(1.0f));   // Show it after 1 second
        }
        else
        {
						// A stored 0 means the player declined, so no login is attempted.
						if (PlayerPrefs.GetInt("FBAutoLogin") == 1)
						{
								if (FB.IsLoggedIn == false)  // only login if not logged in yet
								{
	            	EventManager.Broadcast(GAME_EVENTS.SERVICES_FB_LOGIN);
								}
						}
        }		        

        // The GUIManager's confirmation dialogue routes its accept and reject buttons to the
        // auto-login handlers in this class.
        MonoSingleton<GUIManager>.Instance.confirmationDialoguePanel.acceptDelegate = AcceptFBAutoLogin;
        MonoSingleton<GUIManager>.Instance.confirmationDialoguePanel.rejectDelegate = DeclineFBAutoLogin;

        if (!PlayerPrefs.HasKey("AutoGameServiceLogin"))
        {
            // Request Auto Login game services on main menu, and standardize the initial behavior to be "on".
            PlayerPrefs.SetInt("AutoGameServiceLogin", 1);
            // Saving writes the default to disk, so the key exists on later launches as well.
            PlayerPrefs.Save();
        }

        // Login is requested only when the setting is on and Social.localUser is not already
        // authenticated, so a repeated Init doesn't start a second login.
        if (PlayerPrefs.GetInt("AutoGameServiceLogin") == 1 && !Social.localUser.authenticated)
        {
            MonoSingleton<AchievementManager>.Instance.Login();
        }
    }

    protected override void OnActivate()
    {
        // This timed event is started on activation and ended in OnDeactivate, so its duration is
        // how long the menu was shown.
        FlurryAnalytics.Instance().LogTimedEvent("Event_User_Viewed_MainMenu");
    }

    protected override void OnDeactivate()
    {
        FlurryAnalytics.Instance().EndTimedEvent("Event_User_Viewed_MainMenu");
    }

    public void GameCenterConnect()
    {
        DebugConsole.Log("Connecting to GameCenter");
        GameCenterManager.Instance.ShowAchievementUI();
    }

    public void ShareFacebook()
    {
        Debug.Log("Sharing to Facebook");

        if (FB.IsLoggedIn)
        {
            ShareInWall();
        }
        else
        {
            // When logged out, a login is requested and shareToFB is set; FacebookLoginResult then
            // posts once the login succeeds.
            EventManager.Broadcast(GAME_EVENTS.SERVICES_FB_LOGIN);
            
            shareToFB = true;
        }
    }

    //Facebook Post function
    void ShareInWall()
    {
        FlurryAnalytics.Instance().LogEvent("Message_Share_Facebook_Game");

        // Posts a feed story whose name, caption and description come from localized strings.
        FB.Feed(
            string.Empty,
            "https://social.example/pages/Game-Page/000000000000000",
            Language.Get("MAIN_MENU_SHARE_FACEBOOK_NAME"),
            Language.Get("FACEBOOK_SHARE_LINK_CAPTION"),
            Language.Get("MAIN_MENU_SHARE_FACEBOOK_DESCRIPTION"),
            "https://assets.example/ApplicationAssets/game-icon.png"
        );
    }

    public void ShareSMS()
    {
        FlurryAnalytics.Instance().LogEvent("Message_Share_SMS_Game");

        // The recipient is left empty so the SMS app asks for one; the body is escaped for the URL.
        Application.OpenURL(string.Format("sms:{0}?body={1}", string.Empty, System.Uri.EscapeDataString(Language.Get("MAIN_MENU_SHARE_SMS"))));
    }

    public void ShareTwitter()
    {
        FlurryAnalytics.Instance().LogEvent("Message_Share_Twitter_Game");

        MonoSingleton<TwitterService>.Instance.PostToTwitter(Language.Get("MAIN_MENU_SHARE_TWITTER"));
    }

    public void More()
    {
        MonoSingleton<GUIManager>.Instance.ShowWebView();
    }

    public void Play()
    {
        MonoSingleton<GUIManager>.Instance.ShowMissionSelect();
    }

    public void Options()
    {
        MonoSingleton<GUIManager>.Instance.ShowOptions();
    }


		IEnumerator ShowFacebookLoginDialogueDelayed(float seconds)
		{
			// The one-second delay passed from Init is applied here before the dialogue is
			// activated.
			yield return new WaitForSeconds(seconds);
			
			ShowFacebookLoginDialogue();
		}
		
		
    public void AcceptFBAutoLogin()
    {
        HideFacebookLoginDialogue();

        // Storing 1 makes later Init calls log in automatically; this handler then calls FB.Login
        // itself instead of broadcasting the login event.
        PlayerPrefs.SetInt("FBAutoLogin", 1);
        PlayerPrefs.Save();

        FlurryAnalytics.Instance().LogEvent("Prompt_MainMenu_FBAutoLogin_Accept");

        FB.Login(string.Empty);
    }

    public void DeclineFBAutoLogin()
    {
        // Storing 0 both disables automatic login and stops the prompt from reappearing.
        PlayerPrefs.SetInt("FBAutoLogin", 0);
        PlayerPrefs.Save();

        HideFacebookLoginDialogue();

        FlurryAnalytics.Instance().LogEvent("Prompt_MainMenu_FBAutoLogin_Reject");
    }

    public void ShowFacebookLoginDialogue()
    {
        facebookLoginConfirmationPanel.Activate();
    }

    public void HideFacebookLoginDialogue()
    {
        facebookLoginConfirmationPanel.Deactivate();
    }

    /// <summary>
    /// The Game Center result is only logged; nothing else depends on it.
    /// </summary>
    void GameCenterLoginResult(SERVICE_RESULTS result, string error)
    {
        switch (result)
        {
            case SERVICE_RESULTS.SUCCESSFUL:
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

    void FacebookLoginResult(SERVICE_RESULTS result, string error)
    {
        switch (result)
        {
            case SERVICE_RESULTS.SUCCESSFUL:
                Debug.Log("login successful");

                // The flag is cleared before posting, so one share request produces at most one
                // post. A cancelled or failed login leaves shareToFB set, so the pending share
                // carries over to the next successful login result.
                if (shareToFB)
                {
                    shareToFB = false;
                    ShareInWall();
                }

                break;
            case SERVICE_RESULTS.CANCELLED:
                Debug.Log("login cancelled");
                break;

            case SERVICE_RESULTS.FAILED:
                Debug.Log("login failed: " + error);
                break;
        }

        FBloginTried = true;

    }
}
