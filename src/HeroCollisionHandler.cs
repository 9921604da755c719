/*
 * Handles the hero's side of collisions. Each frame it checks for enemies touching the living hero
 * and answers with knockback and damage. It also handles bullet hits and touched pickups, fire and
 * power-ups. Knockback is set with stateHeroHit.AddImpact before the FSM switches to "Hit", so the
 * push is ready when that state starts updating. Pickup handlers despawn the pooled object they
 * use up.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroCollisionHandler : CollisionHandlerBase
{
	private Hero _cachedHero;

	private Hero cachedHero
	{
		get
		{
			// GetComponent runs only until a Hero is found; after that the cached reference is
			// returned.
			if( _cachedHero == null ) _cachedHero = GetComponent<Hero>();
			return _cachedHero;
		}
	}

	void Update()
	{
		if( !cachedHero.IsDead() )
		{
			// Skipping the check while in "Hit" stops a touching enemy from causing damage again
			// during the knockback.
			if( cachedHero.cachedFSM.currentState == null || cachedHero.cachedFSM.currentState.name != "Hit" )
			{
				List<EnemyBase> aliveEnemies = WaveManager.Instance.GetAliveEnemies();
				// The loop does not stop at the first hit, so two enemies within 0.9 units in the
				// same frame apply 5 damage twice.
				foreach( EnemyBase enemy in aliveEnemies )
				{
					if( Vector3.Distance( enemy.transform.position, cachedHero.transform.position ) < 0.9f )
					{
						// The push points from the enemy to the hero, so the hero is shoved away.
						Vector3 impactForce = cachedHero.transform.position - enemy.transform.position;
						cachedHero.stateHeroHit.AddImpact( impactForce.normalized, 60.0f );
						cachedFSM.SetState( "Hit", true );
						cachedHero.ApplyDamage( 5 );
					}
				}
			}
		}
	}

	public override void BulletHit( Bullet bullet )
	{
		// With the default maxDistance of 0 this test is never true, so such a bullet does no
		// damage here.
		if( bullet.distanceTravelled < bullet.maxDistance )
		{
			bullet.distanceTravelled = bullet.maxDistance;
			cachedHero.ApplyDamage( bullet );
		}
	}

	private void WeaponPickupTrigger( Collider collider )
	{
		cachedHero.SetWeapon( collider.gameObject.GetComponent<WeaponPickup>().GetWeapon() );
		collider.GetComponent<PoolManaged>().Despawn();
	}

	private void SubstancePackTrigger( Collider collider )
	{
		AchievementManager.Instance.ReportIncrementalProgress(EAchivement.COLLECT_100_SUBSTANCE, 1);
		GetComponent<Hero>().CollectSubstance( 1 );
		collider.GetComponent<PoolManaged>().Despawn();
		AudioManager.PlaySFX( "SFX_RDMRS_Picking up Points V2", this.gameObject, 1.0f, 1.0f, 0, false );
	}

	private void ScorePickupTrigger( Collider collider )
	{
		AchievementManager.Instance.ReportIncrementalProgress(EAchivement.COLLECT_500_SKULLS, 1);
		ScorePickup scorePickUp = collider.gameObject.GetComponent<ScorePickup>();
		GetComponent<Hero>().CollectScore( scorePickUp.GetValue() );
		HUDManager.CreatePointsLabel(cachedHero.headTopEnd.position, scorePickUp.GetValue(), Color.yellow);
		collider.GetComponent<PoolManaged>().Despawn();
		EventManager<int>.Broadcast(GAME_EVENTS.GAMEPLAY_SCORE_COLLECTED, 1);
		AudioManager.PlaySFX( "SFX_RDMRS_Picking up Points V2", this.gameObject, 1.0f, 1.0f, 0, false );
	}

	private void HealthPackTrigger( Collider collider )
	{
		// At full health nothing happens and the pack is not despawned, so it stays in the world.
		if( cachedHero.GetCurrentHealth() != cachedHero.maxEnergy )
		{
			WaveManager.Instance.healthPackUsed = true;
			cachedHero.heroEffects.ActivateHealthEffects();
			HealthPack pack = collider.gameObject.GetComponent<HealthPack>();
			cachedHero.Heal( pack.healthPercentageRecovered );
			collider.GetComponent<PoolManaged>().Despawn();
			AudioManager.PlaySFX( "SFX_RDMRS_Picking up Points V2", this.gameObject, 1.0f, 1.0f, 0, false );
		}
	}

	private void FireTrigger( Collider collider )
	{
		// apply damage
		cachedHero.ApplyDamage( 25 );

		// impact on character
		Vector3 directionOfImpact = (cachedHero.transform.position - collider.transform.position).normalized;
		cachedHero.stateHeroHit.AddImpact( directionOfImpact, 50.0f );
		cachedHero.cachedFSM.SetState( "Hit", true );

		// emit fire smoke
		GetComponent<EmitFromSkinnedMesh>().Emit( 1.0f );
	}

	private void PowerUpTrigger( Collider collider )
	{
		AchievementManager.Instance.ReportIncrementalProgress(EAchivement.USE_40_POWERUPS, 1);
		PowerUp pickedPowerUp = collider.gameObject.GetComponent<PowerUp>();
		// The power-up's name, stat dictionary and duration are copied into a new Buff, which is
		// applied to GameManager.player rather than to cachedHero.
		Buff buff = ScriptableObject.CreateInstance<Buff>();
		buff.nameStr = pickedPowerUp.nameStr;
		buff.statsToBuffDict = pickedPowerUp.GetBuffDict();
		buff.Initialize( pickedPowerUp.duration );

		// Apply
		GameManager.player.ApplyBuff( buff );

		// Only these two names have visual effects; other power-ups apply their buff without one.
		if( pickedPowerUp.nameStr == "MovementSpeed" ) cachedHero.heroEffects.ActivateSpeedPowerupEffects();
		else if( pickedPowerUp.nameStr == "WeaponDamage" ) cachedHero.heroEffects.ActivateDoubleDamageEffects();

		// Play animation
		collider.gameObject.GetComponent<PowerUp>().GrabAnimation();

		//Play Sound effect
		AudioManager.PlaySFX( "SFX_RDMRS_Picking up Something V2", this.gameObject, 1.0f, 1.0f, 0, false );
	}
}
