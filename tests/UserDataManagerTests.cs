using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UserDataManagerTests : TestKit
{
	[Fact]
	public void KeepsTheBestOfEachFieldAndLoadsItBackFromTheSavedPrefs()
	{
		UserDataManager.Instance.SetLevelProgress(1, 2, 40.5f, 900);
		UserDataManager.Instance.SetLevelProgress(1, 3, 52f, 700);
		PlayerPrefs.Save();

		Reset();
		LevelProgress level = UserDataManager.Instance.gameProgress.levelProgress[1];

		Assert.Equal(3, level.starsCollected);
		Assert.Equal(40.5f, level.bestTime);
		Assert.Equal(900, level.highScore);
	}
}
