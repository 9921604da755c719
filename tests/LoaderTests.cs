using UnityEngine;
using Xunit;

public class LoaderTests : TestKit
{
	[Fact]
	public void ShowsAnAdOnceThenOpensTheLevelToLoad()
	{
		PlayerPrefs.SetString("LevelToLoad", "Main Menu");
		PlayerPrefs.SetFloat("AdChance", 100f);
		Load("Loader");
		EngineHost.Run(5f);

		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.Contains("Chartboost ad dismissed", Log);
		Assert.False(PlayerPrefs.HasKey("AdChance"));
	}

	// The AdColony video's answer is held back: the load stops at 0.9 under a clear camera until it
	// comes, then the camera fades out and the level opens.
	[Fact]
	public void WaitsForTheAdColonyResultBeforeOpeningTheLevel()
	{
		PlayerPrefs.SetString("LevelToLoad", "Main Menu");
		PlayerPrefs.SetFloat("AdChance", 100f);
		Load("Loader");
		Random.seed = 1;
		AdColony.VideoFinishedDelegate finished = AdColony.OnVideoFinished;
		AdColony.OnVideoFinished = null;
		EngineHost.Run(6f);

		Assert.Contains("Showing ad colony", Log);
		Assert.Equal("Loader", Application.loadedLevelName);
		Assert.Equal(0.9f, Object.FindObjectOfType<UIProgressBar>().value);
		Assert.Equal(0f, Camera.main.GetComponent<GameCamera>().fade);

		finished(true);
		EngineHost.Run(1f);
		Assert.Contains("Video Result: VIDEO_PLAYED", Log);
		Assert.Equal("Loader", Application.loadedLevelName);
		EngineHost.Run(0.2f);
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}
}
