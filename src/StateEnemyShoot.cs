/*
 * Enemy state that aims at the player and fires in bursts. The weapon's fire callback counts
 * shots, and after maxContinousShoots it disables fire and then, with even odds, either starts a
 * shootingPause timer or switches to Strafe. When that timer runs out, OnUpdate re-enables fire
 * and picks a new aim error. Losing sight, going off screen or leaving weapon range sends the
 * enemy back to Pursue.
 */
using UnityEngine;

public class StateEnemyShoot : EnemyStateBase {

	private int shootCount = 0;
	private float reactivateWeaponTimer;
	private float accuracyOffset = 0;
	
	public StateEnemyShoot(EnemyBase enemy){
		this.enemy = enemy;
	}
	
	public override void OnEnter(){
		shootCount = 0;
		enemy.currentWeapon.fireDelegate += FireDelegate;
	}
	public override void OnUpdate(){
		reactivateWeaponTimer -= Time.deltaTime;
		// The IsFireEnabled check keeps the reset from repeating every frame while the timer stays
		// below zero.
		if(reactivateWeaponTimer <= 0 && !enemy.currentWeapon.IsFireEnabled()){
			shootCount = 0;
			enemy.currentWeapon.SetFireEnabled(true);
			
			// Random.Range(-1, 1) returns -1 or 0, and Mathf.Sign(0) is 1, so the aim is off by
			// -10 or +10 degrees.
			accuracyOffset = Mathf.Sign(Random.Range(-1, 1)) * 10;
			// When the roll passes the accuracy check, the offset drops to zero and the enemy aims
			// straight at the player.
			if(Random.value * enemy.skills.accuracyCurve.Evaluate(enemy.cachedFSM.currentState.time) < enemy.skills.accuracy){
				accuracyOffset *= 0;
			}
		}
		
		if(!enemy.IsVisionClearTo(GameManager.player.cachedTransform)){
			enemy.cachedFSM.SetState("Pursue", false);
			return;
		}
		if(enemy.IsOffScreen()){
			enemy.cachedFSM.SetState("Pursue", false);
			return;
		}
		float d = Vector3.Distance(enemy.cachedTransform.position, GameManager.player.transform.position);
		if(d > enemy.currentWeapon.range){
			enemy.cachedFSM.SetState("Pursue", false);
			return;
		}
		PointToPlayer();
	}
	public override void OnExit(){
		// Unsubscribing here stops shots fired in other states from counting toward this burst.
		enemy.currentWeapon.fireDelegate -= FireDelegate;
		enemy.currentWeapon.SetFireEnabled(false);
	}
	
	private void PointToPlayer(){
		Vector3 dirToPlayer = GameManager.player.cachedTransform.position - enemy.cachedTransform.position;
		dirToPlayer = Quaternion.Euler(0, accuracyOffset, 0) * dirToPlayer;
		enemy.SetTargetDir(dirToPlayer);
	}
	private void FireDelegate(){
		shootCount++;
		if(shootCount >= enemy.skills.maxContinousShoots){
			enemy.currentWeapon.SetFireEnabled(false);
			
			if(Random.Range(0,100) < 50){
				reactivateWeaponTimer = enemy.skills.shootingPause;
			}
			else{
				enemy.cachedFSM.SetState("Strafe", false);
			}
		}
	}
}
