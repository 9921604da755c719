/*
 * Drives a character's gun each frame. Update either advances a reload, fires pooled bullets when
 * firing is enabled and the rate limit allows, starts a reload when the magazine is empty, or
 * drops the weapon once all ammunition is gone. Bullet pools are prepared when the weapon itself
 * is spawned from its pool. Ammunition and reload changes are broadcast as interface events only
 * for the player's weapon.
 */
using System;
using UnityEngine;

public class Weapon : OptimizedGameObject
{
	private const float MIN_SFX_VOLUME = 0.25f;
	private const float MAX_SFX_VOLUME = 0.5f;
	private const float MIN_SFX_PITCH = 0.9f;
	private const float MAX_SFX_PITCH = 1.1f;
	public EWeaponType handlingType;
	public Vector3 handlingPositionOffset;
	public Vector3 handlingRotationOffset;
	public Transform shootingPivot;
	public string SFXName;
	public bool SFXForSingleBullets;
	public GameObject bulletPrefab;
	public float spreadAngle;
	public int magazineSize;
	public int totalBullets;
	public bool infiniteBullets;
	public float reloadTime;

	[NonSerialized]
	public float lastTimeFired;
	[NonSerialized]
	public float fireEnabledStartTime;
	public CharacterBase characterOwner;
	private int bullets;
	private bool fireEnabled;
	private bool reloading;
	private float currentReloadTime;
	public SimpleDelegate fireDelegate;
	public SimpleDelegate reloadDelegate;
	public string aliasKey = string.Empty;
	public int SFXvariations = -1;
	public float fireRate = 1f;
	public float projectileSpeed = 1f;
	public int projectilesPerShot = 1;
	public float range = 10f;
	public float rangeDelta = 1f;

	void Awake()
	{
		// Hooks Init to the pool's spawn callback, so pools and the magazine are reset each time
		// this weapon is taken from its pool.
		cachedPoolManaged.spawnDelegate = Init;
	}

	private void Init()
	{
		PoolManaged poolBullet = bulletPrefab.GetComponent<PoolManaged>();
		PoolManager.InitializePoolAndIntancesForPrefab(poolBullet);
		
		// A bullet may name a prefab to spawn when it ends, and that prefab's pool is prepared
		// here too.
		Bullet bullet = bulletPrefab.GetComponent<Bullet>();
		if (bullet.prefabToSpawnAtEnd != null)
		{
			poolBullet = bullet.prefabToSpawnAtEnd.GetComponent<PoolManaged>();
			PoolManager.InitializePoolAndIntancesForPrefab(poolBullet);
		}

		bullets = magazineSize;
	}

	public void SetFireEnabled(bool isEnabled)
	{
		fireEnabled = isEnabled;
		lastTimeFired = 0f;
		if (isEnabled)
		{
			fireEnabledStartTime = Time.time;

			if(Application.loadedLevelName == "Game 00" && characterOwner == GameManager.player && aliasKey != "WEAPONS_GLOCK_18")
			{
				GameManager.Instance.firedNonDefaultWeapon = true;
			}

		}
	}

	public bool IsFireEnabled()
	{
		return fireEnabled;
	}

