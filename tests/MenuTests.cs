/*
 * Drives the main menu through clicks and the Escape key. It checks which panel GUIManager shows,
 * the settings stored in PlayerPrefs and kept across scenes, the language cycle, the cache and
 * reset buttons, and the more-games web view. Start must run first: it loads the menu and sets
 * gui, which every test reads. Click and Back each run the engine for a second after acting, so
 * panel transitions finish before the next check.
 */
using UnityEngine;
using Xunit;

public class MenuTests : TestKit
{
	GUIManager gui;

	// The menu after a start whose Facebook prompt was answered before.
	void Start()
	{
		PlayerPrefs.SetInt("FBAutoLogin", 0);
		Load("Main Menu");
		gui = GUIManager.Instance;
		EngineHost.Run(1f);
	}

	void Click(string name)
	{
		GameObject.Find(name).SendMessage("OnClick");
		EngineHost.Run(1f);
	}

	/// <summary>
	/// A shorter wait returns before the transition ends; the animation test relies on this.
	/// </summary>
	void Back(float seconds = 1f)
	{
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Run(seconds);
	}

	[Fact]
	public void WalksEveryMenuByClicksAndBackKeyThenExits()
	{
		Start();
		Click("PlayButton");
		Assert.True(gui.missionSelectPanel.gameObject.activeSelf);
		Back();
		Click("OptionsButton");
		Click("CreditsButton");
		// The credits scroll upward: after a second their pivot is above −400.
		Assert.True(gui.creditsPanel.creditsPivot.localPosition.y > -400f);
		Click("BackButton");
		Assert.True(gui.settingsPanel.gameObject.activeSelf);
		Click("CreditsButton");
		Back();
		// Back closes credits; the next Back leaves options for the main menu.
		Assert.False(gui.creditsPanel.gameObject.activeSelf);
		Back();
		Click("MoreButton");
		Assert.True(gui.webViewPanel.gameObject.activeSelf);
		Back();
		Assert.True(gui.mainMenuPanel.gameObject.activeSelf);
		Back();
		Assert.True(gui.exitGamePanel.gameObject.activeSelf);
		Click("ExitYesButton");
		// The Yes button quits, and Log records the Application.Quit call.
		Assert.Contains("Application.Quit", Log);
	}

	// The walk above goes back from the main menu, options, credits, missions and the web page.
	[Theory]
	[InlineData(GUIManager.EMenu.EXIT_CONFIRMATION, GUIManager.EMenu.MAIN_MENU)]
	[InlineData(GUIManager.EMenu.LEVEL_SELECT, GUIManager.EMenu.MISSION_SELECT)]
	public void BackKeyGoesOneLevelUp(GUIManager.EMenu from, GUIManager.EMenu to)
	{
		Start();
		// currentMenu is set directly without opening that panel, and Escape steps up from that
		// value alone.
		gui.currentMenu = from;
		Back();
		Assert.Equal(to, gui.currentMenu);
	}

	[Fact]
	public void BackKeyWaitsWhileThePanelAnimates()
	{
		Start();
		Click("OptionsButton");
		Click("CreditsButton");
		// The first Back leaves credits but runs only 0.2 s. The second, pressed during that
		// animation, is ignored, so the menu is still OPTIONS.
		Back(0.2f);
		Back();
		Assert.Equal(GUIManager.EMenu.OPTIONS, gui.currentMenu);
		Back();
		Assert.Equal(GUIManager.EMenu.MAIN_MENU, gui.currentMenu);
	}

	[Fact]
	public void SettingsAreStoredAndReadBack()
	{
		Start();
		AudioSource music = Camera.main.audio;
		Click("OptionsButton");
		// One click sets music to 0.625 and the sfx click sets 0.875; both are read back after the
		// panel is reopened, and the music again after StoryScene loads.
		Click("MusicVolume");
		Assert.Equal(0.625f, music.volume);
		Click("SfxMolume");
		Click("FbLoginToggle");
		Click("LeaderboardButton");
		Click("GameServiceToggle");
		// Turning the game service toggle off asks to log out. OK does so, and Achievements then
		// shows the alert panel.
		Assert.True(gui.settingsPanel.gameServiceLogoutPanel.gameObject.activeSelf);
		Click("OkButton");
		Click("AchievementsButton");
		Assert.True(gui.settingsPanel.gameServicesAlertPanel.gameObject.activeSelf);
		Back();
		Click("OptionsButton");

		SettingsPanel settings = gui.settingsPanel;
		Assert.Equal(new[] { 0.625f, 0.875f }, new[] { AudioManager.musicVolume, AudioManager.sfxVolume });
		// The stored values fill both AudioManager and the sliders when options reopen.
		Assert.Equal(new[] { 0.625f, 0.875f }, new[] { settings.musicVolume.value, settings.sfxMolume.value });
		Assert.True(settings.fbLoginToggle.value && FB.IsLoggedIn);
		Assert.False(settings.gameServiceToggle.value || Social.localUser.authenticated);
		Assert.Contains("ShowLeaderboardUI", Log);
		Load("StoryScene");
		EngineHost.Step();
		Assert.Equal(0.625f, Camera.main.audio.volume);
	}

