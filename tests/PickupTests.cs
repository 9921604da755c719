/*
 * Puts the hero onto pickups and power-ups and checks what each grants. That covers substance and
 * its bar, skulls and score, health, weapons, achievements, buffs with their HUD icons and
 * particles, and the substance supercharge with its easing of time and multipliers. Start loads a
 * scene, runs past the intro and calls the game service's Login. Lying finds spawned pickups, and
 * WalkOnto reaches them. Tests advance the engine by fixed seconds, so each check depends on the
 * durations traced beside it.
 */
using UnityEngine;
using Xunit;

public class PickupTests : TestKit
{
	const float IntroSeconds = 6.5f;

	static Hero Hero
	{
		get { return GameManager.player; }
	}

	static UIProgressBar SubstanceBar
	{
		get { return GameManager.HUDManager.overlayPanel.substanceProgressBar; }
	}

	void Start(string scene)
	{
		Load(scene);
		EngineHost.Run(IntroSeconds);
		GooglePlayService.Instance.Login();
	}

	// The hero steps off whatever it stands on, then onto the object, as a walk would.
	static void WalkOnto(GameObject target)
	{
		Hero.transform.position = new Vector3(0f, 0f, 30f);
		EngineHost.Step();
		Hero.transform.position = target.transform.position;
		EngineHost.Step();
	}

	static GameObject Lying(string name)
	{
		// Unity names spawned copies with a (Clone) suffix; Find returns null once the copy is
		// inactive or destroyed.
		return GameObject.Find(name + "(Clone)");
	}

	// Every kill drops a skull here; the skull pulled in and taken comes back from the pool at rest.
	[Fact]
	public void TheHeroTakesEachPickupByWalkingOntoIt()
	{
		Start("Game 03");
		ScorePickupManager.Instance.GenerateDropChanceList(3, 1f);
		WalkOnto(Lying("SubstancePack"));
		Assert.Equal(1, Hero.substancePacksCollected);
		// One pack out of ten fills the bar to 0.1.
		Assert.Equal(0.1f, SubstanceBar.value, 3);
		Assert.Null(Lying("SubstancePack"));

		WaveManager.Instance.GetAliveEnemies()[0].ApplyDamage(1000);
		EngineHost.Step();
		GameObject skull = Lying("Skull");
		// From two units away, the skull is drawn in and taken within a second.
		Hero.transform.position = skull.transform.position + new Vector3(2f, 0f, 0f);
		EngineHost.Run(1f);
		Assert.False(skull.activeSelf);
		Assert.Equal(20, Hero.score);
		Assert.Equal("10", Lying("PointsLabel").GetComponent<UILabel>().text);
		Assert.Equal(1f, ScorePickupManager.Instance.GetPercentageCollected());

		EngineHost.Run(2f);
		GameObject pack = Lying("HealthPack");
		WalkOnto(pack);
		// At full energy the health pack stays on the ground.
		Assert.True(pack.activeSelf);
		Hero.ApplyDamage(50);
		WalkOnto(pack);
		// 50 damage followed by the pack's heal leaves 75 energy.
		Assert.Equal(75, Hero.energy);
		Assert.False(pack.activeSelf);
		Assert.True(WaveManager.Instance.healthPackUsed);

		WalkOnto(Lying("WeaponPickup"));
		Assert.Equal("WEAPONS_M14", Hero.currentWeapon.aliasKey);
		// By now the achievement keys hold 1.
		Assert.Equal(1, PlayerPrefs.GetInt("COLLECT_100_SUBSTANCE"));
		Assert.Equal(1, PlayerPrefs.GetInt("COLLECT_500_SKULLS"));

		Hero.transform.position = new Vector3(0f, 0f, 30f);
		WaveManager.Instance.GetAliveEnemies()[0].ApplyDamage(1000);
		EngineHost.Step();
		// The next kill's skull is the same object, taken back from the pool. With the hero 30
		// units away, it stays where it spawned.
		Assert.Same(skull, Lying("Skull"));
		Vector3 spawned = skull.transform.position;
		EngineHost.Run(1f);
		Assert.Equal(spawned.x, skull.transform.position.x, 2);
	}

	[Fact]
	public void TheTenthSubstancePackGivesAContinueAndStartsTheSupercharge()
	{
		PlayerPrefs.SetInt("ExtraSubstance", 9);
		Start("Game 03");
		// ExtraSubstance 9 starts the bar at 0.9. The tenth pack resets the count, gives a
		// continue and starts the supercharge.
		Assert.Equal(0.9f, SubstanceBar.value, 3);
		Assert.False(GameManager.Instance.substanceSupercharge);

		WalkOnto(Lying("SubstancePack"));

		Assert.Equal(0, Hero.substancePacksCollected);
		Assert.Equal(1, Hero.continues);
		Assert.True(GameManager.Instance.substanceSupercharge);
		Assert.Equal(Color.yellow, SubstanceBar.foregroundWidget.color);
	}

