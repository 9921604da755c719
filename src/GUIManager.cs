/*
 * Switches between menu panels and records the panel on show in currentMenu, so that the Escape
 * key can step back through them. Each panel Show or Hide method takes buttonLock and activates
 * its panel. It then starts a coroutine that clears the lock once that panel's duration plus 0.1
 * seconds has passed. While the lock is held, Escape and further panel switches are ignored. The
 * exit confirmation pair neither checks nor sets the lock. Init caps the frame rate and starts on
 * the main menu.
 */
using UnityEngine;
using System.Collections;

public class GUIManager : MonoSingleton<GUIManager> {
	/// <summary>
	/// LEVEL_SELECT is set by ShowRoomSelect and MORE by ShowWebView.
	/// </summary>
	public enum EMenu
	{
		MAIN_MENU,
		MORE,
		OPTIONS,
		MISSION_SELECT,
		LEVEL_SELECT,
		EXIT_CONFIRMATION,
		CREDITS,
	}

	public MainMenuPanel mainMenuPanel;
	public LevelSelectorPanelBase missionSelectPanel;
	public LevelSelectorPanelBase levelSelectPanel;
	public SettingsPanel settingsPanel;
	public WEBViewPanel webViewPanel;
	public GameOverlayPanel gameOverlayPanel;
	public AlertPanel alertPanel;
	public CreditsPanel creditsPanel;
	public ExitGamePanel exitGamePanel;
	public ConfirmationDialoguePanel confirmationDialoguePanel;	

	/// <summary>
	/// When true, Escape and the locked Show and Hide methods do nothing; only UnlockAfterSeconds
	/// clears it.
	/// </summary>
	public bool buttonLock;

	public EMenu currentMenu;

	public override void Init ()
	{
		Application.targetFrameRate = 60;
		currentMenu = EMenu.MAIN_MENU;
	}
	
	// Use this for initialization
	void Start () {
		mainMenuPanel.buyNowButton.gameObject.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		// Escape on the main menu asks to exit. From more, options or mission select it returns to
		// the main menu. Level select goes back to mission select, credits go back to options, and
		// the exit prompt closes back to the main menu.
		if (!buttonLock && Input.GetKeyDown (KeyCode.Escape)) {
			switch(currentMenu) {
			case EMenu.MAIN_MENU:
				ShowExitConfirmation();
				break;
			case EMenu.MORE:
			case EMenu.OPTIONS:
			case EMenu.MISSION_SELECT:
				ShowMainMenu();
				break;
			case EMenu.LEVEL_SELECT:
				ShowMissionSelect();
				break;
			case EMenu.CREDITS:
				HideCredits();
				break;
			case EMenu.EXIT_CONFIRMATION:
				HideExitConfirmation();
				break;
			}
		}
	}

	/// <summary>
	/// The four full-screen Show methods each deactivate the same five other panels; credits, exit,
	/// alert and confirmation panels are left as they are.
	/// </summary>
	public void ShowMainMenu() {
		if (!buttonLock) {
			buttonLock = true;
			currentMenu = EMenu.MAIN_MENU;
			mainMenuPanel.Activate (0.0f);
			missionSelectPanel.Deactivate (0.0f);
			levelSelectPanel.Deactivate (0.0f);
			settingsPanel.Deactivate (0.0f);
			webViewPanel.Deactivate (0.0f);
			gameOverlayPanel.Deactivate (0.0f);

			StartCoroutine (UnlockAfterSeconds (mainMenuPanel.duration));
		}
	}

	public void ShowMissionSelect() {
		if (!buttonLock) {
			buttonLock = true;
			currentMenu = EMenu.MISSION_SELECT;
			mainMenuPanel.Deactivate (0.0f);
			missionSelectPanel.Activate (0.0f);
			levelSelectPanel.Deactivate (0.0f);
			settingsPanel.Deactivate (0.0f);
			webViewPanel.Deactivate (0.0f);
			gameOverlayPanel.Deactivate (0.0f);

			StartCoroutine (UnlockAfterSeconds (missionSelectPanel.duration));
		}
	}

