/*
 * Backs the settings screen: it mirrors stored PlayerPrefs values into its sliders, toggles and
 * language label whenever the panel refreshes, and its public handlers write the player's changes
 * back to PlayerPrefs and pass them on to the audio, localization, Facebook and game-service
 * systems. The language choice is an index into two parallel arrays, one of localization keys for
 * display names and one of language codes. Init must find that index before UpdatePanelInfo or
 * SwitchLangage read it. Viewing time is reported to FlurryAnalytics as a timed event that is
 * opened on activate and closed on deactivate.
 */
using UnityEngine;
using System.Collections;

public class SettingsPanel : GUIPanelBase 
{
//-------------------------------------------------------------------------------
	public UISlider musicVolume;
	/// <summary>
	/// Slider for sound effect volume; it is filled from the SfxVolume preference on refresh, and
	/// SetSFXVolume stores changes under the same key.
	/// </summary>
	public UISlider sfxMolume;
	public GameObject languageButton;
	/// <summary>
	/// Shown and hidden by ShowConfirmationDialogue and HideConfirmationDialogue; it must carry a
	/// ResetConfirmationPanel component, which ShowConfirmationDialogue looks up.
	/// </summary>
	public UIPanel resetConfirmationPanel;
	
	/// <summary>
	/// Read by SetGodMode to decide whether the GodMode preference is set or removed.
	/// </summary>
	public UIToggle godModeToggle;
	/// <summary>
	/// Read by SetOverrideLocksMode to decide whether the OverrideLocks preference is set or
	/// removed.
	/// </summary>
	public UIToggle overrideLocksToggle;
	
	/// <summary>
	/// Shown when leaderboards or achievements are requested while Social.localUser is not
	/// authenticated.
	/// </summary>
	public AlertPanel gameServicesAlertPanel;
	/// <summary>
	/// Shown every time Facebook auto-login is switched off.
	/// </summary>
	public AlertPanel facebookLogoutPanel;
	/// <summary>
	/// Shown every time game-service auto-login is switched off.
	/// </summary>
	public AlertPanel gameServiceLogoutPanel;
	
	/// <summary>
	/// Reflects the FBAutoLogin preference; only a stored 1 shows it as on, so a missing key reads
	/// as off.
	/// </summary>
	public UIToggle fbLoginToggle;
	public UIToggle gameServiceToggle;
	
	/// <summary>
	/// Set to the fixed text Google Play on every refresh, whatever the language.
	/// </summary>
	public UILabel gameServiceLabel;
	
//-------------------------------------------------------------------------------
	
