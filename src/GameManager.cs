/*
 * Runs one level from start to finish. Start broadcasts the level flyout. BeginLevel reads the
 * level number from the scene name and either shows the tutorial or starts the first wave. EndGame
 * awards stars, saves progress, reports achievements and analytics, and opens the game-over panel.
 * Pausing and the supercharge tween both write Time.timeScale, and savedTimeScale is shared
 * between them, so a pause during the tween resumes at the tweened speed. Exit, Replay and
 * NextLevel all go through LoadScene, which stores the target scene in PlayerPrefs, fades the
 * camera and loads the "Loader" scene a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GameManager : MonoSingleton<GameManager>
{
	/// <summary>
	/// Reused iTween argument table; it is cleared before each tween so keys from activation and
	/// deactivation never mix.
	/// </summary>
	private System.Collections.Hashtable animationOptions = new System.Collections.Hashtable();
	/// <summary>
	/// Time scale that UnPauseGame restores; it starts at 1 so an unpause without an earlier pause
	/// runs at normal speed.
	/// </summary>
	private float savedTimeScale = 1.0f;
	/// <summary>
	/// Set by the first LoadScene call and never cleared in this class, so later scene requests in
	/// the same scene are ignored.
	/// </summary>
	private bool loadingScene;
	private float baseLevelScore;

	public bool gameOver;
	public bool paused;
	/// <summary>
	/// Starts true and is cleared by StartGame.
	/// </summary>
	public bool blockControls = true;
	public bool substanceSupercharge;
	/// <summary>
	/// Read on a level 0 win; if it is still false, the default-gun-only achievement unlocks.
	/// </summary>
	public bool firedNonDefaultWeapon;
	/// <summary>
	/// EndGame sets this to the inverse of the result; RestartGame counts consecutive replays only
	/// when it is true.
	/// </summary>
	public bool achievementFailedMission;

	private static GameCamera _gameCamera;
	private static Hero _player;
	private static WaveManager _waveManager;
	private static HUDManager _hudManager;
	private static int _highScore;
	private static int _currentLevelNumber;
	private static int _currentMissionNumber;
	private static int _starsObtained;
	/// <summary>
	/// Written only by PauseGame and UnPauseGame; it is separate from the public paused flag that
	/// HUDManager sets.
	/// </summary>
	private static bool _gamePaused;

	#region Properties
	public static GameCamera gameCamera
	{
		get
		{
			if (_gameCamera == null) {
				_gameCamera = FindObjectOfType<GameCamera>();
			}
			return _gameCamera;
		}
	}
	
	public static Hero player
	{
		get
		{
			// The first read spawns the hero prefab from Resources and moves it to the "Hero
			// Locator" object; later reads return the cached component.
			if (_player == null) {
				_player = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Player/Hero"))).GetComponent<Hero>();
				_player.cachedTransform.position = GameObject.Find("Hero Locator").transform.position;
			}
			return _player;
		}
	}
	
	public static WaveManager waveManager
	{
		get
		{
			if (_waveManager == null) {
				_waveManager = FindObjectOfType<WaveManager>();	
			}
			return _waveManager;
		}
	}
	
	public static HUDManager HUDManager
	{
		get
		{
			if (_hudManager == null) {
				_hudManager = FindObjectOfType<HUDManager>();
			}
			return _hudManager;
		}
	}

	public static int highScore
	{
		get { return _highScore; }
		set { _highScore = value; }
	}

	public static int currentLevelNumber
	{
		get { return _currentLevelNumber; }
		set { _currentLevelNumber = value; }
	}
	
	public static int currentMissionNumber
	{
		get { return _currentMissionNumber; }
		set { _currentMissionNumber = value; }
	}

	public static int starsObtained
	{
		get { return _starsObtained; }
		set { _starsObtained = value; }
	}

	public static bool gamePaused
	{
		get { return _gamePaused; }
	}
	
	#endregion

	void Start()
	{
		// unpause the game
		Time.timeScale = 1;

		paused = false;

		StartFlyout();
	}

	void Update()
	{
		// Checked every frame: E ends the level as won, F as failed.
		if (Input.GetKeyDown(KeyCode.E))
			EndGame(true);
		
		if (Input.GetKeyDown(KeyCode.F))
			EndGame(false);
	}
	
	#region Event Handling
	void OnEnable()
	{
		EventManager<bool>.AddListener(GAME_EVENTS.GAMEPLAY_GAME_PAUSED, OnGamePaused);
		EventManager.AddListener(GAME_EVENTS.GAMEPLAY_SUBSTANCE_SUPERCHARGE_ACTIVATED, OnSuperchargeActivation);
	}

	void OnDisable()
	{
		EventManager<bool>.RemoveListener(GAME_EVENTS.GAMEPLAY_GAME_PAUSED, OnGamePaused);
		EventManager.RemoveListener(GAME_EVENTS.GAMEPLAY_SUBSTANCE_SUPERCHARGE_ACTIVATED, OnSuperchargeActivation);
	}

	void OnGamePaused(bool gamePaused)
	{
		if (gamePaused)
			PauseGame();
		else
			UnPauseGame();
	}

	/// <summary>
	/// Eases time scale from its current value to 0.5, and the player multipliers from the current
	/// damage multiplier to 2, over 3 seconds. The tween ignores time scale so the slowdown it
	/// causes doesn't slow the tween itself. It then starts a 30-second countdown.
	/// </summary>
	void OnSuperchargeActivation()
	{
		animationOptions.Clear();
		// ValueTo animates a single value, so x carries the time scale and y carries the
		// multipliers; OnValueChange unpacks them.
		animationOptions.Add("from", new Vector3(Time.timeScale, player.weaponDamageMultiplier, 0f));
		animationOptions.Add("to", new Vector3(0.5f, 2.0f, 0f));
		animationOptions.Add("time", 3.0f);
		animationOptions.Add("onupdate", "OnValueChange");
		animationOptions.Add("onupdatetarget", gameObject);
		animationOptions.Add("easetype", iTween.EaseType.easeOutSine);
		animationOptions.Add("ignoretimescale", true);
		
		iTween.ValueTo(gameObject, animationOptions);

		gameCamera.SetSmoothTime(0.25f);
		substanceSupercharge = true;

		StartCoroutine(WaitForSuperchargeDuration(30));
	}

	/// <summary>
	/// Eases time scale and multipliers back to 1 over 3 seconds and restores the camera smoothing.
	/// </summary>
	void OnSuperchargeDeactivation()
	{
		animationOptions.Clear();
		animationOptions.Add("from", new Vector3(Time.timeScale, player.substanceMultiplier, 0f));
		animationOptions.Add("to", new Vector3(1, 1, 0f));
		animationOptions.Add("time", 3.0f);
		animationOptions.Add("onupdate", "OnValueChange");
		animationOptions.Add("onupdatetarget", gameObject);
		animationOptions.Add("easetype", iTween.EaseType.easeInSine);
		animationOptions.Add("ignoretimescale", true);
		
		iTween.ValueTo(gameObject, animationOptions);

		gameCamera.ResetSmoothTime();
		substanceSupercharge = false;
	}	

	/// <summary>
	/// Called by iTween each frame with the packed vector; one y value drives all four player
	/// multipliers so they stay equal. While paused the time scale is kept for UnPauseGame.
	/// </summary>
	void OnValueChange(Vector3 valuesToChange)
	{
		if (paused)
			savedTimeScale = valuesToChange.x;
		else
			Time.timeScale = valuesToChange.x;
		player.bulletSpeedMultiplier = valuesToChange.y;
		player.movementSpeedMultiplier = valuesToChange.y;
		player.rateOfFireMultiplier = valuesToChange.y;
		player.weaponDamageMultiplier = valuesToChange.y;
	}

	/// <summary>
	/// Uses real time, so the countdown keeps running while time is slowed or paused. Each frame it
	/// broadcasts the remaining fraction, for example 7.5 s into 30 s gives 0.75.
	/// </summary>
	IEnumerator WaitForSuperchargeDuration(float durationSeconds)
	{
		float startTime = Time.realtimeSinceStartup;
		float elapsedTime = 0f;

		while(elapsedTime < durationSeconds) {
			elapsedTime = Time.realtimeSinceStartup - startTime;
			EventManager<float>.Broadcast(GAME_EVENTS.INTERFACE_SUBSTANCE_UPDATED, 1 - (elapsedTime/durationSeconds));
			yield return null;
		}

		// Broadcast first so the HUD recolours the bar, then the values are tweened back.
		EventManager.Broadcast(GAME_EVENTS.GAMEPLAY_SUBSTANCE_SUPERCHARGE_DEACTIVATED);
		OnSuperchargeDeactivation();
		Debug.Log("Substance Supercharge deactivated");
	}

	#endregion

	public void StartFlyout()
	{
		EventManager.Broadcast(GAME_EVENTS.INTERFACE_LEVEL_FLYOUT);
	}

	public void BeginLevel()
	{
		SetMissionAndLevelNumber();
		FlurryAnalytics.Instance().LogEvent(string.Format("Event_User_Started_Level{0}", currentLevelNumber));

		Debug.Log(Application.loadedLevelName);

		// The scene "Game 00" shows the tutorial instead of starting waves directly.
		if (Application.loadedLevelName == "Game 00")
			ShowTutorial();
		else
			StartGame();
	}

	// START NEXT WAVE, SHOW INTRO FOR NEXT WAVE
	public void StartGame()
	{
		Debug.Log("STARTING GAME");
		gameOver = false;
		blockControls = false;

		SetMissionAndLevelNumber();

		StartCoroutine(GetBaseLevelScore());
		
		// A level number not below GetLevelCount() starts from a high score of 0 instead of
		// reading levelProgress.
		if (currentLevelNumber >= UserDataManager.Instance.GetLevelCount())
			highScore = 0;
		else
			highScore = UserDataManager.Instance.gameProgress.levelProgress[currentLevelNumber].highScore;

		ScorePickupManager.Instance.GenerateDropChanceList(waveManager.levelSpawnData.GetTotalEnemyCount(), 0.5f);

		WaveManager.Instance.SpawnNextWave();

		// A stored ExtraSubstance bonus is granted once, then deleted and saved so the next start
		// does not grant it again.
		if (PlayerPrefs.HasKey("ExtraSubstance")) {
			player.CollectSubstance(PlayerPrefs.GetInt("ExtraSubstance"));
			PlayerPrefs.DeleteKey("ExtraSubstance");
			PlayerPrefs.Save();
		}		
	}

	IEnumerator GetBaseLevelScore()
	{
		yield return StartCoroutine(WaveManager.Instance.levelSpawnData.GetBaseLevelScore());
	}

	/// <summary>
	/// Counts down with Time.deltaTime, so it stalls while the time scale is 0. It then snaps the
	/// HUD score to its final value before ending the game.
	/// </summary>
	public IEnumerator EndGame(bool missionAccomplished, float delay)
	{
		float timer = delay;
		while (timer > 0)
		{
			Debug.Log(timer);
			timer -= Time.deltaTime;
			yield return null;
		}
		HUDManager.Instance.ForceScoreUpdate();
		EndGame(missionAccomplished);

	}

	#region End Game, on game over, end game
	public void EndGame(bool missionAccomplished)
	{
		// Repeat calls do nothing until Continue clears gameOver.
		if (gameOver)
			return;

		achievementFailedMission = !missionAccomplished;

		EventManager<bool>.Broadcast(GAME_EVENTS.GAMEPLAY_LEVEL_FINISHED, missionAccomplished, MessengerMode.DONT_REQUIRE_LISTENER);
		gameOver = true;

		// make sure that the game isn't paused, because of the player dieing
		Time.timeScale = 1;
		
		// disable the pause button collider so the player cannot pause the game while it is animating in
		HUDManager.Instance.overlayPanel.pauseButton.GetComponent<Collider>().enabled = false;

		int newHighScore = player.score;
		if (newHighScore > highScore)
			highScore = newHighScore;
			
		if (missionAccomplished)
		{
			// Strict thresholds: 0.8 gives 2 stars, 0.95 exactly gives 2 and 0.96 gives 3.
			float pickupsCollectedPercentage = ScorePickupManager.Instance.GetPercentageCollected();
			// If the player gets more than the threshold value
			if(pickupsCollectedPercentage > 0.95f)
			{
				starsObtained = 3;
			}
			else if(pickupsCollectedPercentage > 0.75f)
			{
				starsObtained = 2;
			}
			else if (pickupsCollectedPercentage > 0.5f)
			{
				starsObtained = 1;
			}
			else
			{
				starsObtained = 0;
			}

			player.cachedFSM.SetState(null, false);
			if(player.currentWeapon != null)
				player.currentWeapon.SetFireEnabled(false);
			
			Debug.Log("MissionAccomplished");
			Debug.Log(currentLevelNumber);
			Debug.Log(UserDataManager.Instance.GetLevelCount());

			ReviewAppManager.Instance.LogUniRateEvent();

			StartCoroutine(HUDManager.Instance.gameOverPanel.ShowBuyMessageDelayed(3));

			PlayerPrefs.SetFloat("AdChance", 80f);

			// unlock achievement if the player finishes the first level
			if (currentLevelNumber == 0 && !firedNonDefaultWeapon)
				AchievementManager.Instance.ReportUnlockedAchievement(EAchivement.LEVEL_1_DEFAULT_GUN_ONLY);

			// Level numbers come from zero-based scene names, so 14 is "Game 14", the fifteenth
			// level.
			if (currentLevelNumber == 14 && starsObtained == 3)
				AchievementManager.Instance.ReportUnlockedAchievement(EAchivement.GET_3_STARS_LEVEL_15);
		}
		else // mission failed!
		{
			Dictionary<string, string> diedEventParams = new Dictionary<string, string>();                       
			diedEventParams.Add("LevelNumber", currentLevelNumber.ToString());
			diedEventParams.Add("WaveNumber", WaveManager.Instance.GetCurrentWave().ToString());
			FlurryAnalytics.Instance().LogEvent("Event_User_Died", diedEventParams, false);

			starsObtained = 0;
		}

		PlayerPrefs.Save();
		// Stars are already 0 on failure, so a failed run saves 0 stars with the current score.
		UserDataManager.Instance.SetLevelProgress(currentLevelNumber, starsObtained, 0f, player.score);
		
		// Checked on a win of any of the first five levels, after its result is saved, once at least
		// five levels exist; 15 stars means three on each of five levels.
		if (missionAccomplished && currentLevelNumber >= 0 && currentLevelNumber <= 4 && UserDataManager.Instance.GetLevelCount() >= 5) {
			int totalStarsEarned = UserDataManager.Instance.GetTotalStarsInLevels(0, 5);
			Debug.Log("Checking achievement");
			Debug.Log("TotalStarts " + totalStarsEarned);
			if (totalStarsEarned >= 15)
				AchievementManager.Instance.ReportUnlockedAchievement(EAchivement.GET_3_STARS_FIRST_5_LEVELS);
		}

		AchievementManager.Instance.ReportScoreToLeaderboard(UserDataManager.Instance.GetTotalPlayerScore());

		Dictionary<string, string> finishedLevelParams = new Dictionary<string, string>();
		finishedLevelParams.Add("Mission_Accomplished", missionAccomplished.ToString());
		finishedLevelParams.Add("Score", player.score.ToString());
		finishedLevelParams.Add("Stars", starsObtained.ToString());
		FlurryAnalytics.Instance().LogEvent(string.Format("Event_User_Finished_Level{0}", currentLevelNumber.ToString()), finishedLevelParams, false); 
		
		HUDManager.gameOverPanel.SetMissionAccomplished(missionAccomplished);
		HUDManager.gameOverPanel.Activate(0);
		HUDManager.backgroundTransparencyPanel.Activate(0);
	}

	IEnumerator CheckForAppRatePromptWithDelay(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		ReviewAppManager.Instance.CheckForAppRatePrompt();
	}
	#endregion

	/// <summary>
	/// Saving first lets UnPauseGame restore a supercharge speed, such as 0.5, instead of 1.
	/// </summary>
	public void PauseGame()
	{
		// save the old time scale before pausing hte game
		savedTimeScale = Time.timeScale;
		_gamePaused = true;
		Time.timeScale = 0f;
	}

	public void UnPauseGame()
	{
		_gamePaused = false;
		Time.timeScale = savedTimeScale;
	}

	#region Game and panel controls
	
	/// <summary>
	/// Counts restarts after failure of the same level in PlayerPrefs. Failing a different level
	/// resets the count to 1. Three restarts of one failed level unlock the achievement: the count
	/// goes 1, 2, then 3.
	/// </summary>
	public void RestartGame()
	{
		Debug.Log("Restart Game");

		FlurryAnalytics.Instance().LogEvent(string.Format("Event_User_Restarted_Level{0}", currentLevelNumber.ToString()));

		if (achievementFailedMission) {
			if (PlayerPrefs.HasKey("ReplayedLevel")) {
				if (PlayerPrefs.GetInt("ReplayedLevel") != currentLevelNumber) {
					PlayerPrefs.SetInt("ReplayedLevel", currentLevelNumber);
					PlayerPrefs.SetInt("ReplayLevelCount", 1);
					PlayerPrefs.Save();
				}
				else {
					int playerHasFailedThisLevelCount = PlayerPrefs.GetInt("ReplayLevelCount");
					playerHasFailedThisLevelCount++;
					
					if (playerHasFailedThisLevelCount >= 3)
						AchievementManager.Instance.ReportUnlockedAchievement(EAchivement.FAIL_AND_RESTART_3_TIMES);

					PlayerPrefs.SetInt("ReplayLevelCount", playerHasFailedThisLevelCount);
					PlayerPrefs.Save();
				}
			}
			else {
				PlayerPrefs.SetInt("ReplayedLevel", currentLevelNumber);
				PlayerPrefs.SetInt("ReplayLevelCount", 1);
				PlayerPrefs.Save();
			}

		}
		Replay();
	}

	public void Exit()
	{
		// LoadScene uses Invoke, which runs on scaled time, so the game must be unpaused or the
		// load never fires.
		UnPauseGame();
		LoadScene("Main Menu");

	}

	private void Replay()
	{
		UnPauseGame();
		LoadScene(Application.loadedLevelName);
	}

	/// <summary>
	/// Reverses EndGame's lock: it clears gameOver, re-enables the pause button, revives the player
	/// and hides the end panels.
	/// </summary>
	public void Continue()
	{
		gameOver = false;

		HUDManager.Instance.overlayPanel.pauseButton.GetComponent<Collider>().enabled = true;
		player.Revive();
		HUDManager.gameOverPanel.Deactivate(0);
		HUDManager.backgroundTransparencyPanel.Deactivate(0);
	}

	public void NextLevel()
	{
		UnPauseGame();

		string levelToLoad;

		if (Application.loadedLevelName == "Game 14")
			levelToLoad = "Main Menu";
		else
			levelToLoad = "Game " + (currentLevelNumber+1).ToString("D2");

		Debug.Log("Loading next level: " + levelToLoad);
		LoadScene(levelToLoad);
	}

	/// <summary>
	/// Stores the target for the Loader scene, fades over one second, then loads Loader once the
	/// fade ends.
	/// </summary>
	private void LoadScene(string sceneName)
	{
		if (!loadingScene)
		{
			loadingScene = true;
			PlayerPrefs.SetString("LevelToLoad", sceneName);

			gameCamera.FadeOut(1f);
			Invoke("LoadNextScene", 1f);
		}
	}

	private void LoadNextScene()
	{
		Application.LoadLevel("Loader");
	}
	
	/// <summary>
	/// For example, "Game 07" gives level 7 and mission 0, and "Game 12" gives level 12 and mission
	/// 1. A name without a space, or with a non-numeric second word, gives level 0.
	/// </summary>
	private void SetMissionAndLevelNumber()
	{
		string[] splitSceneName = Application.loadedLevelName.Split(' ');
		if (splitSceneName.Length < 2)
		{
			currentLevelNumber = 0;
			currentMissionNumber = 0;
			return;
		}
		string levelNumberString = splitSceneName[1];
		
		int levelNumber;
		if (!int.TryParse(levelNumberString, out levelNumber))
			levelNumber = 0;
		
		currentLevelNumber = levelNumber;
		currentMissionNumber = currentLevelNumber / 10;
	}

	private void ShowTutorial()
	{
		EventManager.Broadcast(GAME_EVENTS.INTERFACE_SHOW_TUTORIAL);
	}
	#endregion
}
