/*
 * Runs combat scenarios through the engine stub. Start loads a level, runs its 6.5 s intro and
 * sets the hero field. Each test then moves the level's first enemy, adds walls or hazards, feeds
 * held keys, touches or control calls, advances simulated time and checks the hero, enemies,
 * weapons and HUD. Enemy, Pick and every assertion read hero, so Start has to come first. GodMode
 * is set in PlayerPrefs before Start, so it is already in place when the level loads. Touch
 * advances one frame per call, so consecutive touches land in separate frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CombatTests : TestKit
{
	/// <summary>
	/// Set by Start from GameManager.player; null until Start has run.
	/// </summary>
	Hero hero;

	// Loads the level and plays its intro: the hero stands at the origin, the camera looks along yaw 45
	// (up the screen), the first wave has just come.
	void Start(string scene)
	{
		Load(scene);
		EngineHost.Run(6.5f);
		hero = GameManager.player;
	}

	// The level's first enemy put at a yaw and distance from the hero, in a state (null: standing still).
	EnemyBase Enemy(float yaw, float distance, string state = null)
	{
		// Always the first alive enemy, so repeated calls move the same one; this fails when no
		// enemy is alive.
		EnemyBase enemy = WaveManager.Instance.GetAliveEnemies()[0];
		// Yaw 0 points along +z. For yaw 45 and distance 8, Euler(0, 45, 0) * forward is (0.707,
		// 0, 0.707), so the enemy lands at the hero's position plus (5.66, 0, 5.66).
		enemy.cachedTransform.position = hero.cachedTransform.position + Quaternion.Euler(0f, yaw, 0f) * Vector3.forward * distance;
		enemy.cachedFSM.SetState(state, false);
		return enemy;
	}

	static void Wall(Vector3 position)
	{
		// A Wall-tagged sphere of radius 1.5 whose centre is lifted one unit. A ground-level path
		// crosses it where it passes within about 1.1 of the given point: at the point itself the
		// centre is 1 away, which is under the radius.
		GameObject wall = new GameObject("Wall");
		wall.tag = "Wall";
		wall.AddComponent<SphereCollider>().radius = 1.5f;
		wall.transform.position = position + Vector3.up;
	}

	static void Touch(int id, float x, float y, TouchPhase phase)
	{
		EngineHost.Touch(id, x, y, phase);
		EngineHost.Step();
	}

	static string Label(string name)
	{
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// With the camera at yaw 45, W (up the screen) moves the hero along +x and +z, so both
	/// coordinates must grow, and after release it must drift less than 0.1 in a second. The
	/// right-half touch is then pushed 60 units upward and held for 2 s.
	/// </summary>
	[Fact]
	public void KeysMoveTheHeroAndTheRightStickShootsTheEnemyDeadForScore()
	{
		Start("Game 03");
		EnemyBase grunt = WaveManager.Instance.GetAliveEnemies()[0];
		EngineHost.HoldKey(KeyCode.W, 0.3f);
		EngineHost.Run(0.3f);

		Assert.True(hero.cachedTransform.position.x > 0.3f && hero.cachedTransform.position.z > 0.3f);
		Vector3 released = hero.cachedTransform.position;
		EngineHost.Run(1f);
		Assert.True(Vector3.Distance(released, hero.cachedTransform.position) < 0.1f);

		Touch(1, 1000, 200, TouchPhase.Began);
		Touch(1, 1000, 260, TouchPhase.Moved);
		EngineHost.Run(2f);

		Assert.False(grunt.gameObject.activeSelf);
		Assert.True(hero.score >= 10);
	}

	[Fact]
	public void APickedUpWeaponIsSwappedByKeyAndButtonAndDroppedWhenEmpty()
	{
		PlayerPrefs.SetInt("GodMode", 1);
		Start("Game 03");
		WaveManager.Instance.GetAliveEnemies()[0].ApplyDamage(1000);
		EngineHost.Run(2.5f);
		hero.cachedTransform.position = Object.FindObjectOfType<WeaponPickup>().transform.position;
		EngineHost.Step();

		Assert.Equal("WEAPONS_M14", hero.currentWeapon.aliasKey);
		Assert.Equal("WEAPONS_GLOCK_18", hero.secondaryWeapon.aliasKey);
		Assert.Equal("020 60 M14", Label("BulletsLabel") + " " + Label("TotalBulletsLabel") + " " + Label("WeaponName"));

		EngineHost.PressKey(KeyCode.P);
		EngineHost.Step();
		Assert.Equal("WEAPONS_GLOCK_18", hero.currentWeapon.aliasKey);
		GameObject.Find("SwapWeaponButton").SendMessage("OnClick");
		Assert.Equal("WEAPONS_M14", hero.currentWeapon.aliasKey);

		// The M14 is left with no spare rounds and the right stick is pushed 60 units downward.
		// After 4.5 s of firing the M14 is expected gone: the Glock is back in hand, there is no
		// second weapon, the swap button is gone and the total label reads oo.
		hero.currentWeapon.totalBullets = 0;
		Touch(1, 1000, 200, TouchPhase.Began);
		Touch(1, 1000, 140, TouchPhase.Moved);
		EngineHost.Run(4.5f);

		Assert.Equal("WEAPONS_GLOCK_18", hero.currentWeapon.aliasKey);
		Assert.Null(hero.secondaryWeapon);
		Assert.Null(GameObject.Find("SwapWeaponButton"));
		Assert.Equal("oo", Label("TotalBulletsLabel"));
	}

	/// <summary>
	/// Two seconds past the intro are enough for the first enemy to reach Shoot and spend rounds.
	/// The combo score works out as 10 + 10 × 2 = 30.
	/// </summary>
	[Fact]
	public void EnemiesCloseInAndShootShowTheirHealthWhenHitAndScoreWithTheComboWhenKilled()
	{
		Start("Game 04");
		EngineHost.Run(2f);
		List<EnemyBase> enemies = new List<EnemyBase>(WaveManager.Instance.GetAliveEnemies());

		Assert.Equal("Shoot", enemies[0].cachedFSM.currentState.name);
		Assert.True(enemies[0].currentWeapon.GetBullets() < enemies[0].currentWeapon.magazineSize);

		enemies[0].ApplyDamage(5);
		HealthBar bar = Object.FindObjectOfType<HealthBar>();
		Assert.Equal(0.75f, bar.value);

		enemies[0].ApplyDamage(1000);
		enemies[1].ApplyDamage(1000);

		// 10, then 10 at the doubled combo; the level's drop list gives both kills a skull.
		Assert.Equal(30, hero.score);
		Assert.Equal(2, Object.FindObjectsOfType<ScorePickup>().Length);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheShotHeroDiesAndTheLevelIsLostUnlessInGodMode(bool god)
	{
		if (god)
			PlayerPrefs.SetInt("GodMode", 1);
		Start("Game 12");
		EngineHost.Run(25f);

		Assert.Equal(god, !hero.IsDead());
		Assert.Equal(!god, GameObject.Find("MissionFailedGroup") != null);
	}

	/// <summary>
	/// The asserted positions fit local = touch - (640, 360). Touch (1000, 100) gives base (360,
	/// -260), and touch (200, 600) gives (-440, 240), whose y is clamped to 0. Moving touch 1 to
	/// (100, 360) is local (-540, 0), 100 left of its base, cut to 60, so the knob sits at -500.
	/// Left on the screen is yaw 45 - 90 = -45.
	/// </summary>
	[Fact]
	public void EachStickIsPlacedInTheLowerHalfOfItsSideClampedAndFadedOnRelease()
	{
		Start("Game 01");
		Enemy(0f, 20f);
		GameOverlayPanel overlay = GameManager.HUDManager.overlayPanel;
		Touch(1, 200, 600, TouchPhase.Began);
		Touch(2, 1000, 100, TouchPhase.Began);
		Touch(1, 100, 360, TouchPhase.Moved);
		EngineHost.Run(0.5f);

		// Base at the touch but no higher than the middle; the knob 60 units left of it at most.
		Assert.Equal(new Vector3(-440f, 0f, 0f), overlay.leftAnalogStickBase.cachedTransform.localPosition);
		Assert.Equal(new Vector3(-500f, 0f, 0f), overlay.leftAnalogStick.cachedTransform.localPosition);
		Assert.Equal(new Vector3(360f, -260f, 0f), overlay.rightAnalogStickBase.cachedTransform.localPosition);
		Assert.Equal(-45f, hero.directionAngle.targetValue, 3);
		Assert.True(hero.currentWeapon.IsFireEnabled());

		Touch(1, 100, 360, TouchPhase.Ended);
		Touch(2, 1000, 100, TouchPhase.Ended);
		EngineHost.Run(0.5f);

		Assert.True(overlay.leftAnalogStick.alpha <= 0f && overlay.rightAnalogStick.alpha <= 0f);
		Assert.False(hero.currentWeapon.IsFireEnabled());
	}

	/// <summary>
	/// Control 1 is the one the other tests fire with through SetControlEnabled(1, ...). A
	/// right-half press while paused must leave both it and the weapon's fire off.
	/// </summary>
	[Fact]
	public void APressWhilePausedIsDropped()
	{
		Start("Game 01");
		GameObject.Find("PauseButton").SendMessage("OnClick");
		Touch(1, 1000, 100, TouchPhase.Began);

		Assert.False(hero.controllerEnabled[1]);
		Assert.False(hero.currentWeapon.IsFireEnabled());
	}

	// The Glock: 17 rounds, 4 a second (one each 8 frames), none in the first quarter second, 1.5 s to reload.
	[Theory]
	[InlineData(false, 1.5f)]
	[InlineData(true, 0.75f)]
	public void TheWeaponFiresByItsRateAfterItsStartDelayAndReloadsFasterInSupercharge(bool supercharge, float reload)
	{
		PlayerPrefs.SetInt("GodMode", 1);
		Start("Game 01");
		Enemy(0f, 30f);
		GameManager.Instance.substanceSupercharge = supercharge;
		Weapon glock = hero.currentWeapon;
		hero.SetControlEnabled(1, true);
		// 0.2 s is still inside the quarter-second start delay, so all 17 rounds remain. At 1.2 s,
		// shots at 0.25, 0.5, 0.75 and 1.0 have fired, leaving 13.
		EngineHost.Run(0.2f);
		Assert.Equal(17, glock.GetBullets());
		EngineHost.Run(1f);
		Assert.Equal(13, glock.GetBullets());

		while (!glock.IsReloading())
			EngineHost.Step();
		hero.SetControlEnabled(1, false);
		// Once reloading starts, firing is turned off. 0.05 s before the reload time the magazine
		// is still empty, and 0.05 s after it it is full. Supercharge halves the reload from 1.5
		// to 0.75.
		EngineHost.Run(reload - 0.05f);
		Assert.Equal(0, glock.GetBullets());
		EngineHost.Run(0.1f);
		Assert.Equal(17, glock.GetBullets());
	}

	// At ten times the speed a bullet's step crosses the wall and the enemy behind it at once.
	[Theory]
	[InlineData(false, 1f, 10)]
	[InlineData(true, 1f, 20)]
	[InlineData(true, 10f, 20)]
	public void ABulletHitsTheEnemyOnItsPathUnlessAWallStopsIt(bool wall, float bulletSpeed, int energyLeft)
	{
		Start("Game 01");
		EnemyBase enemy = Enemy(45f, 8f);
		if (wall)
			Wall(new Vector3(3f, 0f, 3f));
		hero.bulletSpeedMultiplier = bulletSpeed;
		hero.SetControlDirection(1, 0f, 1f);
		hero.SetControlEnabled(1, true);
		EngineHost.Run(0.7f);

		Assert.Equal(energyLeft, enemy.energy);
	}

	/// <summary>
	/// The starting Glock stays secondary throughout. Each picked weapon becomes current and the
	/// one it replaces is deactivated. After SwitchWeapons puts the Glock in hand, a new rifle
	/// replaces the launcher, not the Glock. Picking the default weapon again changes neither slot.
	/// </summary>
	[Fact]
	public void APickedUpWeaponTakesTheOtherSlotThanTheDefaultWhichIsAlwaysKept()
	{
		Start("Game 01");
		Weapon glock = hero.currentWeapon;
		Weapon rifle = Pick(Prefabs.Rifle());

		Assert.Same(rifle, hero.currentWeapon);
		Assert.Same(glock, hero.secondaryWeapon);

		Weapon launcher = Pick(Prefabs.GrenadeLauncher());
		Assert.Same(launcher, hero.currentWeapon);
		Assert.Same(glock, hero.secondaryWeapon);
		Assert.False(rifle.gameObject.activeSelf);

		hero.SwitchWeapons();
		rifle = Pick(Prefabs.Rifle());
		Assert.Same(rifle, hero.currentWeapon);
		Assert.Same(glock, hero.secondaryWeapon);
		Assert.False(launcher.gameObject.activeSelf);

		Pick(hero.defaultWeapon);
		Assert.Same(rifle, hero.currentWeapon);
		Assert.Same(glock, hero.secondaryWeapon);
	}

	/// <summary>
	/// Hands the weapon straight to SetWeapon, so the hero never has to touch the pickup.
	/// </summary>
	Weapon Pick(GameObject weaponPrefab)
	{
		WeaponPickup pickup = new GameObject("WeaponPickup").AddComponent<WeaponPickup>();
		pickup.weaponPrefab = weaponPrefab;
		Weapon weapon = pickup.GetWeapon();
		hero.SetWeapon(weapon);
		return weapon;
	}

	// Up the screen is yaw 45; the aim snaps to an enemy less than about 18 degrees off it.
	[Theory]
	[InlineData(15f, true)]
	[InlineData(25f, false)]
	public void TheAimSnapsToAnEnemyWithinItsCone(float offset, bool snaps)
	{
		// At 6 units, 15 degrees off the yaw-45 aim is inside the cone: the enemy becomes the
		// target and the facing becomes 60. At 25 degrees off there is no target and the facing
		// stays 45. Angles are compared to 2 decimals.
		Start("Game 01");
		EnemyBase enemy = Enemy(45f + offset, 6f);
		hero.SetControlDirection(1, 0f, 1f);

		Assert.Equal(snaps ? enemy.cachedTransform : null, hero.target);
		Assert.Equal(snaps ? 45f + offset : 45f, hero.facingDirectionAngle.targetValue, 2);
	}

	// Up the screen, behind a wall, out of its pistol's range of 9, or off the screen when the camera looks away.
	[Theory]
	[InlineData(8f, true, 0f)]
	[InlineData(9.5f, false, 0f)]
	[InlineData(8f, false, 30f)]
	public void AShootingEnemyPursuesAgainWhenTheHeroIsHiddenOutOfRangeOrOffScreen(float distance, bool wall, float cameraShift)
	{
		// With the hero at the origin, half the enemy's position is their midpoint, so the wall
		// blocks the line between them. A distance of 9.5 is past the range of 9. A 30-unit camera
		// shift to +x takes an enemy 8 away off the screen. Each case must turn Shoot into Pursue
		// within one frame.
		Start("Game 01");
		EnemyBase enemy = Enemy(45f, distance, "Shoot");
		if (wall)
			Wall(enemy.cachedTransform.position * 0.5f);
		GameManager.gameCamera.cachedTransform.position += Vector3.right * cameraShift;
		EngineHost.Step();

		Assert.Equal("Pursue", enemy.cachedFSM.currentState.name);
	}

	[Fact]
	public void AStrafingEnemySidestepsAtItsDistanceAndShootsAgain()
	{
		Start("Game 01");
		EnemyBase enemy = Enemy(45f, 6f, "Strafe");
		Vector3 start = enemy.cachedTransform.position;
		EngineHost.Run(0.8f);

		Assert.Equal("Shoot", enemy.cachedFSM.currentState.name);
		// Precision 1 compares the two distances rounded to one decimal, so the enemy must stay
		// within about 0.05 of 6 from the hero.
		Assert.Equal(6f, Vector3.Distance(enemy.cachedTransform.position, hero.cachedTransform.position), 1);
		Assert.True(Vector3.Distance(enemy.cachedTransform.position, start) > 0.3f);
	}

	// Contact takes 5, fire 25 and an explosion 40 within its radius, each pushing the hero away from it.
	[Theory]
	[InlineData("Enemy", 0.5f, 95)]
	[InlineData("Fire", 0.5f, 75)]
	[InlineData("Explosion", 2f, 60)]
	[InlineData("Explosion", 4f, 100)]
	public void ContactFireAndExplosionsHurtAndPushTheHero(string source, float distance, int energyLeft)
	{
		// Each source sits at +z at the given distance. For the Enemy case the first enemy is
		// itself the source, at 0.5; otherwise it is moved 20 away. Starting from 100: contact
		// leaves 95, fire leaves 75, an explosion 2 away (inside radius 3) leaves 60, and one 4
		// away does nothing. A push away from a +z source shows as z below -0.2, expected exactly
		// when energy was lost.
		Start("Game 01");
		Enemy(0f, source == "Enemy" ? distance : 20f);
		GameObject thing = new GameObject(source);
		thing.transform.position = Vector3.forward * distance;
		if (source == "Fire") {
			thing.tag = "Fire";
			thing.AddComponent<SphereCollider>().isTrigger = true;
		}
		if (source == "Explosion") {
			thing.AddComponent<PoolManaged>();
			Explosion explosion = thing.AddComponent<Explosion>();
			explosion.radius = 3f;
			explosion.damage = 40;
			explosion.impactKnockback = 20;
			EventManager<Explosion>.Broadcast(GAME_EVENTS.GAMEPLAY_EXPLOSION, explosion);
		}
		EngineHost.Run(0.2f);

		Assert.Equal(energyLeft, hero.energy);
		Assert.Equal(energyLeft < 100, hero.cachedTransform.position.z < -0.2f);
		// A logged error fails the test even when the numbers match.
		Assert.DoesNotContain("Error", Log);
	}
}
