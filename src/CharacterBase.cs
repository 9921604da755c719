using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the hero and the enemies share: energy, movement values, the weapon in hand, buffs and the
/// damage they take from bullets and explosions.
/// </summary>
public class CharacterBase : OptimizedGameObject
{
	public enum BuffableStats
	{
		WEAPON_DAMAGE,
		RATE_OF_FIRE,
		MOVEMENT_SPEED,
		BULLET_SPEED
	}

	public int energy = 100;
	public int maxEnergy = 100;
	public float baseSpeed = 5f;
	public float mass = 1f;
	public Transform modelTransform;
	public Transform headTopEnd;
	public CharacterController characterController;
	public GameObject defaultWeapon;

	public float movementSpeedMultiplier = 1f;
	public float rateOfFireMultiplier = 1f;
	public float bulletSpeedMultiplier = 1f;
	public float weaponDamageMultiplier = 1f;

	// Runtime state: each copy keeps its own, nothing is copied from the prefab.
	[NonSerialized]
	public AngleSDInterpolator directionAngle = new AngleSDInterpolator(0.1f);
	[NonSerialized]
	public AngleSDInterpolator facingDirectionAngle = new AngleSDInterpolator(0.1f);
	[NonSerialized]
	public Vector3 impactForce = Vector3.zero;
	[NonSerialized]
	public Transform target;
	[NonSerialized]
	public Weapon currentWeapon;
	[NonSerialized]
	public float blobShadowIntensity = 1f;
	[NonSerialized]
	protected Dictionary<string, Buff> buffDict = new Dictionary<string, Buff>();

	private List<string> expiredBuffs = new List<string>();
	private bool listening;

	/// <summary>
	/// Awake and OnDestroy hold the explosion listener, because Hero keeps OnEnable and Start for
	/// itself. Pooled copies that sleep ignore explosions.
	/// </summary>
	protected virtual void Awake()
	{
		if (modelTransform == null) modelTransform = cachedTransform;
		if (headTopEnd == null) headTopEnd = cachedTransform;
		if (characterController == null) characterController = GetComponent<CharacterController>();
		EventManager<Explosion>.AddListener(GAME_EVENTS.GAMEPLAY_EXPLOSION, OnExplosion);
		listening = true;
	}

	void OnDestroy()
	{
		if (listening)
		{
			listening = false;
			EventManager<Explosion>.RemoveListener(GAME_EVENTS.GAMEPLAY_EXPLOSION, OnExplosion);
		}
	}

	/// <summary>
	/// Counts the buffs down and takes away the ones that ran out.
	/// </summary>
	protected virtual void Update()
	{
		foreach (KeyValuePair<string, Buff> buff in buffDict)
		{
			buff.Value.remainingDuration -= Time.deltaTime;
			if (buff.Value.remainingDuration <= 0f)
			{
				expiredBuffs.Add(buff.Key);
			}
		}
		for (int i = 0; i < expiredBuffs.Count; i++)
		{
			RemoveBuff(expiredBuffs[i]);
		}
		expiredBuffs.Clear();
	}

	private void OnExplosion(Explosion explosion)
	{
		if (!gameObject.activeInHierarchy || IsDead())
		{
			return;
		}
		Vector3 direction = cachedTransform.position - explosion.cachedTransform.position;
		if (direction.magnitude > explosion.radius)
		{
			return;
		}
		// The hero's knockback lives in its Hit state, which would wipe a push given here.
		Hero hero = this as Hero;
		if (hero != null)
		{
			hero.stateHeroHit.AddImpact(direction, explosion.impactKnockback);
		}
		else
		{
			AddImpact(direction, explosion.impactKnockback);
		}
		ApplyDamage(explosion.damage);
	}

	#region Buffs
	/// <summary>
	/// A buff already running only starts its time again; its stats are not applied twice.
	/// </summary>
	public virtual void ApplyBuff(Buff newBuff)
	{
		if (buffDict.ContainsKey(newBuff.nameStr))
		{
			buffDict[newBuff.nameStr].ResetDuration();
			return;
		}
		foreach (KeyValuePair<BuffableStats, float> stat in newBuff.statsToBuffDict)
		{
			ModifyCharacterStat(stat.Key, stat.Value);
		}
		buffDict.Add(newBuff.nameStr, newBuff);
	}

	/// <summary>
	/// Undoes the buff's stats and forgets it. A supercharge sets the multipliers outright while a
	/// buff runs, so none is left under its base of 1.
	/// </summary>
	protected virtual void RemoveBuff(string buffKey)
	{
		Buff buff;
		if (!buffDict.TryGetValue(buffKey, out buff))
		{
			return;
		}
		foreach (KeyValuePair<BuffableStats, float> stat in buff.statsToBuffDict)
		{
			ModifyCharacterStat(stat.Key, 1f / stat.Value);
		}
		movementSpeedMultiplier = Mathf.Max(movementSpeedMultiplier, 1f);
		rateOfFireMultiplier = Mathf.Max(rateOfFireMultiplier, 1f);
		bulletSpeedMultiplier = Mathf.Max(bulletSpeedMultiplier, 1f);
		weaponDamageMultiplier = Mathf.Max(weaponDamageMultiplier, 1f);
		buffDict.Remove(buffKey);
	}

