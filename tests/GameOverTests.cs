/*
 * Plays levels to their end through the engine stub. Each test loads a scene and runs its 6.5 s
 * intro, then pauses, wins with E, fails with F, or sends OnClick to buttons by message. It then
 * checks the time scale, HUD labels, PlayerPrefs and the Log. Prefs and level progress set before
 * Play are the saved data the run starts from, and SignIn has to precede the reports it should let
 * through. Press and Click each step one frame after their input.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameOverTests : TestKit
{
	const float IntroSeconds = 6.5f;

	void Play(string scene)
	{
		Load(scene);
		EngineHost.Run(IntroSeconds);
	}

	// Twenty kills that all drop a skull (none when nothing is collected), `collected` of them
	// picked up, then the E key wins.
	static void Win(int collected)
	{
		// Twenty drops at chance 1 make every reported kill leave a skull. Each kill event names
		// whichever enemy is first alive, and no kill is sent when collected is 0.
		ScorePickupManager.Instance.GenerateDropChanceList(20, 1f);
		for (int i = 0; i < 20 && collected > 0; i++)
			EventManager<EnemyBase>.Broadcast(GAME_EVENTS.GAMEPLAY_ENEMY_KILLED, WaveManager.Instance.GetAliveEnemies()[0]);
		// Each event collects one skull, so collected out of 20 is the share the stars are based
		// on.
		for (int i = 0; i < collected; i++)
			EventManager<int>.Broadcast(GAME_EVENTS.GAMEPLAY_SCORE_COLLECTED, 1);
		Press(KeyCode.E);
	}

	static void Press(KeyCode key)
	{
		EngineHost.PressKey(key);
		EngineHost.Step();
	}

	static void Click(string name)
	{
		GameObject.Find(name).SendMessage("OnClick");
		EngineHost.Step();
	}

	static string Label(string name)
	{
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	static void SignIn()
	{
		GooglePlayService.Instance.Login();
	}

	[Theory]
	[InlineData("ResumeButton")]
	[InlineData(null)]
	public void PauseStopsTimeShowsTheScoresAndResumingRestoresTheSavedTimeScale(string button)
	{
		Play("Game 03");
		GameManager.player.CollectScore(40);
		Time.timeScale = 0.5f;
		Click("PauseButton");
		EngineHost.Run(0.5f);

		// Pausing freezes time whatever scale was set before. The labels then read score 40, best
		// 0 and x0.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("40 0 x0", Label("CurrentScoreLabel") + " " + Label("HighestScoreLabel") + " " + Label("TimeLeftLabel"));

		// A null button stands for the Escape key; either way the 0.5 scale that was set before
		// pausing must come back.
		if (button != null)
			Click(button);
		else
			Press(KeyCode.Escape);

		Assert.Equal(0.5f, Time.timeScale);
		Assert.Null(GameObject.Find("PausePanel"));
	}

	// The supercharge's slowdown runs in real time: a pause in it keeps time still, and resuming takes
	// up the slowdown where it has come to.
	[Fact]
	public void APauseDuringTheSuperchargesSlowdownKeepsTimeStill()
	{
		Play("Game 03");
		GameManager.player.CollectSubstance(10);
		EngineHost.Run(1f);
		Click("PauseButton");
		EngineHost.Run(1f);
		Assert.Equal(0f, Time.timeScale);

		Click("ResumeButton");
		// One second into the slowdown plus one second paused: resuming must give a scale between
		// 0.5 and 0.7, not 0 and not 1.
		Assert.InRange(Time.timeScale, 0.5f, 0.7f);
	}

	[Theory]
	[InlineData("Game 03", null, "ReplayButton", "Game 03")]
	[InlineData("Game 03", null, "ExitButton", "Main Menu")]
	[InlineData("Game 03", KeyCode.E, "NextButton", "Game 04")]
	[InlineData("Game 14", KeyCode.E, "NextButton", "Main Menu")]
	[InlineData("Game 03", KeyCode.F, "MenuButton", "Main Menu")]
	public void EachWayOutGoesThroughTheLoader(string scene, KeyCode? end, string button, string target)
	{
		// A null end key pauses instead of ending the level. The target is then read from
		// LevelToLoad in the Loader scene: a won Game 03 leads to Game 04, and a won Game 14 leads
		// back to Main Menu.
		Play(scene);
		if (end == null)
			Click("PauseButton");
		else
			Press(end.Value);
		Click(button);
		EngineHost.Run(1.1f);

		Assert.Equal("Loader", Application.loadedLevelName);
		Assert.Equal(target, PlayerPrefs.GetString("LevelToLoad"));
	}

	[Theory]
	[InlineData(1, 0)]
	[InlineData(3, 9000)]
	public void AWonLevelKeepsTheHighScoreSavesTheBestProgressAndFadesTheMusicOutAndOffersTheBuyPromptAfterThreeSeconds(int stars, int highScore)
	{
		// Level index 1 is Game 01. Win(16) collects 16 of 20 skulls, 80%, which gives two stars,
		// so the saved stars are max(1, 2) = 2 or max(3, 2) = 3. A stored 9000 stays the high
		// score unless this run beats it.
		UserDataManager.Instance.SetLevelProgress(1, stars, 0f, highScore);
		Play("Game 01");
		Win(16);
		int best = System.Math.Max(highScore, GameManager.player.score);

		Assert.Equal(best.ToString(), Label("HighScoreAccomplishedValueLabel"));
		LevelProgress saved = UserDataManager.Instance.gameProgress.levelProgress[1];
		Assert.Equal(System.Math.Max(stars, 2), saved.starsCollected);
		Assert.Equal(best, saved.highScore);
		Assert.Contains("\"highScore\":" + saved.highScore, PlayerPrefs.GetString("GameProgress"));
		Assert.Equal(1, PlayerPrefs.GetInt("RateAppLevelsWon"));
		Assert.Equal(80f, PlayerPrefs.GetFloat("AdChance"));

		// At 1 s past the win the music is still playing but faded below 0.75; by 2.9 s it has
		// stopped. The buy prompt must appear between 2.9 and 3.1 s.
		AudioSource music = Camera.main.audio;
		EngineHost.Run(1f);
		Assert.True(music.isPlaying && music.volume < 0.75f);
		EngineHost.Run(1.9f);
		Assert.False(music.isPlaying);
		Assert.Null(GameObject.Find("ConfirmationDialoguePanel"));
		EngineHost.Run(0.2f);
		Assert.NotNull(GameObject.Find("ConfirmationDialoguePanel"));
	}

	// The share of the dropped skulls collected: above 95% three stars, above 75% two, above half one.
	[Theory]
	[InlineData(20, 3)]
	[InlineData(19, 2)]
	[InlineData(15, 1)]
	[InlineData(10, 0)]
	public void TheStarsComeFromTheShareOfSkullsCollected(int collected, int stars)
	{
		// The boundaries are strict: 20/20 = 100% gives 3; 19/20 = 95% is not above 95, so 2;
		// 15/20 = 75% is not above 75, so 1; 10/20 = 50% is not above half, so 0.
		Play("Game 03");
		Win(collected);

		Assert.Equal(stars, GameManager.starsObtained);
	}

	[Fact]
	public void ALostLevelIsContinuedWithOneContinueAndOffersNoneAfterIt()
	{
		// With 10 spare substance, the continue label shows x1. Using the continue refills energy
		// and leaves 0 continues, so the next failure shows x0, the failed group and the disabled
		// continue.
		PlayerPrefs.SetInt("ExtraSubstance", 10);
		Play("Game 03");
		GameManager.player.ApplyDamage(30);
		Press(KeyCode.F);

		Assert.Equal("x1", Label("ContinueSubstanceCountLabel"));

		Click("ContinueButton");

		Assert.Null(GameObject.Find("GameOverPanel"));
		Assert.Equal(GameManager.player.maxEnergy, GameManager.player.energy);
		Assert.Equal(0, GameManager.player.continues);

		Press(KeyCode.F);
		Click("ContinueButton");

		Assert.Equal("x0", Label("ContinueSubstanceCountLabel"));
		Assert.NotNull(GameObject.Find("MissionFailedGroup"));
		Assert.NotNull(GameObject.Find("ContinueDisabledImage"));
	}

	// Each scene is failed (F) or won (E) and then replayed.
	[Theory]
	[InlineData("Game 02 F,Game 02 F,Game 02 F", 3, true)]
	[InlineData("Game 02 F,Game 03 F,Game 03 F", 2, false)]
	[InlineData("Game 02 F,Game 02 E,Game 02 F", 2, false)]
	public void ThreeRestartsOfAFailedLevelUnlockTheAchievement(string runs, int count, bool unlocked)
	{
		SignIn();
		foreach (string run in runs.Split(',')) {
			// The first seven characters are the scene name, e.g. Game 02, and the last is the
			// ending key. Three failed runs of Game 02 count 3 and report achievement 13 at 100. A
			// level change or a win among the runs leaves the count at 2 and reports nothing.
			Play(run.Substring(0, 7));
			Press(run.EndsWith("F") ? KeyCode.F : KeyCode.E);
			Click("ReplayButton");
		}

		Assert.Equal(count, PlayerPrefs.GetInt("ReplayLevelCount"));
		Assert.Equal(unlocked, Log.Contains("ReportProgress: YOUR_ACHIEVEMENT_ID_13 100"));
	}

	[Theory]
	[InlineData("Game 00", 0, "YOUR_ACHIEVEMENT_ID_11")]
	[InlineData("Game 04", 20, "YOUR_ACHIEVEMENT_ID_14")]
	[InlineData("Game 14", 20, "YOUR_ACHIEVEMENT_ID_15")]
	public void AWinUnlocksItsAchievementAndPostsTheTotalScoreWhenSignedIn(string scene, int collected, string id)
	{
		for (int i = 0; i < 4; i++) // Game 04 is the fifth level saved
			UserDataManager.Instance.SetLevelProgress(i, 3, 0f, 100);
		SignIn();
		FB.Login("");
		Play(scene);
		// Win(0), as used for Game 00, sends no kill or skull events before the E key.
		Win(collected);

		Assert.Contains("PlayGames: ReportProgress: " + id + " 100", Log);
		Assert.Contains("User_Milestone_Achievement", Log);
		// The total is read after the win, so both the leaderboard post and the FB.API score must
		// carry the updated sum.
		string total = UserDataManager.Instance.GetTotalPlayerScore().ToString();
		Assert.Contains("PlayGames: ReportScore: " + total + " to GLOBAL_LEADERBOARD_ID", Log);
		Assert.Contains("FB.API: POST /me/scores score=" + total, Log);
	}

	// Steps are kept in prefs up to the target (25 waves); the milestone is logged on reaching it.
	[Theory]
	[InlineData(true, 24, 25, 1)]
	[InlineData(true, 25, 25, 0)]
	[InlineData(false, 24, 24, 0)]
	public void AchievementStepsAreKeptUpToTheTargetWhenSignedIn(bool signedIn, int stored, int kept, int milestones)
	{
		if (signedIn)
			SignIn();
		PlayerPrefs.SetInt("COMPLETE_25_WAVES", stored);
		// When signed in, 24 + 1 reaches the target of 25 and logs the milestone once, while a
		// stored 25 stays at 25 with no new milestone. When signed out, the stored 24 is left
		// unchanged.
		AchievementManager.Instance.ReportIncrementalProgress(EAchivement.COMPLETE_25_WAVES, 1);

		Assert.Equal(kept, PlayerPrefs.GetInt("COMPLETE_25_WAVES"));
		Assert.Equal(milestones, Regex.Matches(Log, "User_Milestone_Achievement").Count);
	}

	[Fact]
	public void TheScoreIsSharedOnFacebookTwitterAndBySms()
	{
		Play("Game 03");
		GameManager.player.CollectScore(70);
		Press(KeyCode.E);
		Click("ShareButton");
		Click("FacebookShareButton");
		EngineHost.Step();

		// Game 03 appears as level 4 in every shared text.
		Assert.Contains("description=I scored 70 points on level 4.", Log);

		Click("TwitterShareButton");
		UIInput tweet = GameObject.Find("TweetInput").GetComponent<UIInput>();
		Assert.Equal("I scored 70 points on level 4. Can you beat me?", tweet.value);
		tweet.value += " #shooter";
		Click("TweetButton");

		Assert.Contains("TwitterSNS.PostMessage: I scored 70 points on level 4. Can you beat me? #shooter", Log);
		EngineHost.Step();
		Assert.Equal(Language.Get("SHARE_TWITTER_PROCESSED_SUCCESS"), Label("ResultLabel"));
		Assert.Null(GameObject.Find("LoaderSprite"));

		Click("SMSShareButton");
		// The SMS body is the tweet text without the added hashtag, URL-encoded: %20 for each
		// space and %3F for the question mark.
		Assert.Contains("Application.OpenURL: sms:?body=I%20scored%2070%20points%20on%20level%204.%20Can%20you%20beat%20me%3F\n", Log);
	}
}
