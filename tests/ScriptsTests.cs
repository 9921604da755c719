/*
 * Drives several scenes and assets through EngineHost, checking the social-service callbacks in
 * the log, waypoint order, scene setup and sound cleanup, song beat layout, loader icon steps and
 * hero effects. Most tests load a scene, advance frames or simulated time, then assert on scene
 * objects or the captured Log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScriptsTests : TestKit
{
	/// <summary>
	/// Steps one frame after each click so the button's effects and log lines land before the next
	/// click.
	/// </summary>
	void ClickGUI(string text)
	{
		EngineHost.ClickGUI(text);
		EngineHost.Step();
	}

	// The image Post Image loads is on the web (this test's folder); a frame waits for its request.
	[Fact]
	public void EachTwitterTestButtonCallsTwitterSNSAndTheListenerLogsTheAnswer()
	{
		System.IO.Directory.CreateDirectory(folder + "www.neatplug.com/img");
		System.IO.File.WriteAllText(folder + "www.neatplug.com/img/neatplug-app-icon.png", "image");
		Load("Twitter Test");
		ClickGUI("Login");
		ClickGUI("Post Image");
		EngineHost.Run(1f); // frames wait their real length for the image's download
		ClickGUI("Post Message (Without Link)");
		ClickGUI("Post Message (With Link)");
		ClickGUI("Post ScreenShot");
		ClickGUI("Follow User");
		ClickGUI("Logout");
		// After logout the check answers False and the repeated post fails, which gives the last
		// two listener lines before the quit.
		ClickGUI("Is User Logged In?");
		ClickGUI("Post Message (Without Link)");
		EngineHost.Step();
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Step();

		// The listener's lines, the answer to "Is User Logged In?" and the quit; not the stand-in's own lines.
		string[] lines = Log.Replace("TwitterSNSListener - ", "").Split('\n').Where(l => l.Contains("Fired.") || l.Contains("IsUserLoggedIn") || l.StartsWith("Application")).ToArray();
		Assert.Equal(new[] { "OnUserLoggedIn() Fired.", "OnImagePosted() Fired.", "OnMessagePosted() Fired.", "OnMessagePosted() Fired.", "OnScreenShotPosted() Fired.",
			"OnUserFollowed() Fired. userScreenName: neatplug", "OnUserLoggedOut() Fired.", "TwitterSNS.Instance().IsUserLoggedIn(): False",
			"OnFailedToPostMessage() Fired. Error: user not logged in", "Application.Quit" }, lines);
	}

	[Fact]
	public void PatrolZoneOrdersItsWaypointsByNameAsText()
	{
		Load("Scripts Test");

		// Names sort as text, so Waypoint 10 falls between 1 and 2, since '1' comes before '2' at
		// the first digit.
		Assert.Equal(new[] { "Waypoint 1", "Waypoint 10", "Waypoint 2" }, Object.FindObjectOfType<PatrolZone>().waypoints.Select(w => w.name));
	}

	[Fact]
	public void TheScriptsSceneSetsTheFrameRateShowsTheConsoleRemovesTheEndedSoundAndKeepsItsObject()
	{
		Load("Scripts Test");
		// The sound object is still there at 1.9 s and gone by 2.1 s, so its removal falls between
		// those two times.
		EngineHost.Run(1.9f);
		Assert.NotNull(GameObject.Find("SFX Placeholder"));
		EngineHost.Run(0.2f);

		Assert.Null(GameObject.Find("SFX Placeholder"));
		Assert.Equal(60, Application.targetFrameRate);
		Assert.True(DebugConsole.isVisible);
		// The object named Kept must outlive the change to the Main Menu scene.
		Load("Main Menu");
		Assert.NotNull(GameObject.Find("Kept"));
	}

	[Fact]
	public void EachSongSegmentStartsAfterTwiceTheBeatsOfThoseBefore()
	{
		InteractiveSong song = ScriptableObject.CreateInstance<InteractiveSong>();
		foreach (int beats in new[] { 32, 16, 8 })
			song.segments.Add(new InteractiveSong.Segment { beatLength = beats });
		song.Init();

		// Each start is twice the beats before it: 0, then 2 × 32 = 64, then 2 × (32 + 16) = 96.
		Assert.Equal(new[] { 0, 64, 96 }, song.segments.Select(s => s.startBeat));
	}

	// Eight frames of 3/32 s are six steps of 1/8 s: the timer keeps what a frame overshoots.
	[Fact]
	public void TheLoadersBufferIconTurnsOneStepEachTimeStep()
	{
		Load("Loader");
		for (int i = 0; i < 8; i++)
			EngineHost.Step(3f / 32f);

		// Six steps of 45° leave z at 90°, written as 360 minus 270, and compared to three decimal
		// places.
		Assert.Equal(360f - 6 * 45f, GameObject.Find("BufferIcon").transform.eulerAngles.z, 3);
	}

	[Fact]
	public void TheHeroGlowsOnItsAnimateFlagAndWearsTheSpeedTrailWhileItsPowerUpLasts()
	{
		PlayerPrefs.SetInt("GodMode", 1);
		Load("Game 02");
		EngineHost.Run(6.5f);
		Hero hero = GameManager.player;
		GameObject trail = hero.heroEffects.speedTrailEffect;
		Assert.False(trail.activeSelf);
		hero.animate = true;
		EngineHost.Step();
		Assert.Equal(100, hero.GetComponent<GlowWithParticles>().particles.particleCount);

		// Loops over an array copy of the alive enemies, so the loop walks a fixed list while each
		// enemy is damaged.
		foreach (EnemyBase enemy in WaveManager.Instance.GetAliveEnemies().ToArray())
			enemy.ApplyDamage(1000);
		EngineHost.Run(2.5f);
		PowerUp powerUp = Object.FindObjectOfType<PowerUp>();
		hero.transform.position = powerUp.transform.position;
		EngineHost.Step();
		Assert.True(trail.activeSelf);

		// Waits 1.2 s past the power-up's duration; by then the trail must be off yet still
		// parented to the hero.
		EngineHost.Run(powerUp.duration + 1.2f);
		Assert.False(trail.activeSelf);
		Assert.Equal(hero.transform, trail.transform.parent);
	}
}
