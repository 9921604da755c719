// Example host: the prefabs of the levels as the editor holds them: the hero, the health bar,
// weapons and their bullets, enemies, pickups, power-ups, the HUD's points label and wave toggles.
// Missing art and sound are blank placeholders: clips named as the code plays them.
using System;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Each builder makes a new GameObject on every call and returns it. Pooled ones carry a
/// PoolManaged that names their pool and instance count. Nested prefabs (bullets, explosions,
/// skulls, held weapons) are built again each time their owner is built, so nothing here is shared
/// between two calls.
/// </summary>
public static class Prefabs {
	/// <summary>
	/// Character gives these movement clips to every character, the hero and enemies alike, before
	/// the clips of the character's own kind.
	/// </summary>
	static readonly string[] paces = { "PistolIdle", "PistolWalk", "PistolRun", "RifleIdle", "RifleWalk", "RifleRun" };
	/// <summary>
	/// Only the hero gets these: the hit reaction and the Dying variants.
	/// </summary>
	static readonly string[] heroClips = { "PistolHitReaction", "Dying", "Dying01", "Dying02", "Dying03", "Dying04", "Dying05" };
	/// <summary>
	/// Only enemies get these strafing clips.
	/// </summary>
	static readonly string[] enemyClips = { "PistolStrafeLeft", "PistolStrafeRight", "RifleStrafeLeft", "RifleStrafeRight" };
	/// <summary>
	/// RegisterSounds registers each of these under its exact name. The sfx argument of Weapon
	/// ("SFX_Pistol", "SFX_Rifle", "SFX_Grenade") must match one of them.
	/// </summary>
	static readonly string[] sounds = { "SFX_RDMRS_Switching weapons V1", "SFX_RDMRS_Reloading V1", "Punch_Boxing_BodyHit01",
		"SFX_RDMRS_Player dying V2", "SFX_RDMRS_Picking up Points V2", "SFX_RDMRS_Picking up Something V2",
		"SFX_RDMRS_Grenade Exploding V3", "SFX_RDMRS_Player Win V7", "SFX_RDMRS_Player Win V5", "SFX_Pistol", "SFX_Rifle", "SFX_Grenade" };

	// The sounds the code plays by name through AudioManager (Resources), and the hero's grunts.
	public static void RegisterSounds() {
		foreach (string s in sounds)
			EngineHost.RegisterAsset(s, new AudioClip(s, 0.5f));
		// The "0" is part of the prefix, so i from 1 to 9 gives "Male_LS_K_Grunt01" to
		// "Male_LS_K_Grunt09". Raising the bound to 10 would give "Male_LS_K_Grunt010", not
		// "Grunt10".
		for (int i = 1; i <= 9; i++)
			EngineHost.RegisterAsset("Male_LS_K_Grunt0" + i, new AudioClip("Male_LS_K_Grunt0" + i, 0.5f));
	}

	public static GameObject Hero() {
		// Character reads a CharacterBase back from the components it added. Hero must therefore
		// be among the types passed here, and GetComponent<Hero> below finds it only after this
		// call.
		GameObject go = Character("Hero", heroClips, typeof(Hero), typeof(HeroCollisionHandler), typeof(ComboMultiplier), typeof(GlowWithParticles), typeof(HeroEffects));
		go.tag = "Player";
		Hero hero = go.GetComponent<Hero>();
		// This is the hero's starting pistol: 17-round magazine, infinite bullets, fire rate 4,
		// range 12, damage 10. It is built with its own bullet prefab.
		hero.defaultWeapon = Weapon("Glock18", "WEAPONS_GLOCK_18", EWeaponType.Pistol, 17, 0, true, 4f, 12f, 10, "SFX_Pistol");
		hero.baseSpeed = 6f;
		// An empty child that only supplies a transform for the hero's sphere field.
		hero.sphere = Make("Sphere", go).transform;
		go.GetComponent<HeroEffects>().speedTrailEffect = Make("SpeedTrail", go, typeof(TrailRenderer), typeof(TrailRendererController));
		hero.heroEffects = Fill(go.GetComponent<HeroEffects>());
		// The glow only bursts when emitted.
		go.GetComponent<GlowWithParticles>().particles = Add<ParticleSystem>("Glow", go);
		go.GetComponent<GlowWithParticles>().particles.enableEmission = false;
		ComboMultiplier combo = go.GetComponent<ComboMultiplier>();
		// The chain assignment sets both minMultiplier and multiplierIncrease to 1. The multiplier
		// fields then span 1 to 5, and the duration fields 4 s down to 2 s in steps of 0.5.
		combo.minMultiplier = combo.multiplierIncrease = 1f;
		combo.maxMultiplier = 5f;
		combo.maxDuration = 4f;
		combo.durationDecrease = 0.5f;
		combo.minDuration = 2f;
		// The magnet's trigger sphere has radius 3, six times the 0.5 trigger every pickup gets
		// from Pickup.
		Trigger(Make("Magnet", go, typeof(ScorePickupMagnet)), 3f);
		return go;
	}