	void Update()
	{
		if(reloading)
		{
			// While substanceSupercharge is on, the player's reload runs faster by
			// substanceMultiplier; with a multiplier of 2, a 1.5 s reload finishes in 0.75 s.
			if(characterOwner == GameManager.player && GameManager.Instance.substanceSupercharge)
			{
				currentReloadTime += Time.deltaTime * GameManager.player.substanceMultiplier;
			}
			else
			{
				currentReloadTime += Time.deltaTime;
			}
			if(currentReloadTime >= reloadTime)
			{
				FinishReload();
			}
			SendReloadUpdatedMessage();
			return;
		}
		else if(bullets > 0)
		{
			// A shot fires once the time since the last shot exceeds
			// 1/fireRate/rateOfFireMultiplier and more than 0.25 s has passed since firing was
			// enabled; fireRate 4 with a multiplier of 2 gives 0.125 s.
			if(fireEnabled && Time.time - lastTimeFired > 1f / fireRate / characterOwner.rateOfFireMultiplier && Time.time - fireEnabledStartTime > 0.25f)
			{
				// One magazine round is spent per shot, however many projectiles it spawns.
				bullets--;
				for (int i = 0; i < projectilesPerShot; i++)
				{
					Bullet bullet = PoolManager.Pools[bulletPrefab.GetComponent<PoolManaged>().poolName].Spawn(bulletPrefab).GetComponent<Bullet>();
					bullet.distanceTravelled = 0;
					bullet.speed = projectileSpeed * characterOwner.bulletSpeedMultiplier;
					bullet.maxDistance = range + UnityEngine.Random.Range(0f, rangeDelta);
					bullet.characterOwner = characterOwner;
					bullet.cachedTransform.position = shootingPivot.position;
					if(characterOwner.target != null)
					{
						Vector3 relativePos = characterOwner.target.position - bullet.cachedTransform.position;
						bullet.cachedTransform.rotation = Quaternion.LookRotation(relativePos);
					}
					else
					{
						bullet.cachedTransform.rotation = characterOwner.modelTransform.rotation;
					}
					// After aiming at the target, or along the model's facing when there is none,
					// adds a random yaw of up to half the spread angle either side.
					bullet.cachedTransform.Rotate (new Vector3 (0, UnityEngine.Random.Range (-spreadAngle / 2, spreadAngle / 2)));
					BulletManager.Instance.AddBullet (bullet);

					lastTimeFired = Time.time;

					if(fireDelegate != null)
					{
						fireDelegate();
					}
				}

				if(SFXForSingleBullets)
				{
					// Random.Range's upper bound is exclusive, so SFXvariations 3 gives a suffix
					// from 01 to 03, as in SFXName02; the value -1 uses SFXName unchanged.
					string sfxName = (SFXvariations != -1) ? string.Format("{0}{1:00}", SFXName, UnityEngine.Random.Range(1,SFXvariations + 1)) : SFXName;
					AudioManager.PlaySFX(sfxName, gameObject,
						UnityEngine.Random.Range(MIN_SFX_VOLUME,MAX_SFX_VOLUME), UnityEngine.Random.Range(MIN_SFX_PITCH,MAX_SFX_PITCH), 0f, false);
				}
				else if(!AudioManager.IsAudioPlaying(gameObject))
				{
					// In continuous mode, a sound starts only when none is already playing on this
					// object, with the last flag set to true.
					string sfxName = (SFXvariations != -1) ? string.Format("{0}{1:00}", SFXName, UnityEngine.Random.Range(1,SFXvariations + 1)) : SFXName;
					AudioManager.PlaySFX(sfxName, gameObject,
						UnityEngine.Random.Range(MIN_SFX_VOLUME,MAX_SFX_VOLUME), UnityEngine.Random.Range(MIN_SFX_PITCH,MAX_SFX_PITCH), 0f, true);
				}

				SendBulletsUpdatedMessage();
			}
		}
		else if(infiniteBullets || totalBullets > 0)
		{
			StartReload();
		}
		else
		{
			// With the magazine empty and no reserve left, the owner drops the weapon.
			characterOwner.RemoveCurrentWeapon();
		}

		// Stops the continuous sound once firing is disabled. Because of the early return above,
		// reloading can only be true here in the frame StartReload was just called.
		if((!SFXForSingleBullets && AudioManager.IsAudioPlaying(gameObject) && !fireEnabled) || reloading)
		{
			audio.Stop();
		}
	}

	public void StartReload()
	{
		if(characterOwner == GameManager.player)
		{
			AudioManager.PlaySFXAtPoint("SFX_RDMRS_Reloading V1", cachedTransform.position, MIN_SFX_VOLUME, 1f, 0f);
		}

		reloading = true;
		currentReloadTime = 0f;
		SendReloadUpdatedMessage();
		
		if(reloadDelegate != null)
		{
			reloadDelegate();
		}
	}
	
	protected void FinishReload()
	{
		reloading = false;
		
		// The refill adds to any rounds left; magazineSize 30 with totalBullets 45 adds 30 and
		// leaves 15, and the next reload takes the last 15.
		if(infiniteBullets)
		{
			bullets += magazineSize;
		}
		else if(totalBullets > magazineSize)
		{
			bullets += magazineSize;
			totalBullets -= magazineSize;
		}
		else
		{
			bullets += totalBullets;
			totalBullets = 0;
		}
		
		SendBulletsUpdatedMessage();
	}
	
	public int GetBullets()
	{
		return bullets;
	}
	
	public bool IsReloading()
	{
		return reloading;
	}
	
	public float GetReloadProgress()
	{
		// Guards the division below; otherwise it returns the elapsed share, so 0.6 s of 1.5 s
		// gives 0.4.
		if(reloadTime <= 0f)
		{
			return 0f;
		}
		return currentReloadTime / reloadTime;
	}
	
	public string GetWeaponIconName()
	{
		return name + "Icon";
	}
	
	private void SendBulletsUpdatedMessage()
	{
		if(characterOwner == GameManager.player)
		{
			EventManager.Broadcast(GAME_EVENTS.INTERFACE_BULLETS_UPDATED);
		}
	}
	
	private void SendReloadUpdatedMessage()
	{
		if(characterOwner == GameManager.player)
		{
			EventManager.Broadcast(GAME_EVENTS.INTERFACE_RELOADING_UPDATED);
		}
	}

	public string GetWeaponName()
	{
		return Language.Get(aliasKey);
	}
}