	[Fact]
	public void APowerUpBuffsItsStatWithItsIconAndEffectsForItsDuration()
	{
		Start("Game 03");
		WaveManager.Instance.GetAliveEnemies()[0].ApplyDamage(1000);
		EngineHost.Run(2.5f);
		WalkOnto(Lying("WeaponDamagePowerUp"));
		GameObject icon = GameObject.Find("DoubleDamagePowerup");

		Assert.Equal(2f, Hero.weaponDamageMultiplier);
		Assert.Equal("Grid", icon.transform.parent.name);
		Assert.True(Hero.heroEffects.doubleDamageParticleSystem.enableEmission);
		Assert.Equal(1, PlayerPrefs.GetInt("USE_40_POWERUPS"));
		EngineHost.Run(5f);
		// Half the fill after 5 s means the boost lasts 10 s; at 10.1 s it is gone.
		Assert.Equal(0.5f, icon.GetComponent<PowerUpHUD>().foreground.fillAmount, 1);

		EngineHost.Run(5.1f);
		Assert.Equal(1f, Hero.weaponDamageMultiplier);
		Assert.False(icon.activeSelf);
		Assert.False(Hero.heroEffects.doubleDamageParticleSystem.enableEmission);
	}

	static Buff SpeedBuff()
	{
		// A ScriptableObject must come from CreateInstance. Its name matches the
		// MovementSpeedPowerup icon, and Initialize gives it 10 s.
		Buff buff = ScriptableObject.CreateInstance<Buff>();
		buff.nameStr = "MovementSpeed";
		buff.statsToBuffDict[CharacterBase.BuffableStats.MOVEMENT_SPEED] = 1.5f;
		buff.Initialize(10f);
		return buff;
	}

	[Fact]
	public void ASecondPowerUpOfTheSameNameRestartsItsTimeInsteadOfStacking()
	{
		Start("Game 04");
		Hero.ApplyBuff(SpeedBuff());
		Hero.heroEffects.ActivateSpeedPowerupEffects();
		EngineHost.Run(6f);
		// The second buff, 6 s in, restarts the 10 s instead of stacking: the multiplier stays
		// 1.5, not 2.25, and the buff ends between 9.8 and 10.1 s after it was applied.
		Hero.ApplyBuff(SpeedBuff());
		PowerUpHUD icon = GameObject.Find("MovementSpeedPowerup").GetComponent<PowerUpHUD>();

		Assert.Equal(1.5f, Hero.movementSpeedMultiplier);
		EngineHost.Run(9.8f);
		Assert.Equal(1.5f, Hero.movementSpeedMultiplier);
		Assert.True(icon.gameObject.activeSelf);

		EngineHost.Run(0.3f);
		Assert.Equal(1f, Hero.movementSpeedMultiplier);
		Assert.False(icon.gameObject.activeSelf);
		Assert.False(Hero.heroEffects.speedPowerupParticles.enableEmission);
	}

	// Time slows to half and the hero's multipliers rise to 2 over three seconds; the yellow bar empties
	// over thirty real seconds; then all goes back to 1 over three more. A power-up taken late in it
	// ends after it without leaving its multiplier under 1.
	[Fact]
	public void TheSuperchargeEasesTimeAndMultipliersOverThreeSecondsEachWayAndEmptiesItsYellowBar()
	{
		PlayerPrefs.SetInt("GodMode", 1);
		Start("Game 03");
		// Ten substance at once starts the supercharge.
		Hero.CollectSubstance(10);
		Assert.Equal(Color.yellow, SubstanceBar.foregroundWidget.color);
		EngineHost.Run(1.5f);
		// 1.5 s in is halfway through the 3 s ease.
		Assert.InRange(Time.timeScale, 0.55f, 0.95f);
		Assert.InRange(Hero.weaponDamageMultiplier, 1.1f, 1.9f);

		EngineHost.Run(1.6f);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(2f, Hero.movementSpeedMultiplier);
		Assert.Equal(2f, Hero.rateOfFireMultiplier);

		EngineHost.Run(11.9f);
		// After 15 s the bar has spent half of its 30 s.
		Assert.Equal(0.5f, SubstanceBar.value, 1);
		// A 10 s speed buff taken at 15 s runs past the supercharge's end at 30 s.
		Hero.ApplyBuff(SpeedBuff());
		EngineHost.Run(15.1f);

		Assert.Contains("Substance Supercharge deactivated", Log);
		Assert.Equal(Color.white, SubstanceBar.foregroundWidget.color);
		Assert.False(GameManager.Instance.substanceSupercharge);

		// The ease back takes 3 s, and the buff later ends with its multiplier at 1.
		EngineHost.Run(3f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, Hero.bulletSpeedMultiplier);
		EngineHost.Run(5f);
		Assert.Equal(1f, Hero.movementSpeedMultiplier);
	}
}