	/// <summary>
	/// Stats are multipliers, so a value of 2 doubles the stat and 0.5 takes it back.
	/// </summary>
	protected void ModifyCharacterStat(BuffableStats stat, float value)
	{
		switch (stat)
		{
			case BuffableStats.WEAPON_DAMAGE:
				weaponDamageMultiplier *= value;
				break;
			case BuffableStats.RATE_OF_FIRE:
				rateOfFireMultiplier *= value;
				break;
			case BuffableStats.MOVEMENT_SPEED:
				movementSpeedMultiplier *= value;
				break;
			case BuffableStats.BULLET_SPEED:
				bulletSpeedMultiplier *= value;
				break;
		}
	}
	#endregion

	#region Weapons
	/// <summary>
	/// The weapon in hand goes back to its pool and the new one takes its place.
	/// </summary>
	public virtual void SetWeapon(Weapon weapon)
	{
		if (currentWeapon != null && currentWeapon != weapon)
		{
			currentWeapon.SetFireEnabled(false);
			currentWeapon.cachedPoolManaged.Despawn();
		}
		ParentWeapon(weapon);
	}

	/// <summary>
	/// Puts the weapon in the model's hands at its handling offsets and makes it current, leaving
	/// the one held before where it is.
	/// </summary>
	public void ParentWeapon(Weapon weapon)
	{
		weapon.characterOwner = this;
		weapon.cachedTransform.parent = modelTransform;
		weapon.cachedTransform.localPosition = weapon.handlingPositionOffset;
		weapon.cachedTransform.localRotation = Quaternion.Euler(weapon.handlingRotationOffset.x, weapon.handlingRotationOffset.y, weapon.handlingRotationOffset.z);
		currentWeapon = weapon;
	}

	public virtual void RemoveCurrentWeapon()
	{
		if (currentWeapon == null)
		{
			return;
		}
		currentWeapon.SetFireEnabled(false);
		currentWeapon.cachedPoolManaged.Despawn();
		currentWeapon = null;
	}

	/// <summary>
	/// Weapons come from their pool, whose spawn loads the magazine and readies the bullet pools.
	/// </summary>
	public void SetDefaultWeapon()
	{
		PoolManaged weaponPrefab = defaultWeapon.GetComponent<PoolManaged>();
		PoolManager.InitializePoolAndIntancesForPrefab(weaponPrefab);
		SetWeapon(PoolManager.Pools[weaponPrefab.poolName].Spawn(defaultWeapon).GetComponent<Weapon>());
	}
	#endregion

	#region Energy
	public bool IsDead()
	{
		return energy <= 0;
	}

	/// <summary>
	/// The owner's damage multiplier counts; the cast truncates, so 3 × 1.5 deals 4.
	/// </summary>
	public virtual void ApplyDamage(Bullet bullet)
	{
		AddEnergy(-(int)(bullet.damage * bullet.characterOwner.weaponDamageMultiplier));
	}

	public virtual void ApplyDamage(int damage)
	{
		AddEnergy(-damage);
	}

	public virtual void Heal(int healAmount)
	{
		AddEnergy(healAmount);
	}

	/// <summary>
	/// The percentage is a share of maxEnergy: 0.25 gives back a quarter.
	/// </summary>
	public virtual void Heal(float percentage)
	{
		AddEnergy((int)(maxEnergy * percentage));
	}

	public virtual void HealCompletely()
	{
		energy = maxEnergy;
	}

	public int GetCurrentHealth()
	{
		return energy;
	}

	private void AddEnergy(int amount)
	{
		energy = Mathf.Max(0, Mathf.Min(energy + amount, maxEnergy));
	}
	#endregion

	/// <summary>
	/// Heavier characters are pushed less: force 60 on mass 2 gives 30.
	/// </summary>
	public void AddImpact(Vector3 direction, float force)
	{
		impactForce += direction.normalized * force / mass;
	}

	/// <summary>
	/// Plays the clip named from the handling type and the pace, e.g. "PistolIdle", "RifleWalk",
	/// "PistolRun". An aiming character walks instead of running. A state with a clip of its own
	/// (Hit, Strafe) keeps it.
	/// </summary>
	public void SwitchIdleWalkRunAnimation(float speedRatio, string handlingTypeName, bool aiming)
	{
		if (cachedAnimation == null)
		{
			return;
		}
		if (cachedFSM != null && cachedFSM.currentState != null && cachedFSM.currentState.animationState != null)
		{
			return;
		}
		string clipName = handlingTypeName;
		if (speedRatio < 0.1f)
		{
			clipName += "Idle";
		}
		else if (aiming || speedRatio < 0.6f)
		{
			clipName += "Walk";
		}
		else
		{
			clipName += "Run";
		}
		if (cachedAnimation[clipName] != null && !cachedAnimation.IsPlaying(clipName))
		{
			cachedAnimation.CrossFade(clipName, 0.2f);
		}
	}
}