	public void ShowRoomSelect() {
		if (!buttonLock) {
			buttonLock = true;
			currentMenu = EMenu.LEVEL_SELECT;
			mainMenuPanel.Deactivate (0.0f);
			missionSelectPanel.Deactivate (0.0f);
			levelSelectPanel.Activate (0.0f);
			settingsPanel.Deactivate (0.0f);
			webViewPanel.Deactivate (0.0f);
			gameOverlayPanel.Deactivate (0.0f);

			StartCoroutine(UnlockAfterSeconds(levelSelectPanel.duration));
		}
	}

	public void ShowOptions() {
		if (!buttonLock) {
			buttonLock = true;
			currentMenu = EMenu.OPTIONS;
			mainMenuPanel.Deactivate (0.0f);
			missionSelectPanel.Deactivate (0.0f);
			levelSelectPanel.Deactivate (0.0f);
			settingsPanel.Activate (0.0f);
			webViewPanel.Deactivate (0.0f);
			gameOverlayPanel.Deactivate (0.0f);

			StartCoroutine(UnlockAfterSeconds(settingsPanel.duration));
		}
	}
	
	public void ShowWebView() {
		if (!buttonLock) {
			buttonLock = true;
			currentMenu = EMenu.MORE;
			mainMenuPanel.Deactivate (0.0f);
			missionSelectPanel.Deactivate (0.0f);
			levelSelectPanel.Deactivate (0.0f);
			settingsPanel.Deactivate (0.0f);
			webViewPanel.Activate (0.0f);
			gameOverlayPanel.Deactivate (0.0f);

			StartCoroutine (UnlockAfterSeconds (webViewPanel.duration));
		}
	}

	/// <summary>
	/// Credits are opened from options, so only the settings panel is swapped out.
	/// </summary>
	public void ShowCredits() {
		if (!buttonLock) {
			buttonLock = true;
			currentMenu = EMenu.CREDITS;
			settingsPanel.Deactivate (0.0f);
			GUIManager.Instance.creditsPanel.Activate (0.0f);

			StartCoroutine (UnlockAfterSeconds (creditsPanel.duration));
		}
	}

	/// <summary>
	/// The lock lasts for the credits panel's duration, not the settings panel's.
	/// </summary>
	public void HideCredits() {
		if (!buttonLock) {
			buttonLock = true;
			currentMenu = EMenu.OPTIONS;
			settingsPanel.Activate (0.0f);
			GUIManager.Instance.creditsPanel.Close ();

			StartCoroutine (UnlockAfterSeconds (creditsPanel.duration));
		}
	}

	/// <summary>
	/// With no lock check, Escape can open and close this prompt on consecutive presses.
	/// </summary>
	public void ShowExitConfirmation() {
		currentMenu = EMenu.EXIT_CONFIRMATION;
		exitGamePanel.Activate(0f);

	}

	public void HideExitConfirmation() {
		currentMenu = EMenu.MAIN_MENU;
		exitGamePanel.Deactivate(0f);
	}

	/// <summary>
	/// Example: a duration of 0.5 clears the lock 0.6 seconds later. WaitForSeconds runs on scaled
	/// time, so a time scale of 0 keeps the lock held.
	/// </summary>
	IEnumerator UnlockAfterSeconds(float seconds) {
		Debug.Log ("Button lock released");
		yield return new WaitForSeconds (seconds + 0.1f);
		buttonLock = false;
	}

	public void ShowGameAppLink() {
		FlurryAnalytics.Instance ().LogEvent ("Event_User_Viewed_AppStore");
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.dorvero.redeemers");
	}

	/// <summary>
	/// Loading goes through the GAMEPLAY_LOAD_LEVEL broadcast rather than a direct scene load.
	/// </summary>
	private void LoadLoaderScene () {
		EventManager<string>.Broadcast (GAME_EVENTS.GAMEPLAY_LOAD_LEVEL, "Loader");
	}

	/// <summary>
	/// Loads the named scene with Application.LoadLevel.
	/// </summary>
	private void OnLevelChange(string nextLevel) {
		Application.LoadLevel(nextLevel);
	}
}