	public static GameObject HealthBar() {
		// PoolManaged is added bare here, so poolName and instanceCount keep their defaults,
		// unlike prefabs made through Pool.
		GameObject go = Make("HealthBar", null, typeof(PoolManaged), typeof(UIProgressBar), typeof(HealthBar));
		Bar(go.GetComponent<UIProgressBar>());
		return go;
	}

	/// <summary>
	/// Gives a progress bar its background and foreground sprites as children and returns the same
	/// bar, so the calls can nest. Level uses it for the HUD's life, substance and combo bars.
	/// </summary>
	public static UIProgressBar Bar(UIProgressBar bar) {
		bar.backgroundWidget = Add<UISprite>("Background", bar.gameObject);
		bar.foregroundWidget = Add<UISprite>("Foreground", bar.gameObject);
		return bar;
	}

	public static GameObject PointsLabel() {
		// Points labels are pooled in "Labels", five instances.
		return Pooled("PointsLabel", "Labels", 5, typeof(UILabel), typeof(PointsLabel));
	}

	public static GameObject WaveToggle() {
		// The two toggle builders differ only in component type. Neither is pooled.
		WaveCounterToggle t = Add<WaveCounterToggle>("WaveCounterToggle", null);
		t.background = Add<UISprite>("Background", t.gameObject);
		t.waveProgressColor = Color.red;
		return t.gameObject;
	}

	public static GameObject IntroWaveToggle() {
		LevelIntroWaveCounterToggle t = Add<LevelIntroWaveCounterToggle>("LevelIntroWaveCounterToggle", null);
		t.background = Add<UISprite>("Background", t.gameObject);
		t.waveProgressColor = Color.red;
		return t.gameObject;
	}

	// Enemies: a pistol grunt and a rifleman, each dropping a skull when ScorePickupManager says so.
	public static GameObject Grunt() {
		// Grunt: a 6-round infinite pistol with range 9 and damage 3; energy 20; score 10.
		return Enemy("Grunt", Weapon("EnemyPistol", "WEAPONS_GLOCK_18", EWeaponType.Pistol, 6, 0, true, 2f, 9f, 3, "SFX_Pistol"), 20, 10);
	}

	public static GameObject Rifleman() {
		// Rifleman: a 10-round infinite rifle with range 11 and damage 3; energy 40; score 25.
		// That is twice the grunt's energy and 2.5 times its score.
		return Enemy("Rifleman", Weapon("EnemyRifle", "WEAPONS_M14", EWeaponType.Rifle, 10, 0, true, 3f, 11f, 3, "SFX_Rifle"), 40, 25);
	}

	static GameObject Enemy(string name, GameObject weapon, int energy, int score) {
		// Pool runs after Character, so each enemy kind is pooled in "Enemies" with four
		// instances.
		GameObject go = Pool(Character(name, enemyClips, typeof(EnemyBase), typeof(CollisionHandlerBase)), "Enemies", 4);
		go.tag = "Enemy";
		EnemyBase enemy = go.GetComponent<EnemyBase>();
		enemy.defaultWeapon = weapon;
		// Energy starts equal to its maximum, so an enemy spawns at full health.
		enemy.energy = enemy.maxEnergy = energy;
		enemy.scoreValue = score;
		enemy.baseSpeed = 3f;
		// Each enemy build makes its own Skull prefab. It is tagged "ScorePickup", pooled in
		// "Pickups" and given a Rigidbody as well as the 0.5 trigger.
		enemy.scorePickupPrefab = Pickup("Skull", "ScorePickup", typeof(Rigidbody), typeof(ScorePickup)).GetComponent<PoolManaged>();
		return go;
	}

	// A character: capsule on the ground, clips, states, a model that turns and a head top.
	static GameObject Character(string name, string[] clips, params Type[] components) {
		GameObject go = Make(name, null, typeof(CharacterController), typeof(Animation), typeof(FiniteStateMachine));
		foreach (Type t in components)
			go.AddComponent(t);
		// Moves the controller's capsule centre one unit up from the object's origin.
		go.GetComponent<CharacterController>().center = Vector3.up;
		Animation animation = go.GetComponent<Animation>();
		foreach (string clip in paces)
			animation.AddClip(new AnimationClip(clip, 1f), clip);
		foreach (string clip in clips)
			animation.AddClip(new AnimationClip(clip, 1.5f), clip);
		CharacterBase character = go.GetComponent<CharacterBase>();
		// Model is a child of the character. HeadTopEnd is a child of Model, so it follows the
		// model when the model turns.
		character.modelTransform = Make("Model", go).transform;
		character.headTopEnd = Make("HeadTopEnd", character.modelTransform.gameObject).transform;
		// The head top sits 2 units above the model's origin.
		character.headTopEnd.localPosition = new Vector3(0f, 2f, 0f);
		character.characterController = go.GetComponent<CharacterController>();
		return go;
	}