	private int languageIndex;
	/// <summary>
	/// Localization keys for the language display names, in the same order as languageCodes; index
	/// i of both arrays describes the same language, so adding a language means adding to both
	/// arrays at the same position.
	/// </summary>
	string[] languages = new string[]{"SETTINGS_LANGUAGE_ENGLISH", "SETTINGS_LANGUAGE_SPANISH", "SETTINGS_LANGUAGE_FRENCH", "SETTINGS_LANGUAGE_PORTUGUESE", "SETTINGS_LANGUAGE_GERMAN"};
	/// <summary>
	/// Compared with the current language's string form in Init and passed to
	/// Language.SwitchLanguage; their order is the cycle order used by SwitchLangage.
	/// </summary>
	string[] languageCodes = new string[]{"EN", "ES", "FR", "PT", "DE"};
	public bool buttonLock = false;
	public SettingsPanel()
	{
	}
    
//-------------------------------------------------------------------------------
	public override void Init()
	{	
		// Finds the current language's position in languageCodes; if nothing matches,
		// languageIndex keeps its previous value, which is 0 (English) the first time.
		for(int i = 0; i<languageCodes.Length; i++)
		{
		    if(Language.CurrentLanguage().ToString() == languageCodes[i])
		    {
		        languageIndex = i;
		    }
		}

		// The three alerts get their localization keys here, so Init should run before
		// ShowFBLogoutAlert, ShowGameServicesAlert or ShowGameServiceLogout are used.
		facebookLogoutPanel.SetStringKeys("SETTINGS_FB_AUTOLOGIN_OFF_ALERT_TITLE", "SETTINGS_FB_AUTOLOGIN_OFF_ALERT_MESSAGE", 
                                           "SETTINGS_FB_AUTOLOGIN_OFF_ALERT_OK");
		gameServicesAlertPanel.SetStringKeys("SETTINGS_GOOGLE_GAME_SERVICES_ALERT_TITLE", "SETTINGS_GOOGLE_GAME_SERVICES_ALERT_MESSAGE", "SETTINGS_GAME_SERVICES_ALERT_OK");
		gameServiceLogoutPanel.SetStringKeys("SETTINGS_GPG_AUTOLOGIN_OFF_ALERT_TITLE", "SETTINGS_GPG_AUTOLOGIN_OFF_ALERT_MESSAGE", "SETTINGS_GPG_AUTOLOGIN_OFF_ALERT_OK");
	}
    
//-------------------------------------------------------------------------------
	protected override void UpdatePanelInfo()
	{
	    // The SETTINGS_LANGUAGE text is a format string whose {0} receives the localized name of
	    // the selected language.
	    languageButton.GetComponentInChildren<UILabel>().text = string.Format(Language.Get("SETTINGS_LANGUAGE"), Language.Get(languages[languageIndex]));
	    
	    // Sound Settings (set sliders to values that are stored in PlayerPrefs)
		musicVolume.value = PlayerPrefs.GetFloat("MusicVolume", 0.75f);
		// These defaults must match the ones in SetMusicVolume and SetSFXVolume: music 0.75 and
		// effects 1.0 when nothing is stored.
		sfxMolume.value = PlayerPrefs.GetFloat("SfxVolume", 1.0f);
		
		// GetInt returns 0 for a missing key, so both toggles start off until the player turns
		// them on.
		fbLoginToggle.value = PlayerPrefs.GetInt("FBAutoLogin") == 1 ? true : false;
		gameServiceToggle.value = PlayerPrefs.GetInt("AutoGameServiceLogin") == 1 ? true : false;
		gameServiceLabel.text = "Google Play";
	}
//-------------------------------------------------------------------------------
	protected override void OnActivate()
	{
        // Opens a timed event that OnDeactivate closes under the same name, measuring how long the
        // settings stay open.
        FlurryAnalytics.Instance().LogTimedEvent("Event_User_Viewed_Settings");
	}
//-------------------------------------------------------------------------------
	protected override void OnDeactivate()
	{
        FlurryAnalytics.Instance().EndTimedEvent("Event_User_Viewed_Settings");
	}
    
//-------------------------------------------------------------------------------
	public void SwitchLangage()
	{
	    // Cycles through the five codes; from index 4 (DE) the modulo wraps back to 0 (EN).
	    languageIndex = (languageIndex + 1) % languageCodes.Length;
	    Language.SwitchLanguage(languageCodes[languageIndex]);
        FlurryAnalytics.Instance().LogEvent("Settings_Game_Language_Change", new string[] { "language:" + Language.CurrentLanguage().ToString() });
        // Tells every UI object listening for Localize to refresh its text in the new language.
        UIRoot.Broadcast("Localize");
        
        // Set after the broadcast, so the button shows the new language's name formatted with the
        // new language's SETTINGS_LANGUAGE text.
        languageButton.GetComponentInChildren<UILabel>().text = string.Format(Language.Get("SETTINGS_LANGUAGE"), Language.Get(languages[languageIndex]));
	}
	
//-------------------------------------------------------------------------------
//Sets the music volume - gets triggered everytime the slider handle is dragged
    public void SetMusicVolume(float volume) 
    {
		PlayerPrefs.SetFloat("MusicVolume",volume);
		// Reading back from PlayerPrefs returns the value just stored, so AudioManager gets the
		// same volume the slider reports.
		AudioManager.musicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.75f);
    }
//-------------------------------------------------------------------------------
//Sets the sound effect volume - gets triggered everytime the slider handle is dragged
    public void SetSFXVolume(float volume) 
    {        
        PlayerPrefs.SetFloat("SfxVolume", volume);
        AudioManager.sfxVolume = PlayerPrefs.GetFloat("SfxVolume", 1.0f);
    }
//-------------------------------------------------------------------------------
	public void ResetProgress()
	{
        FlurryAnalytics.Instance().LogEvent("Prompt_Settings_ResetProgress_Accept");
		// Clears saved user data through UserDataManager, then reloads the controls from
		// PlayerPrefs.
		MonoSingleton<UserDataManager>.Instance.Clear();
        UpdatePanelInfo();
	}
//-------------------------------------------------------------------------------
	public void CancelResetProgress()
	{
        FlurryAnalytics.Instance().LogEvent("Prompt_Settings_ResetProgress_Cancel");
		HideConfirmationDialogue();
	}
        
//-------------------------------------------------------------------------------
	public void ViewStoryAgain()
	{	
		Application.LoadLevel("StoryScene");
	}
//-------------------------------------------------------------------------------
	public void CleanDownloadCache()
	{
        // The download is stopped before the cache is cleared and restarted afterwards, so
        // clearing does not run while a download is in progress.
        MonoSingleton<AdditionalContentDownloader>.Instance.StopDownload();

		Caching.CleanCache();
        
        // Sets to 0 the stored float for levels 5 through 14, keyed by each level's download URL.
        for( int i = 5; i < 15; i++)
		{
			PlayerPrefs.SetFloat(AdditionalContentDownloader.GetLevelDownloadURL(i), 0);	
		}
		
        MonoSingleton<AdditionalContentDownloader>.Instance.StartDownload();
	}

