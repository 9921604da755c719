/*
 * Checks that UserDataManager's level progress keeps the best value of each field, is reloaded
 * from saved prefs after Reset, is written at quit, is cleared by Backspace and is replaced by
 * incoming cloud data.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProgressTests : TestKit
{
	[Fact]
	public void KeepsTheBestOfEachFieldAndLoadsItBackFromTheSavedPrefs()
	{
		UserDataManager.Instance.SetLevelProgress(0, 1, 25f, 100); // the first level's entry is made at the first start
		UserDataManager.Instance.SetLevelProgress(1, 2, 40.5f, 900);
		// Each field keeps its own best: stars rise to 3 and the score stays 900 from the earlier
		// call, while the time stays 40.5 because 52 is slower.
		UserDataManager.Instance.SetLevelProgress(1, 3, 52f, 700);
		PlayerPrefs.Save();

		Reset();
		LevelProgress level = UserDataManager.Instance.gameProgress.levelProgress[1];

		Assert.Equal(3, level.starsCollected);
		Assert.Equal(40.5f, level.bestTime);
		Assert.Equal(900, level.highScore);
		Assert.Equal(25f, UserDataManager.Instance.gameProgress.levelProgress[0].bestTime);
	}

	[Fact]
	public void AResultIsSavedToTheFileAtQuitAndLoadedAtTheNextStart()
	{
		Load("Game 01");
		EngineHost.Run(6.5f);
		GameManager.player.CollectScore(50);
		EngineHost.PressKey(KeyCode.F);
		EngineHost.Step();
		// No PlayerPrefs.Save is called in this test, so the score that Reset reads back has to
		// have been written on the way to quitting.
		Application.Quit();

		Reset();
		Assert.Equal(50, UserDataManager.Instance.gameProgress.levelProgress[1].highScore);
	}

	[Fact]
	public void BackspaceClearsTheProgressAndEveryPref()
	{
		UserDataManager.Instance.SetLevelProgress(1, 3, 30f, 500);
		PlayerPrefs.SetInt("ReplayLevelCount", 2);
		EngineHost.PressKey(KeyCode.Backspace);
		EngineHost.Step();

		Assert.Equal(1, UserDataManager.Instance.GetLevelCount());
		Assert.Equal(0, UserDataManager.Instance.GetTotalPlayerScore());
		Assert.False(PlayerPrefs.HasKey("ReplayLevelCount"));
	}

	[Fact]
	public void CloudDataReplacesTheProgress()
	{
		UserDataManager.Instance.SetLevelProgress(1, 3, 30f, 500);
		EventManager<string>.Broadcast(GAME_EVENTS.SERVICES_LOAD_GAME_DATA, "{\"levelProgress\":[{\"starsCollected\":2,\"bestTime\":9.5,\"highScore\":700}]}");

		// A count of one and a total of 700, not 1200, show that the cloud list replaces the local
		// entries rather than merging with them.
		Assert.Equal(1, UserDataManager.Instance.GetLevelCount());
		Assert.Equal(700, UserDataManager.Instance.GetTotalPlayerScore());
	}
}
