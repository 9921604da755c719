// Example host: the "Main Menu" scene as the editor holds it: the camera playing the menu music,
// the NGUI root with the GUIManager and every menu panel wired, and the services the menu calls.
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

static class MainMenu {
	public static void Build() {
		// First, so their listeners are in place when the menu wakes and calls them.
		Services(typeof(UserDataManager), typeof(FacebookService), typeof(GooglePlayService), typeof(AchievementManager),
			typeof(ChartboostService), typeof(AdColonyService), typeof(MobileAppTrackingService),
			typeof(AdditionalContentDownloader), typeof(TwitterService), typeof(FlurryCustomSessionDataLogs));
		MainCamera("MenuMusic");
		// Unlike the level's root, this one has no HUDManager; the GUIManager is a child object
		// instead.
		GameObject root = Make("UI Root", null, typeof(UIRoot));
		Make("Camera", root, typeof(Camera), typeof(UICamera));
		GUIManager gui = Add<GUIManager>("GUIManager", root);

		// The shared yes/no dialogue; the main menu's Facebook auto-login prompt is this one.
		ConfirmationDialoguePanel confirm = gui.confirmationDialoguePanel = Panel<ConfirmationDialoguePanel>(root, false);
		// The dialogue's buttons call its own Accept and Reject.
		Buttons(confirm, confirm, "AcceptButton:Accept", "RejectButton:Reject");

		MainMenuPanel main = gui.mainMenuPanel = Panel<MainMenuPanel>(root, true);
		Buttons(main, main, "PlayButton:Play", "OptionsButton:Options", "MoreButton:More", "TwitterShareButton:ShareTwitter", "SMSShareButton:ShareSMS");
		// The Facebook share button also gets a FacebookConnectButton.
		Fill(Buttons(main, main, "FacebookShareButton:ShareFacebook").AddComponent<FacebookConnectButton>());
		main.gameCenterIcon = Add<UISprite>("GameCenterIcon", Buttons(main, main, "GameCenterButton:GameCenterConnect"));
		main.buyNowButton = Add<UISprite>("BuyNowButton", main.gameObject);
		// The buy-now sprite calls the GUIManager's ShowGameAppLink and starts hidden.
		Wire(main.buyNowButton.gameObject, gui, "ShowGameAppLink");
		main.buyNowButton.gameObject.SetActive(false);
		main.facebookLoginConfirmationPanel = confirm;
		// Both screen textures are 1×1 blanks.
		main.freeMainScreenTexture = new Texture2D(1, 1);
		main.fullMainScreenTexture = new Texture2D(1, 1);

		MissionRooms.Build(root, gui);

		SettingsPanel settings = gui.settingsPanel = Panel<SettingsPanel>(root, false);
		settings.languageButton = Buttons(settings, settings, "LanguageButton:SwitchLangage");
		Add<UILabel>("Label", settings.languageButton);
		Buttons(settings, gui, "BackButton:ShowMainMenu", "CreditsButton:ShowCredits");
		Buttons(settings, settings, "StoryButton:ViewStoryAgain", "ResetButton:ShowConfirmationDialogue",
			"LeaderboardButton:ShowLeaderboard", "AchievementsButton:ShowAchievements", "CleanCacheButton:CleanDownloadCache");
		// The reset panel is filled before its buttons are made, because they hang on its
		// resetConfirmationPanel, a field not set here. Both buttons also call
		// HideConfirmationDialogue.
		ResetConfirmationPanel reset = Fill(Make("ResetConfirmation", settings.gameObject, typeof(UIPanel), typeof(ResetConfirmationPanel)).GetComponent<ResetConfirmationPanel>());
		Wire(Buttons(reset.resetConfirmationPanel, settings, "ResetNoButton:CancelResetProgress", "ResetYesButton:ResetProgress"), settings, "HideConfirmationDialogue");
		settings.resetConfirmationPanel = reset.GetComponent<UIPanel>();
		// The reset confirmation starts hidden.
		reset.gameObject.SetActive(false);
		Fill(settings);
		// These toggles are set from fields filled just above, so they follow Fill(settings). Each
		// sends to the settings object the method named beside it.
		foreach (var (toggle, method) in new[] { (settings.fbLoginToggle, "SetFacebookLogin"), (settings.gameServiceToggle, "SetGameServiceLogin"),
			(settings.godModeToggle, "SetGodMode"), (settings.overrideLocksToggle, "SetOverrideLocksMode") }) {
			toggle.eventReceiver = settings.gameObject;
			toggle.functionName = method;
		}
		// The two volume sliders send to SetMusicVolume and SetSFXVolume on the settings object.
		foreach (var (slider, method) in new[] { (settings.musicVolume, "SetMusicVolume"), (settings.sfxMolume, "SetSFXVolume") }) {
			slider.eventReceiver = settings.gameObject;
			slider.functionName = method;
		}

		WEBViewPanel web = gui.webViewPanel = Panel<WEBViewPanel>(root, false);
		web.uniWebView = Make("UniWebView", web.gameObject, typeof(UniWebView));
		// The web view leaves 15% of the screen at the top and 10% at the bottom.
		web.screenPercentageTop = 0.15f;
		web.screenPercentageBottom = 0.1f;
		Buttons(web, gui, "BackButton:ShowMainMenu");

		gui.creditsPanel = Fill(Panel<CreditsPanel>(root, false));
		Buttons(gui.creditsPanel, gui, "BackButton:HideCredits");
		gui.exitGamePanel = Panel<ExitGamePanel>(root, false);
		Buttons(gui.exitGamePanel, gui.exitGamePanel, "ExitYesButton:ExitGame");
		Buttons(gui.exitGamePanel, gui, "ExitNoButton:HideExitConfirmation");
		// The in-game HUD is not in the menu; the GUIManager only hides it.
		gui.gameOverlayPanel = Panel<GameOverlayPanel>(root, false);
		// These panels are filled after their hand-set fields and buttons.
		foreach (Component c in new Component[] { gui, confirm, main, web, gui.exitGamePanel })
			Fill(c);
		// The alert panels come from Fill(gui) and Fill(settings), so this loop must follow both.
		// Each OK button closes its own alert.
		foreach (AlertPanel alert in new[] { gui.alertPanel, settings.gameServicesAlertPanel, settings.facebookLogoutPanel, settings.gameServiceLogoutPanel })
			Buttons(alert, alert, "OkButton:Close");
	}
}
