using UnityEngine;
using Xunit;

public class StoryTests : TestKit
{
	// Four plates of 8 s each: only the plate in turn shows, the second's bubble and the third's
	// explosion come in on it, and the Loader opens 2 s after the last, then the main menu.
	[Fact]
	public void PlaysTheWholeStoryThenTheLoaderOpensTheMainMenu()
	{
		Load("StoryScene");
		for (int plate = 1; plate <= 4; plate++)
		{
			EngineHost.Run(plate == 1 ? 6f : 8f);
			for (int i = 1; i <= 4; i++)
				Assert.Equal(i == plate ? 1f : 0f, GameObject.Find("Plate" + i).GetComponent<UIPanel>().alpha);
		}
		Assert.Equal(1f, GameObject.Find("Bubble2").GetComponent<UITexture>().alpha);
		Assert.Equal(1f, GameObject.Find("Explosion").GetComponent<UITexture>().alpha);
		Assert.Equal("", PlayerPrefs.GetString("LevelToLoad"));

		EngineHost.Run(3.5f);
		Assert.Equal("StoryScene", Application.loadedLevelName);
		EngineHost.Run(1f);
		Assert.Equal("Loader", Application.loadedLevelName);
		Assert.Equal("Main Menu", PlayerPrefs.GetString("LevelToLoad"));

		EngineHost.Run(5.5f);
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.Contains("Flurry: timed Event_User_Viewed_Story", Log);
		Assert.Contains("Flurry: end Event_User_Viewed_Story", Log);
	}

	[Fact]
	public void SkipLogsThePlateFadesTheMusicAndOpensTheLoader()
	{
		Load("StoryScene");
		AudioSource music = Camera.main.audio;
		EngineHost.Run(10f);
		GameObject.Find("SkipButton").SendMessage("OnClick");
		EngineHost.Run(1f);

		Assert.Contains("Flurry: Event_User_Skipped_Story {Current_Panel:1}", Log);
		Assert.InRange(music.volume, 0.3f, 0.7f);
		EngineHost.Run(1.1f);
		Assert.Equal("Loader", Application.loadedLevelName);
	}
}