//-------------------------------------------------------------------------------
	public void ShowConfirmationDialogue()
	{
		resetConfirmationPanel.gameObject.SetActive(true);
		// The GameObject is activated first so its ResetConfirmationPanel component is live when
		// it is told to show.
		resetConfirmationPanel.gameObject.GetComponent<ResetConfirmationPanel>().ShowConfirmationDialogue();
	}
//-------------------------------------------------------------------------------
	public void HideConfirmationDialogue()
	{
		resetConfirmationPanel.gameObject.SetActive(false);
	}
//-------------------------------------------------------------------------------
	public void SetGodMode()
	{
		// On stores 1; off deletes the key instead of storing 0, so no GodMode entry remains.
		if(godModeToggle.value)
			PlayerPrefs.SetInt("GodMode", 1);
		else
		{
			if(PlayerPrefs.HasKey("GodMode"))
				PlayerPrefs.DeleteKey("GodMode");
		}
		// Writes the preferences to disk right away instead of waiting for the application to
		// quit.
		PlayerPrefs.Save();
	}
//-------------------------------------------------------------------------------
	public void SetOverrideLocksMode()
	{
		// Same pattern as SetGodMode, applied to the OverrideLocks key.
		if(overrideLocksToggle.value)
			PlayerPrefs.SetInt("OverrideLocks", 1);
		else
		{
			if(PlayerPrefs.HasKey("OverrideLocks"))
				PlayerPrefs.DeleteKey("OverrideLocks");
		}
		PlayerPrefs.Save();
	}
//-------------------------------------------------------------------------------
	public void ShowGameServicesAlert()
	{
        FlurryAnalytics.Instance().LogEvent("Popup_Settings_GameServicesRequired");
		gameServicesAlertPanel.Activate(0);
	}
//-------------------------------------------------------------------------------
	public void ShowFBLogoutAlert()
	{
		facebookLogoutPanel.Activate(0);
        FlurryAnalytics.Instance().LogEvent("Popup_Settings_FacebookAutoLoginOff");		
	}
//-------------------------------------------------------------------------------
	public void ShowGameServiceLogout()
	{
		gameServiceLogoutPanel.Activate(0);
        FlurryAnalytics.Instance().LogEvent("Popup_Settings_GameServiceAutoLoginOff");
	}
//-------------------------------------------------------------------------------
	public void ShowLeaderboard()
	{
		// Leaderboards need an authenticated local user; otherwise the player sees the
		// game-services alert.
		if(Social.localUser.authenticated)
			MonoSingleton<AchievementManager>.Instance.ShowLeaderboards();
		else
			ShowGameServicesAlert();
	}
//-------------------------------------------------------------------------------
	public void SetFacebookLogin(bool active)
	{
		// The flag is stored before any login is attempted, and the login call is made only when
		// no Facebook session exists.
		if(active)
		{
			PlayerPrefs.SetInt("FBAutoLogin", 1);
			
			//If not logged in, login.
			if(!FB.IsLoggedIn)
			{
				Debug.Log("Facebook login");
				FB.Login("");
                FlurryAnalytics.Instance().LogEvent("Event_User_Connected_Facebook");
			}
		}
		else
		{
			// Off stores 0, logs the disconnect event only if a Facebook session exists, and
			// always shows the logout alert.
			PlayerPrefs.SetInt("FBAutoLogin", 0);
			
			if(FB.IsLoggedIn)
			{
				Debug.Log("Facebook logout");
                FlurryAnalytics.Instance().LogEvent("Event_User_Disconnected_Facebook");
			}
			
			//show the alert the alert
			ShowFBLogoutAlert();
		}		
		
		PlayerPrefs.Save();
	}
//-------------------------------------------------------------------------------
	public void SetGameServiceLogin(bool active)
	{
		// Works like SetFacebookLogin: it stores the flag, then logs in or out through
		// AchievementManager only when the current authentication state differs from the request.
		if(active)
		{
			PlayerPrefs.SetInt("AutoGameServiceLogin", 1);
			if(!Social.localUser.authenticated)
				MonoSingleton<AchievementManager>.Instance.Login();
		}
		else
		{
			PlayerPrefs.SetInt("AutoGameServiceLogin", 0);
			if(Social.localUser.authenticated)
				MonoSingleton<AchievementManager>.Instance.Logout();
		
			//show the alert the alert
			ShowGameServiceLogout();
		}
		
		PlayerPrefs.Save();
	}
//-------------------------------------------------------------------------------
	public void ShowAchievements()
	{
		if(Social.localUser.authenticated)
			MonoSingleton<AchievementManager>.Instance.ShowAchievements();
		else
			ShowGameServicesAlert();
	}
//-------------------------------------------------------------------------------
	
	IEnumerator UnlockAfterSeconds(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		buttonLock = false;
	}
}
