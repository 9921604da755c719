/*
 * Loads a scene with the GodMode preference set and checks the game overlay as play goes on: the
 * combo number and its timer bar, the score count-up, the life bar, the colours and fading of
 * enemy health bars, and the off-screen arrows. Start loads the scene, runs it past its intro and
 * returns the live enemies. Each test then damages, steps or runs the engine and reads the overlay
 * through the Overlay property.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HudTests : TestKit
{
	/// <summary>
	/// 6.5 s covers the level intro, so Start hands back a level that has already begun.
	/// </summary>
	const float IntroSeconds = 6.5f;

	static GameOverlayPanel Overlay
	{
		get { return GameManager.HUDManager.overlayPanel; }
	}

	static List<EnemyBase> Start(string scene)
	{
		// The key is set before the load; the score test deletes it again before the hero takes
		// damage.
		PlayerPrefs.SetInt("GodMode", 1);
		EngineHost.LoadScene(scene);
		EngineHost.Run(IntroSeconds);
		return WaveManager.Instance.GetAliveEnemies();
	}

	[Fact]
	public void EachKillRaisesTheComboWhichPulsesAndFallsBackStepByStep()
	{
		List<EnemyBase> enemies = Start("Game 12");
		enemies[0].ApplyDamage(1000);
		Assert.Equal("x2", Overlay.comboNumber.text);
		// The kill pulses the number to 1.8 scale at once, before any step runs.
		Assert.Equal(1.8f, Overlay.comboNumber.transform.localScale.x);
		EngineHost.Step();

		enemies[0].ApplyDamage(1000);
		EngineHost.Run(1f);
		Assert.Equal("x3", Overlay.comboNumber.text);
		// x3 lasts 3.5 s, so after 1 s the bar holds 2.5 / 3.5 ≈ 0.71 and the pulse has eased back
		// to 1, checked to one decimal.
		Assert.Equal(1f, Overlay.comboNumber.transform.localScale.x, 1);
		Assert.Equal(2.5f / 3.5f, Overlay.comboProgress.value, 1);

		// At 3.6 s, past x3's 3.5 s, the combo falls one step to x2; x2's 4 s then bring it down
		// to x1.
		EngineHost.Run(2.6f);
		Assert.Equal("x2", Overlay.comboNumber.text);
		EngineHost.Run(4f);
		Assert.Equal("x1", Overlay.comboNumber.text);
	}

	// The hero's combo: durations 4, 3.5, 3, 2.5 and 2 s, the least; each step past it is owed back
	// by the next expiry before the duration grows again. At the top a kill only refills the time.
	[Fact]
	public void TheComboShortensToItsLeastAndPaysBackTheOverflowOnTheWayDown()
	{
		Start("Game 03");
		ComboMultiplier combo = GameManager.player.GetComponent<ComboMultiplier>();
		combo.maxMultiplier = 8f;
		for (int i = 0; i < 8; i++)
			combo.LevelUp();
		Assert.Equal("x8", Overlay.comboNumber.text);

		// The expiries fall at 2, 4, 6, 8.5, 11.5, 15 and 19 s: x8, x7 and x6 last 2 s each, then
		// x5 lasts 2.5, x4 3, x3 3.5 and x2 4. Each check lands 0.1 s before or after one of them.
		float[] at = { 1.9f, 2.1f, 4.1f, 6.1f, 8.4f, 8.6f, 11.6f, 15.1f, 19.1f };
		string[] shown = { "x8", "x7", "x6", "x5", "x5", "x4", "x3", "x2", "x1" };
		float time = 0f;
		for (int i = 0; i < at.Length; i++) {
			EngineHost.Run(at[i] - time);
			time = at[i];
			Assert.Equal(shown[i], Overlay.comboNumber.text);
		}
	}

	[Fact]
	public void TheHudCountsTheScoreUpAndShowsTheLifeAndTheHurtEnemysFadingBar()
	{
		List<EnemyBase> enemies = Start("Game 03");
		GameManager.player.CollectScore(1000);
		EngineHost.Step();
		// The label counts up: 50 after one step, and the full 1000 within 3 s.
		Assert.Equal("50", Overlay.scoreLabel.text);
		EngineHost.Run(3f);
		Assert.Equal("1000", Overlay.scoreLabel.text);

		PlayerPrefs.DeleteKey("GodMode");
		GameManager.player.ApplyDamage(30);
		Assert.Equal(0.7f, Overlay.lifeProgressBar.value);

		enemies[0].ApplyDamage(5);
		EngineHost.Step();
		HealthBar bar = Object.FindObjectOfType<HealthBar>();
		UIProgressBar progress = bar.GetComponent<UIProgressBar>();
		// The bar's foreground fades from full alpha to half in 0.5 s.
		Assert.Equal(1f, progress.foregroundWidget.alpha, 1);
		EngineHost.Run(0.5f);
		Assert.Equal(0.5f, progress.foregroundWidget.alpha, 1);
	}

	[Theory]
	[InlineData(5, 0.75f, 0f, 1f, 0f)]
	[InlineData(12, 0.4f, 1f, 0.9215686f, 0.0156863f)]
	[InlineData(16, 0.2f, 1f, 0f, 0f)]
	public void AHealthBarIsGreenThenYellowBelowHalfThenRedBelowAQuarter(int damage, float value, float r, float g, float b)
	{
		Start("Game 03")[0].ApplyDamage(damage);
		UIProgressBar bar = Object.FindObjectOfType<HealthBar>().GetComponent<UIProgressBar>();

		Assert.Equal(value, bar.value, 3);
		// Color.ToString rounds each channel to three decimals, so comparing the strings keeps
		// float noise out of the match.
		Assert.Equal(new Color(r, g, b).ToString(), bar.foregroundWidget.color.ToString());
	}

	[Fact]
	public void ArrowsPointAtTheNearestOffScreenEnemiesRedNearYellowFar()
	{
		List<EnemyBase> enemies = Start("Game 12");
		// All four enemies stand straight behind the camera. Only the nearest three, at 25, 47.5
		// and 60, get arrows, in that order; the one at 90 gets none.
		Vector3 back = new Vector3(-1f, 0f, -1f).normalized;
		float[] distances = { 60f, 25f, 90f, 47.5f };
		for (int i = 0; i < 4; i++)
			enemies[i].transform.position = back * distances[i];
		EngineHost.Step();

		// Green fits (distance − 25) / 45: 0 at 25, 0.5 at 47.5 and 35/45 at 60.
		float[] greens = { 0f, 0.5f, 35f / 45f };
		for (int i = 0; i < 3; i++) {
			UISprite arrow = GameObject.Find("OffScreenIndicator" + (i + 1)).GetComponent<UISprite>();
			Assert.Equal(greens[i], arrow.color.g, 2);
			Assert.Equal(0.5f, arrow.alpha);
			// Down the screen, whether in front of the camera or behind it.
			Assert.Equal(0f, arrow.transform.localPosition.x, 1);
			Assert.Equal(270f, arrow.transform.eulerAngles.z, 1);
		}

		// ToArray copies the list, so the loop does not walk a list that deaths may change.
		foreach (EnemyBase enemy in enemies.ToArray())
			enemy.ApplyDamage(1000);
		EngineHost.Step();
		// With no enemy left, the first arrow hides.
		Assert.Equal(0f, GameObject.Find("OffScreenIndicator1").GetComponent<UISprite>().alpha);
	}
}
