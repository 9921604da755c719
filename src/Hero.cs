/*
 * Drives the player character: each frame it eases its heading, facing angle and speed toward
 * targets set by two controller inputs, moves through the character controller and picks the
 * idle/walk/run animation. Input arrives through SetControlDirection and SetControlEnabled:
 * controller 0 steers and sets speed, and controller 1 aims, with aim snapped toward a nearby
 * target, and toggles firing. The hero holds a current weapon plus an optional secondary one,
 * swapped on the swap event or the P key. Damage, healing, buffs, score and substance pickups
 * update shared fields and broadcast interface events. Start must run SetDefaultWeapon before
 * SetupStates, since SetupStates reads the current weapon's handling type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Hero : CharacterBase
{
	public int maxSubstancePack = 100;
	public float substanceMultiplier = 2f;
	[NonSerialized]
	public bool[] controllerEnabled = new bool[2];
	/// <summary>
	/// Current movement speed, eased toward the target set in SetControlDirection; Update advances
	/// it and uses its value both to move and to scale the animation blend.
	/// </summary>
	private FloatSDInterpolator speed = new FloatSDInterpolator(0.25f);
	public Transform sphere;
	public int substancePacksCollected;
	public int score;
	public int continues;
	public Weapon secondaryWeapon;
	public StateHeroHit stateHeroHit;
	public HeroEffects heroEffects;
	private int substanceSuperchargeActivations;
	/// <summary>
	/// One-shot flag: when set, the next Update emits a glow burst and clears it.
	/// </summary>
	public bool animate;

	private void Start()
	{
		SetDefaultWeapon();
		SetupStates();
		// Energy starts full, and the interface gets the full-life ratio right away.
		this.energy = this.maxEnergy;
		this.SendLifeUpdateMessage();
	}

	private void OnEnable()
	{
		EventManager<EnemyBase>.AddListener(GAME_EVENTS.GAMEPLAY_ENEMY_KILLED, new Callback<EnemyBase>(this.OnEnemyKilled));
		EventManager.AddListener(GAME_EVENTS.GAMEPLAY_SWAP_WEAPONS, new Callback(this.OnSwapWeapons));
	}

	private void OnDisable()
	{
		EventManager<EnemyBase>.RemoveListener(GAME_EVENTS.GAMEPLAY_ENEMY_KILLED, new Callback<EnemyBase>(this.OnEnemyKilled));
		EventManager.RemoveListener(GAME_EVENTS.GAMEPLAY_SWAP_WEAPONS, new Callback(this.OnSwapWeapons));
	}

	protected override void Update()
	{
		// A dead hero skips all movement, animation and key handling, including the base update.
		if (this.energy <= 0)
		{
			return;
		}
		base.Update();
		this.directionAngle.Update();
		this.cachedTransform.eulerAngles = new Vector3(0f, this.directionAngle.value, 0f);
		this.facingDirectionAngle.Update();
		this.modelTransform.eulerAngles = new Vector3(0f, this.facingDirectionAngle.value, 0f);
		this.speed.Update();
		// SimpleMove applies gravity itself; impactForce adds knockback on top of the driven
		// motion.
		this.characterController.SimpleMove(this.cachedTransform.forward * this.speed.value + this.impactForce);
		// Speed over base speed gives a 0..1 blend at normal speed, above 1 when the movement
		// speed multiplier exceeds 1; the weapon's handling type names the animation set.
		this.SwitchIdleWalkRunAnimation(this.speed.value / this.baseSpeed, this.currentWeapon.handlingType.ToString(), this.controllerEnabled[1]);
		if (Input.GetKeyDown(KeyCode.P))
		{
			this.SwitchWeapons();
		}
		if (this.animate)
		{
			this.animate = false;
			base.GetComponent<GlowWithParticles>().Emit(10f);
		}
		// Knockback persists only while the Hit state runs; in any other state, or with no state,
		// it is cleared each frame.
		if (this.cachedFSM.currentState == null || this.cachedFSM.currentState.name != "Hit")
		{
			this.impactForce = Vector3.zero;
		}
	}

	public override void ApplyBuff(Buff newBuff)
	{
		// A buff already active under the same name only has its duration reset, and its stats are
		// not applied again, so repeated pickups do not stack. The interface is still told each
		// stat's duration.
		if (this.buffDict.ContainsKey(newBuff.nameStr))
		{
			this.buffDict[newBuff.nameStr].ResetDuration();
			using (Dictionary<CharacterBase.BuffableStats, float>.Enumerator enumerator = newBuff.statsToBuffDict.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<CharacterBase.BuffableStats, float> statBuff = enumerator.Current;
					EventManager<CharacterBase.BuffableStats, float>.Broadcast(GAME_EVENTS.INTERFACE_BUFF_ADDED, statBuff.Key, newBuff.maxDuration);
				}
				return;
			}
		}
		// For a new buff, each stat is announced and modified once, then the buff is stored by
		// name so later pickups take the branch above.
		using (Dictionary<CharacterBase.BuffableStats, float>.Enumerator enumerator = newBuff.statsToBuffDict.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<CharacterBase.BuffableStats, float> statBuff = enumerator.Current;
				EventManager<CharacterBase.BuffableStats, float>.Broadcast(GAME_EVENTS.INTERFACE_BUFF_ADDED, statBuff.Key, newBuff.maxDuration);
				base.ModifyCharacterStat(statBuff.Key, statBuff.Value);
			}
		}
		this.buffDict.Add(newBuff.nameStr, newBuff);
	}

	protected override void RemoveBuff(string buffKey)
	{
		base.RemoveBuff(buffKey);
		// The base removes the buff first; these two names also turn off matching visual effects.
		if (buffKey == "MovementSpeed")
		{
			this.heroEffects.DeactivateSpeedPowerupEffects();
			return;
		}
		if (buffKey == "WeaponDamage")
		{
			this.heroEffects.DeactivateDoubleDamageEffects();
		}
	}

	public override void SetWeapon(Weapon weapon)
	{
		AudioManager.PlaySFX("SFX_RDMRS_Switching weapons V1", base.gameObject, 1f, 1f, 0f, false);
		weapon.cachedTransform.localScale = Vector3.one;
		if (this.currentWeapon == null)
		{
			base.SetWeapon(weapon);
			EventManager.Broadcast(GAME_EVENTS.INTERFACE_BULLETS_UPDATED);
			return;
		}
		// Firing state carries over, so a held fire input keeps firing with the new weapon.
		bool fireEnabled = this.currentWeapon.IsFireEnabled();
		// A weapon with the default weapon's alias is not equipped here. Otherwise, with no
		// secondary slot, the current weapon is hidden and kept as secondary while the new one is
		// parented. If the default weapon is in hand and a secondary exists, the slots swap first.
		// For example, holding the default with a rifle as secondary and picking a shotgun, the
		// rifle comes to hand and the default goes to secondary, then the shotgun is passed to the
		// base while the rifle is current.
		if (weapon.aliasKey != this.defaultWeapon.GetComponent<Weapon>().aliasKey)
		{
			if (this.secondaryWeapon == null)
			{
				this.HideCurrentWeapon();
				this.secondaryWeapon = this.currentWeapon;
				this.ParentWeapon(weapon);
			}
			else if (this.currentWeapon.aliasKey == this.defaultWeapon.GetComponent<Weapon>().aliasKey)
			{
				this.SwitchWeapons();
				base.SetWeapon(weapon);
			}
			else
			{
				base.SetWeapon(weapon);
			}
		}
		weapon.SetFireEnabled(fireEnabled);
		EventManager.Broadcast(GAME_EVENTS.INTERFACE_WEAPONS_UPDATED);
		EventManager.Broadcast(GAME_EVENTS.INTERFACE_BULLETS_UPDATED);
		EventManager.Broadcast(GAME_EVENTS.INTERFACE_RELOADING_UPDATED);
	}

	public override void RemoveCurrentWeapon()
	{
		// Fire state is read before removal and given to whichever weapon SwitchWeapons brings
		// into hand, so a weapon must be current after the swap.
		bool fireEnabledForNext = this.currentWeapon.IsFireEnabled();
		base.RemoveCurrentWeapon();
		this.SwitchWeapons();
		this.currentWeapon.SetFireEnabled(fireEnabledForNext);
		EventManager.Broadcast(GAME_EVENTS.INTERFACE_WEAPONS_UPDATED);
		EventManager.Broadcast(GAME_EVENTS.INTERFACE_BULLETS_UPDATED);
		EventManager.Broadcast(GAME_EVENTS.INTERFACE_RELOADING_UPDATED);
	}

	public void SwitchWeapons()
	{
		// With no secondary weapon nothing happens. Otherwise the old weapon is hidden before the
		// references swap and the new one is shown after.
		if (this.secondaryWeapon != null)
		{
			this.HideCurrentWeapon();
			Weapon weapon = this.currentWeapon;
			this.currentWeapon = this.secondaryWeapon;
			this.secondaryWeapon = weapon;
			this.ShowCurrentWeapon();
			EventManager.Broadcast(GAME_EVENTS.INTERFACE_BULLETS_UPDATED);
			EventManager.Broadcast(GAME_EVENTS.INTERFACE_RELOADING_UPDATED);
		}
	}

	public void HideCurrentWeapon()
	{
		if (this.currentWeapon != null)
		{
			this.currentWeapon.gameObject.SetActive(false);
		}
	}

	public void ShowCurrentWeapon()
	{
		if (this.currentWeapon != null)
		{
			this.currentWeapon.gameObject.SetActive(true);
		}
	}

	public void SetControlDirection(int controllerID, float controllerAngle, float controllerSpeed)
	{
		if (this.IsDead())
		{
			return;
		}
		// SmoothStep clamps the stick magnitude to 0..1 and reshapes it: 0.5 stays 0.5, while 0.25
		// becomes about 0.16, so small deflections move slower.
		controllerSpeed = Mathf.SmoothStep(0f, 1f, controllerSpeed);
		// Stick angles are relative to the camera, so the camera's yaw is added to get a world
		// heading.
		controllerAngle += GameManager.gameCamera.angle;
		if (controllerID == 0)
		{
			// At zero deflection the headings keep their last targets and only speed drops.
			if (controllerSpeed > 0f)
			{
				this.directionAngle.targetValue = controllerAngle;
				this.facingDirectionAngle.targetValue = this.ApplyTargetSnapping(controllerAngle);
			}
			this.speed.SetTargetValue(this.baseSpeed * controllerSpeed * this.movementSpeedMultiplier, 0.25f);
		}
		if (controllerID == 1 && controllerSpeed > 0f)
		{
			// Facing blends from the movement heading toward the aim angle by deflection along the
			// shorter arc: full deflection faces the aim angle, and 0.5 faces halfway.
			this.facingDirectionAngle.targetValue = this.ApplyTargetSnapping(Mathf.LerpAngle(this.directionAngle.targetValue, controllerAngle, controllerSpeed));
		}
	}

	/// <summary>
	/// Releasing movement sets target speed to zero with no ease time; enabling or disabling aim
	/// turns the current weapon's firing on or off.
	/// </summary>
	public void SetControlEnabled(int controllerID, bool isEnabled)
	{
		if (this.IsDead())
		{
			return;
		}
		this.controllerEnabled[controllerID] = isEnabled;
		if (controllerID == 0 && !isEnabled)
		{
			this.speed.SetTargetValue(0f, 0f);
		}
		if (controllerID == 1)
		{
			this.currentWeapon.SetFireEnabled(isEnabled);
		}
	}

	/// <summary>
	/// Picks the available target whose direction from the hero lies closest to the aim direction,
	/// provided the dot product exceeds 0.95 (about 18 degrees off). It returns the XZ angle toward
	/// that target, or the input angle if none qualifies. It also sets target, leaving it null when
	/// nothing qualifies.
	/// </summary>
	private float ApplyTargetSnapping(float direction)
	{
		Transform[] targets = GameManager.waveManager.AvailableTargets();
		Vector3 aimDirection = Quaternion.Euler(0f, direction, 0f) * Vector3.forward;
		float bestDot = 0.95f;
		this.target = null;
		for (int i = 0; i < targets.Length; i++)
		{
			Transform candidate = targets[i];
			Vector3 toCandidate = (candidate.position - this.cachedTransform.position).normalized;
			float dot = Vector3.Dot(aimDirection.normalized, toCandidate);
			if (dot > bestDot)
			{
				bestDot = dot;
				this.target = candidate;
			}
		}
		if (this.target != null)
		{
			direction = DorveroTools.GetAngleXZ(this.cachedTransform.position, this.target.position);
		}
		return direction;
	}

	public override void ApplyDamage(Bullet bullet)
	{
		// The GodMode key only skips the base damage; life is still broadcast, and the state
		// machine still runs.
		if (!PlayerPrefs.HasKey("GodMode"))
		{
			base.ApplyDamage(bullet);
		}
		this.SendLifeUpdateMessage();
		// At zero or less energy the Die state is entered, and no knockback is added.
		if (this.energy <= 0)
		{
			this.cachedFSM.SetState("Die", false);
			return;
		}
		this.stateHeroHit.AddImpact(bullet.transform.forward, bullet.impactKnockback);
		this.cachedFSM.SetState("Hit", true);
	}

	public override void ApplyDamage(int damage)
	{
		if (!PlayerPrefs.HasKey("GodMode"))
		{
			base.ApplyDamage(damage);
		}
		this.SendLifeUpdateMessage();
		if (this.energy <= 0)
		{
			this.cachedFSM.SetState("Die", false);
			return;
		}
		// Plain damage has no bullet, so no knockback is queued.
		this.cachedFSM.SetState("Hit", false);
	}

	public override void Heal(int healAmount)
	{
		base.Heal(healAmount);
		this.SendLifeUpdateMessage();
	}

	public override void Heal(float percentage)
	{
		base.Heal(percentage);
		this.SendLifeUpdateMessage();
	}

	public override void HealCompletely()
	{
		base.HealCompletely();
		this.SendLifeUpdateMessage();
	}

	private void SendLifeUpdateMessage()
	{
		// The float cast avoids integer division, which would send 0 until full. For example, 30
		// of 120 energy sends 0.25.
		EventManager<float>.Broadcast(GAME_EVENTS.INTERFACE_PLAYER_LIFE_UPDATED, (float)this.energy / this.maxEnergy);
	}

	public void CollectSubstance(int quantity)
	{
		this.substancePacksCollected += quantity;
		// Progress is the count's ones digit over ten, sent before the wrap check and read from
		// the Hero on GameManager.player. For example, 9 packs plus 1 sends 10 % 10 = 0; then the
		// count drops to 0, a continue is added and the supercharge event fires. Only one wrap
		// happens per call, so 25 from 0 leaves 15.
		EventManager<float>.Broadcast(GAME_EVENTS.INTERFACE_SUBSTANCE_UPDATED, (GameManager.player.GetComponent<Hero>().substancePacksCollected % 10) / 10f);
		if (this.substancePacksCollected >= 10)
		{
			this.substancePacksCollected -= 10;
			this.continues++;
			EventManager.Broadcast(GAME_EVENTS.GAMEPLAY_SUBSTANCE_SUPERCHARGE_ACTIVATED);
			this.substanceSuperchargeActivations++;
		}
	}

	public void CollectScore(int quantity)
	{
		this.AddScore(quantity);
		EventManager<int>.Broadcast(GAME_EVENTS.INTERFACE_SCORE_UPDATED, this.score);
	}

	private void OnEnemyKilled(EnemyBase enemyKilled)
	{
		// Achievement progress depends on the weapon in hand. Pistols count except the listed
		// alias, and rifles count except the four listed aliases. The flame thrower alias counts
		// only when its handling type is neither pistol nor rifle.
		if (MonoSingleton<GameManager>.Instance.substanceSupercharge)
		{
			MonoSingleton<AchievementManager>.Instance.ReportIncrementalProgress(EAchivement.KILL_50_SUPERCHARGE, 1);
		}
		if (this.currentWeapon.handlingType == EWeaponType.Pistol)
		{
			if (this.currentWeapon.aliasKey != "WEAPONS_MP7")
			{
				MonoSingleton<AchievementManager>.Instance.ReportIncrementalProgress(EAchivement.KILL_100_PISTOL, 1);
			}
		}
		else if (this.currentWeapon.handlingType == EWeaponType.Rifle)
		{
			if (this.currentWeapon.aliasKey != "WEAPONS_FLAME_THROWER" && this.currentWeapon.aliasKey != "WEAPONS_GRENADE_LAUNCHER" && this.currentWeapon.aliasKey != "WEAPONS_M14" && this.currentWeapon.aliasKey != "WEAPONS_CHEYTAG")
			{
				MonoSingleton<AchievementManager>.Instance.ReportIncrementalProgress(EAchivement.KILL_100_ASAULT_RIFLE, 1);
			}
		}
		else if (this.currentWeapon.aliasKey == "WEAPONS_FLAME_THROWER")
		{
			MonoSingleton<AchievementManager>.Instance.ReportIncrementalProgress(EAchivement.KILL_50_FLAMETHROWER, 1);
		}
		this.AddScore(this.GetScoreWithMultipliers(enemyKilled.GetScoreValue()));
		EventManager<int>.Broadcast(GAME_EVENTS.INTERFACE_SCORE_UPDATED, this.score);
		// The combo levels up after scoring, so this kill uses the multiplier from before it.
		base.GetComponent<ComboMultiplier>().LevelUp();
	}

	public int GetScoreWithMultipliers(int value)
	{
		// The product is truncated toward zero: 15 at a 1.5 multiplier gives 22.
		return (int)(value * base.GetComponent<ComboMultiplier>().GetCurrentMultiplier());
	}

	private void OnSwapWeapons()
	{
		this.SwitchWeapons();
	}

	public void AddScore(int scoreToAdd)
	{
		this.score += scoreToAdd;
	}

	public void SubstractScore(int scoreToSubstract)
	{
		this.score -= scoreToSubstract;
	}

	public void SubstituteScore(int scoreToSubstitute)
	{
		this.score = scoreToSubstitute;
	}

	public bool HasSecondaryWeapon()
	{
		return this.secondaryWeapon != null;
	}

	public void Revive()
	{
		// Full healing also broadcasts life; continues spent here are earned in CollectSubstance.
		this.HealCompletely();
		this.continues--;
		EventManager.Broadcast(GAME_EVENTS.GAMEPLAY_PLAYER_REVIVED);
	}

	private void SetupStates()
	{
		// The Hit handler is kept in a field so ApplyDamage can queue knockback on it.
		this.cachedFSM.AddState(new FiniteStateMachine.State("Idle", new FiniteStateMachine.StateEnterCallback(new StateHeroIdle(this).OnEnter), null, null));
		this.stateHeroHit = new StateHeroHit(this);
		this.cachedFSM.AddState(new FiniteStateMachine.State("Hit", new FiniteStateMachine.StateEnterCallback(this.stateHeroHit.OnEnter), new FiniteStateMachine.StateUpdateCallback(this.stateHeroHit.OnUpdate), new FiniteStateMachine.StateExitCallback(this.stateHeroHit.OnExit)));
		this.cachedFSM.States["Hit"].AssignAnimationState(this.cachedAnimation["PistolHitReaction"], 2f, 0.3f, false);
		StateHeroDie stateHeroDie = new StateHeroDie(this);
		this.cachedFSM.AddState(new FiniteStateMachine.State("Die", new FiniteStateMachine.StateEnterCallback(stateHeroDie.OnEnter), new FiniteStateMachine.StateUpdateCallback(stateHeroDie.OnUpdate), new FiniteStateMachine.StateExitCallback(stateHeroDie.OnExit)));
		this.cachedFSM.States["Die"].AssignAnimationState(this.cachedAnimation["Dying"], 1f, 0.3f, false);
		// Choosing the idle animation reads the current weapon, so a weapon must be set before
		// this runs.
		this.SwitchIdleWalkRunAnimation(0f, this.currentWeapon.handlingType.ToString(), false);
	}

	private void OnDrawGizmos()
	{
		// The editor draws before Start has given the hero its weapon.
		if (this.currentWeapon == null)
		{
			return;
		}
		Gizmos.color = Color.blue;
		// Draws a 5-unit ray along the hero's forward, starting at the weapon's position.
		Vector3 direction = base.transform.TransformDirection(Vector3.forward) * 5f;
		Gizmos.DrawRay(this.currentWeapon.transform.position, direction);
	}
}
