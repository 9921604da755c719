/*
 * Goes from the main menu to the mission and room pickers and checks their labels, locks and page
 * layout, and what a room click does: warn, alert or load. Progress is seeded through
 * UserDataManager and PlayerPrefs before the menu loads. Click waits 0.6 s after each tap, and
 * Rooms casts the GUI's level picker to LevelSelectPanel to reach its fields.
 */
using UnityEngine;
using Xunit;

public class MissionTests : TestKit
{
	GUIManager Gui { get { return GUIManager.Instance; } }
	LevelSelectPanel Rooms { get { return (LevelSelectPanel)Gui.levelSelectPanel; } }

	void Click(string name)
	{
		GameObject.Find(name).SendMessage("OnClick");
		EngineHost.Run(0.6f);
	}

	[Fact]
	public void PlayAMissionAndItsFirstRoomOpensGame00WhileALockedRoomOnlyWarns()
	{
		// Level 0 gets 2 stars and 500 points, saved before Reset and the load.
		UserDataManager.Instance.SetLevelProgress(0, 2, 30f, 500);
		PlayerPrefs.Save();
		Reset();
		Load("Main Menu");
		Click("PlayButton");
		MissionSelectPanel missions = (MissionSelectPanel)Gui.missionSelectPanel;
		Assert.Equal("500", missions.totalScoreLabel.text);
		// The totals run over all missions: 2 of 45 stars, while each mission button counts out of
		// its own 15.
		Assert.Equal("2/45", missions.totalStarsLabel.text);
		MissionButton first = missions.buttons[0].GetComponent<MissionButton>();
		Assert.Equal("2/15 500", first.medalsLabel.text + " " + first.highScoreLabel.text);
		// Only the first mission is unlocked.
		Assert.Equal(new[] { false, true, true }, missions.buttons.ConvertAll(b => b.GetComponent<MissionButton>().lockSprite.gameObject.activeSelf));

		// Mission 01 is locked, so the picker stays open.
		Click("01");
		Assert.True(missions.gameObject.activeSelf);
		Click("00");
		Assert.Equal(0, PlayerPrefs.GetInt("Mission", -1));
		Assert.Equal("500", Rooms.missionScoreLabel.text);
		Assert.Equal("2/15", Rooms.missionStarLabel.text);
		// The first room's bar shows 2 of its 3 stars.
		Assert.Equal(2f / 3f, Rooms.buttons[0].GetComponent<LevelButton>().progressBar.value, 3);

		Click("01");
		// The locked room only fades in the warning, which is gone within 5 s, and it sets no
		// level to load.
		Assert.True(Rooms.freeVersionWarningLabel.alpha > 0.5f);
		EngineHost.Run(5f);
		Assert.True(Rooms.freeVersionWarningLabel.alpha < 0.05f);
		Assert.False(PlayerPrefs.HasKey("LevelToLoad"));

		Click("00");
		Assert.Equal("Game 00", PlayerPrefs.GetString("LevelToLoad"));
		// Rooms load through the Loader scene, which opens Game 00 within 10 s.
		Assert.Equal("Loader", Application.loadedLevelName);
		EngineHost.Run(10f);
		Assert.Equal("Game 00", Application.loadedLevelName);
	}

	// One page for each maxButtonsPerLine * maxLine buttons (at least one, none left empty); dots only for pages.
	[Theory]
	[InlineData(5, 5, 1, 1)]
	[InlineData(10, 5, 1, 2)]
	[InlineData(11, 5, 1, 3)]
	[InlineData(13, 3, 2, 3)]
	public void LaysTheButtonsOutInPagesWithADotEach(int count, int perLine, int lines, int pages)
	{
		Load("Main Menu");
		Rooms.maxButtons = count;
		Rooms.maxButtonsPerLine = perLine;
		Rooms.maxLine = lines;
		Gui.ShowRoomSelect();

		Transform dots = Rooms.pageDotsParentGO.transform;
		Assert.Equal(count, Rooms.buttons.Count);
		// Pages = count / (perLine × lines), rounded up and at least 1: 11 buttons at 5 per page
		// make 3 pages, and 13 at 6 per page make 3.
		Assert.Equal(pages, Rooms.scrollViewPanel.transform.childCount);
		Assert.Equal(pages, dots.childCount);
		// The dots show only when there is more than one page, and the first dot is on.
		Assert.Equal(pages > 1, dots.gameObject.activeSelf);
		Assert.True(dots.GetChild(0).GetComponent<UIToggle>().value);
	}

	// The first room of a mission is open, the others locked; OverrideLocks opens rooms beyond 4 once
	// downloaded; an open room above 0 loads only when its download is finished, else the alert shows.
	[Theory]
	[InlineData(1, 5, false, 1f, "Game 05", false)]
	[InlineData(1, 5, false, 0.5f, null, true)]
	[InlineData(1, 6, true, 1f, "Game 06", false)]
	[InlineData(1, 6, false, 1f, null, false)]
	[InlineData(1, 6, true, 0.5f, null, false)]
	[InlineData(0, 1, true, 1f, null, false)]
	public void OpensARoomByItsLockAndDownload(int mission, int room, bool overrideLocks, float progress, string loads, bool alert)
	{
		Load("Main Menu");
		AdditionalContentDownloader.Instance.StopDownload(); // the session's download would write the progress set here
		for (int i = 0; i < 6; i++)
			UserDataManager.Instance.SetLevelProgress(i, 0, 0f, 0);
		PlayerPrefs.SetInt("Mission", mission);
		if (overrideLocks)
			PlayerPrefs.SetInt("OverrideLocks", 1);
		PlayerPrefs.SetFloat(AdditionalContentDownloader.GetLevelDownloadURL(room), progress);
		Gui.ShowRoomSelect();
		EngineHost.Step();
		// Room buttons are named by two digits, so room 5 is found as "05".
		LevelButton button = GameObject.Find(room.ToString("00")).GetComponent<LevelButton>();
		Assert.Equal(progress, button.downloadProgressBar.value);

		AlertPanel alertPanel = Gui.alertPanel;
		UILabel warning = Rooms.freeVersionWarningLabel;
		button.SendMessage("OnClick");
		EngineHost.Run(0.3f);
		// Every case shows the warning, so the cases differ only in the scene loaded and the
		// alert.
		Assert.True(warning.alpha > 0f);
		EngineHost.Run(0.3f);
		// Room 5, the first room of mission 1, loads when fully downloaded and alerts at half.
		// Room 6 loads only with OverrideLocks and a full download. Room 1 of mission 0 stays shut
		// even with OverrideLocks.
		Assert.Equal(loads, PlayerPrefs.HasKey("LevelToLoad") ? PlayerPrefs.GetString("LevelToLoad") : null);
		Assert.Equal(loads != null ? "Loader" : "Main Menu", Application.loadedLevelName);
		Assert.Equal(alert, alertPanel != null && alertPanel.gameObject.activeSelf);
	}
}