	[Fact]
	public void LanguageCyclesThroughAllAndRelabelsWhatIsShown()
	{
		Start();
		Click("OptionsButton");
		// One click from the start switches to Spanish, which the mission label then shows.
		Click("LanguageButton");
		Back();
		Click("PlayButton");
		Assert.Contains(Object.FindObjectsOfType<UILabel>(), l => l.text == "Misión 1");
		Back();
		Click("OptionsButton");
		UILabel label = gui.settingsPanel.languageButton.GetComponentInChildren<UILabel>();
		string[] shown = new string[4];
		// Four more clicks give FR, PT, DE and EN; each entry pairs the language code with the
		// button's new text.
		for (int i = 0; i < 4; i++) {
			Click("LanguageButton");
			shown[i] = Language.CurrentLanguage() + " " + label.text;
		}
		Assert.Equal(new[] { "FR Langue : Français", "PT Idioma: Português", "DE Sprache: Deutsch", "EN Language: English" }, shown);
	}

	[Theory]
	[InlineData("GodModeToggle", "GodMode")]
	[InlineData("OverrideLocksToggle", "OverrideLocks")]
	public void TestSwitchStoresItsKeyOnlyWhileOn(string toggle, string key)
	{
		Start();
		Click("OptionsButton");
		Click(toggle);
		// On stores 1; off deletes the key instead of writing 0.
		Assert.Equal(1, PlayerPrefs.GetInt(key));
		Click(toggle);
		Assert.False(PlayerPrefs.HasKey(key));
	}

	[Fact]
	public void ResetClearsTheSavedProgressAndCleaningTheCacheItsDownloads()
	{
		UserDataManager.Instance.SetLevelProgress(0, 3, 40f, 900);
		PlayerPrefs.Save();
		Reset();
		Start();
		// The session's download is stopped first, so it cannot rewrite the level 7 progress set
		// next.
		AdditionalContentDownloader.Instance.StopDownload();
		PlayerPrefs.SetFloat(AdditionalContentDownloader.GetLevelDownloadURL(7), 1f);
		Click("OptionsButton");
		Click("LanguageButton");
		// Cleaning the cache puts the stored download progress back to 0.
		Click("CleanCacheButton");
		Assert.Equal(0f, PlayerPrefs.GetFloat(AdditionalContentDownloader.GetLevelDownloadURL(7)));
		Click("ResetButton");
		Click("ResetYesButton");
		Assert.Equal(0, UserDataManager.Instance.gameProgress.levelProgress[0].starsCollected);
		Assert.False(gui.settingsPanel.resetConfirmationPanel.gameObject.activeSelf);
		// Reset clears the stars but keeps the Spanish language chosen earlier.
		Assert.Equal("ES Idioma: Español", Language.CurrentLanguage() + " " + gui.settingsPanel.languageButton.GetComponentInChildren<UILabel>().text);
	}

	[Theory]
	[InlineData("EN", "http://www.game.example/more/free.html")]
	[InlineData("ES", "http://www.game.example/es/mas/free.html")]
	public void MoreGamesLoadsThePageOfTheLanguageAndSendsBuyToTheStore(string language, string url)
	{
		Language.SwitchLanguage(language);
		Start();
		Click("MoreButton");
		UniWebView view = Object.FindObjectOfType<UniWebView>();
		// The web view is inset 108 units at the top and 72 at the bottom.
		Assert.Equal(new[] { 108, 72 }, new[] { view.insets.top, view.insets.bottom });
		Assert.Contains("UniWebView.Show: " + url, Log);
		// A buy message from the page opens the store page through Application.OpenURL.
		view.DeliverMessage("buy");
		Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.dorvero.redeemers", Log);
	}
}
