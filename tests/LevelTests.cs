/*
 * Runs whole levels and checks how they flow: the intro and its timing, the tutorial of Game 00,
 * the high score and extra substance taken from saved data, the level and mission numbers taken
 * from the scene name, waves and the win, the keys that end a level, a timed level and a kills
 * level. Each test loads a scene and runs the engine by seconds. Label reads a UI label by object
 * name, Click taps a button and KillAll clears the current wave.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests : TestKit
{
	// The fly-over and the intro take 1.2 times the camera's 5 s; the level begins at their end.
	const float IntroSeconds = 6.5f;

	[Fact]
	public void TheIntroNamesTheLevelCountsItsWavesAndBeginsTheLevelAtItsEnd()
	{
		Load("Game 03");
		// At 4 s the intro still shows, and its wave toggle, shrinking since 3.5 s, is caught
		// partway.
		EngineHost.Run(4f);

		Assert.Equal(Language.Get("LEVELS_DEFAULT_NAME"), Label("LevelNameLabel"));
		Assert.Equal("2 " + Language.Get("GAMEPLAY_WAVE_PLURAL"), Label("WaveCountLabel"));
		Assert.Equal(0, WaveManager.Instance.GetCurrentWave());
		// The wave toggles shrink out at the end: the intro's from 3.5 s, the wave's from 3 s after it shows.
		Assert.InRange(Object.FindObjectOfType<LevelIntroWaveCounterToggle>().transform.localScale.x, 0.1f, 0.9f);

		// This brings the run to 6.5 s in all, past the intro's end.
		EngineHost.Run(IntroSeconds - 4f);

		Assert.Null(GameObject.Find("LevelIntroPanel"));
		Assert.Null(GameObject.Find("TutorialPanel"));
		Assert.Equal(1, WaveManager.Instance.GetCurrentWave());
		Assert.Equal(Language.Get("GAMEPLAY_WAVE") + " 1", Label("WaveLabel"));
		// The wave toggle starts shrinking 3 s after it shows, so at 3.35 s it is partway.
		EngineHost.Run(3.35f);
		Assert.InRange(Object.FindObjectOfType<WaveCounterToggle>().transform.localScale.x, 0.1f, 0.9f);
	}

	[Theory]
	[InlineData("TutorialContinueButton", "ContinueTutorial", 3)]
	[InlineData("SkipButton", "SkipTutorial", 1)]
	public void GameZeroShowsTheTutorialWhoseButtonStartsTheGameOnce(string button, string method, int clicks)
	{
		Load("Game 00");
		EngineHost.Run(IntroSeconds);
		TutorialPanel tutorial = (TutorialPanel)GameManager.HUDManager.overlayPanel.tutorialPanel;
		// Every click but the last leaves the tutorial up and the wave at 0: Continue takes three
		// clicks, Skip one.
		for (int i = 1; i < clicks; i++)
			Click(button);

		Assert.True(tutorial.gameObject.activeSelf);
		Assert.Equal(0, WaveManager.Instance.GetCurrentWave());

		Click(button);
		// The named public method is called again by reflection after the click, and the wave
		// stays at 1, so a second start adds nothing. GetMethod returns null for a missing or
		// non-public name, and Invoke would then throw.
		typeof(TutorialPanel).GetMethod(method).Invoke(tutorial, null);

		Assert.False(tutorial.gameObject.activeSelf);
		Assert.Equal(1, WaveManager.Instance.GetCurrentWave());
	}

	[Fact]
	public void TheGameTakesItsHighScoreFromTheProgressAndGrantsTheExtraSubstanceOnce()
	{
		// Levels 0 to 11 get scores 0 to 1100; Game 11 must take 1100 (100 × 11), which is both
		// its own entry and the highest.
		for (int i = 0; i <= 11; i++)
			UserDataManager.Instance.SetLevelProgress(i, 1, 30f, 100 * i);
		// The ExtraSubstance key is used up: its 3 packs go to the hero and the key is deleted.
		PlayerPrefs.SetInt("ExtraSubstance", 3);
		Load("Game 11");
		EngineHost.Run(IntroSeconds);

		Assert.Equal(1100, GameManager.highScore);
		Assert.Equal(3, GameManager.player.substancePacksCollected);
		Assert.False(PlayerPrefs.HasKey("ExtraSubstance"));
	}

	[Theory]
	[InlineData("Game 09", 9, 0)]
	[InlineData("Game 10", 10, 1)]
	public void TheLevelAndMissionNumbersComeFromTheSceneName(string scene, int level, int mission)
	{
		Load(scene);
		EngineHost.Run(IntroSeconds);

		Assert.Equal(level, GameManager.currentLevelNumber);
		Assert.Equal(mission, GameManager.currentMissionNumber);
		// The started-level event in Log carries the level number taken from the scene name.
		Assert.Contains("Event_User_Started_Level" + level, Log);
	}

	[Fact]
	public void EachClearedWaveBringsTheNextAndTheLastWinsTheLevel()
	{
		Load("Game 03");
		EngineHost.Run(IntroSeconds);
		KillAll();
		// The next wave begins 2.5 s after the last kill.
		EngineHost.Run(2.5f);

		Assert.Equal(2, WaveManager.Instance.GetCurrentWave());
		Assert.Equal(Language.Get("GAMEPLAY_WAVE") + " 2", Label("WaveLabel"));
		Assert.Null(GameObject.Find("GameOverPanel"));

		KillAll();
		EngineHost.Run(2.5f);

		Assert.NotNull(GameObject.Find("MissionAccomplishedGroup"));
		// Half the level's three enemies, rounded, drop a skull.
		Assert.Equal(2, Object.FindObjectsOfType<ScorePickup>().Length);
	}

	[Theory]
	[InlineData(KeyCode.E, "MissionAccomplishedGroup")]
	[InlineData(KeyCode.F, "MissionFailedGroup")]
	public void AKeyEndsTheLevel(KeyCode key, string shown)
	{
		Load("Game 03");
		EngineHost.Run(IntroSeconds);
		// E wins the level and F loses it, one step after the key is pressed.
		EngineHost.PressKey(key);
		EngineHost.Step();

		Assert.NotNull(GameObject.Find(shown));
	}

	[Fact]
	public void TheTimedLevelShowsItsClockAndIsLostWhenTheTimeRunsOut()
	{
		PlayerPrefs.SetInt("GodMode", 1);
		Load("Game 05");
		EngineHost.Run(1f);
		// Writes 125.37 s to the clock labels: 2 min, 05 s and 37 hundredths.
		GameManager.HUDManager.OnUpdateTimer(125.37f);

		Assert.Equal("2 : 05 : 37", Label("MinutesLabel") + " : " + Label("SecondsLabel") + " : " + Label("MillisecondsLabel"));

		// The level runs out between 124 s and 125.5 s after the load, and the clock then reads
		// 00.
		EngineHost.Run(123f);
		Assert.Null(GameObject.Find("GameOverPanel"));
		EngineHost.Run(1.5f);
		Assert.NotNull(GameObject.Find("MissionFailedGroup"));
		Assert.Equal("00", Label("MillisecondsLabel"));
	}

	// Once won, later kills and the hero's death change nothing: one result, the won panel.
	[Fact]
	public void TheKillsLevelCountsDownToItsTargetAndIsWonThere()
	{
		Load("Game 08");
		EngineHost.Run(IntroSeconds);

		// The label counts the kills still needed: 12 at the start, 00 at the target.
		Assert.Equal("12", Label("EnemyKillCountLabel"));

		// Kills one enemy at a time and waits 2.5 s for a wave when none is alive, until the
		// result panel shows; 100 rounds bound the loop.
		for (int i = 0; i < 100 && GameObject.Find("GameOverPanel") == null; i++) {
			List<EnemyBase> alive = WaveManager.Instance.GetAliveEnemies();
			if (alive.Count > 0)
				alive[0].ApplyDamage(1000);
			else
				EngineHost.Run(2.5f);
		}

		Assert.NotNull(GameObject.Find("MissionAccomplishedGroup"));
		Assert.Equal("00", Label("EnemyKillCountLabel"));
		// Enemies are still alive when the target is reached.
		Assert.NotEmpty(WaveManager.Instance.GetAliveEnemies());

		WaveManager.Instance.GetAliveEnemies()[0].ApplyDamage(1000);
		GameManager.player.ApplyDamage(1000);
		EngineHost.Run(3f);
		Assert.NotNull(GameObject.Find("MissionAccomplishedGroup"));
		Assert.Equal("00", Label("EnemyKillCountLabel"));
		// Exactly one log line carries the finish event.
		Assert.Single(Log.Split('\n'), l => l.Contains("Event_User_Finished_Level8"));
	}

	static string Label(string name)
	{
		// GameObject.Find sees only active objects, so a hidden label gives null and then a
		// NullReferenceException.
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	static void Click(string name)
	{
		// SendMessage calls OnClick on every component of the object, as a tap would.
		GameObject.Find(name).SendMessage("OnClick");
	}

	static void KillAll()
	{
		foreach (EnemyBase enemy in WaveManager.Instance.GetAliveEnemies().ToArray())
			enemy.ApplyDamage(1000);
	}
}