	// A weapon held at chest height, with its pooled bullet; end spawns at the bullet's end (a grenade's explosion).
	public static GameObject Weapon(string name, string alias, EWeaponType type, int magazine, int total, bool infinite,
			float fireRate, float range, int damage, string sfx, GameObject end = null) {
		// Every weapon is pooled in "Weapons" with one instance.
		GameObject go = Pooled(name, "Weapons", 1, typeof(AudioSource), typeof(Weapon));
		Weapon w = go.GetComponent<Weapon>();
		w.aliasKey = alias;
		w.handlingType = type;
		// The offset is 0.2 right, 1.2 up and 0.3 forward. The 1.2 puts it near the chest height
		// of a character whose capsule centre is 1 up.
		w.handlingPositionOffset = new Vector3(0.2f, 1.2f, 0.3f);
		w.magazineSize = magazine;
		w.totalBullets = total;
		w.infiniteBullets = infinite;
		w.fireRate = fireRate;
		w.range = range;
		w.reloadTime = 1.5f;
		w.projectileSpeed = 25f;
		w.SFXName = sfx;
		w.SFXForSingleBullets = true;
		w.shootingPivot = Make("ShootingPivot", go).transform;
		// Shots leave 0.6 units in front of the weapon's origin.
		w.shootingPivot.localPosition = new Vector3(0f, 0f, 0.6f);
		// The bullet prefab is named after the weapon, e.g. "Glock18Bullet", and pooled in
		// "Bullets" with ten instances. Calling Weapon twice with one name builds two such
		// prefabs.
		w.bulletPrefab = Pooled(name + "Bullet", "Bullets", 10, typeof(Bullet));
		Bullet bullet = w.bulletPrefab.GetComponent<Bullet>();
		bullet.damage = damage;
		bullet.impactKnockback = 5f;
		if (end != null)
			bullet.prefabToSpawnAtEnd = end.GetComponent<PoolManaged>();
		return go;
	}

	public static GameObject Rifle() {
		// Rifle: 20-round magazine and 60 bullets in total, not infinite. Fire rate 6, range 14,
		// damage 15.
		return Weapon("M14", "WEAPONS_M14", EWeaponType.Rifle, 20, 60, false, 6f, 14f, 15, "SFX_Rifle");
	}

	public static GameObject GrenadeLauncher() {
		// The explosion is pooled in "Explosions" with two instances. The grenade's bullet is
		// given 0 damage, while the explosion it spawns at its end has damage 40, radius 3 and
		// knockback 20.
		GameObject explosion = Pooled("Explosion", "Explosions", 2, typeof(Explosion));
		Explosion e = explosion.GetComponent<Explosion>();
		e.radius = 3f;
		e.damage = 40;
		e.impactKnockback = 20;
		return Weapon("GrenadeLauncher", "WEAPONS_GRENADE_LAUNCHER", EWeaponType.Rifle, 4, 8, false, 1f, 10f, 0, "SFX_Grenade", explosion);
	}

	// Pickups lying in the level: the hero takes each through the "<Tag>Trigger" of its collision handler.
	public static GameObject HealthPack() {
		return Pickup("HealthPack", "HealthPack", typeof(HealthPack));
	}

	public static GameObject SubstancePack() {
		// The substance pack has no component of its own, only its tag and trigger.
		return Pickup("SubstancePack", "SubstancePack");
	}

	public static GameObject WeaponPickup(Func<GameObject> weapon) {
		GameObject go = Pickup("WeaponPickup", "WeaponPickup", typeof(WeaponPickup));
		// The factory runs once per pickup built, so each pickup holds a weapon prefab of its own.
		go.GetComponent<WeaponPickup>().weaponPrefab = weapon();
		return go;
	}

	// A power-up buffing one stat by value: "MovementSpeed" and "WeaponDamage" have their effects on the hero.
	public static GameObject PowerUp(string name, CharacterBase.BuffableStats stat, float value) {
		// All power-ups share the tag "PowerUp". They differ by object name (e.g.
		// "MovementSpeedPowerUp") and by nameStr.
		PowerUp p = Pickup(name + "PowerUp", "PowerUp", typeof(PowerUp)).GetComponent<PowerUp>();
		p.nameStr = name;
		// These are one-element arrays. The stat and its value are paired by index, so the two
		// arrays must stay the same length.
		p.buffedStats = new[] { stat };
		p.buffValues = new[] { value };
		return p.gameObject;
	}

	static GameObject Pickup(string name, string tag, params Type[] components) {
		// Pickups are pooled in "Pickups" with two instances. Each gets its tag and a 0.5-radius
		// trigger.
		GameObject go = Pooled(name, "Pickups", 2, components);
		go.tag = tag;
		Trigger(go, 0.5f);
		return go;
	}

	static GameObject Pooled(string name, string pool, int count, params Type[] components) {
		return Pool(Make(name, null, components), pool, count);
	}

	static GameObject Pool(GameObject go, string pool, int count) {
		// Weapon, Enemy, Level and the HUD read prefabs back through GetComponent<PoolManaged>, so
		// every prefab used there must pass through here.
		PoolManaged p = go.AddComponent<PoolManaged>();
		p.poolName = pool;
		p.instanceCount = count;
		return go;
	}

	static void Trigger(GameObject go, float radius) {
		// A trigger sphere reports overlaps but does not block movement.
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.isTrigger = true;
		c.radius = radius;
	}
}
