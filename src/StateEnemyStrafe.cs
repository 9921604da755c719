/*
 * Enemy state that sidesteps around the player. On entry it picks a point at the same distance
 * from the player, RELOCATION_ANGLE degrees to one side, and plays the left or right strafe
 * animation for the weapon's handling type. Each frame it moves toward that point at skills.speed
 * scaled by speedCurve, and after DURATION seconds it goes back to Shoot.
 */
using UnityEngine;

public class StateEnemyStrafe : EnemyStateBase {
	
	private const float DURATION = 0.75f;
	private const float RELOCATION_ANGLE = 10;
	
	private float speed = 0;
	
	private Vector3 endPosition;
	private static AnimationCurve speedCurve = new AnimationCurve(	new Keyframe(0,0), 
																	new Keyframe(0.5f, 0.5f), 
																	new Keyframe(1.5f, 0.5f), 
																	new Keyframe(2, 0));
	
	public StateEnemyStrafe(EnemyBase enemy){
		this.enemy = enemy;
	}
 	public override void OnEnter(){
		float d = Vector3.Distance(enemy.cachedTransform.position, GameManager.player.cachedTransform.position);
		float angleToEnemy = DorveroTools.GetAngleXZ(GameManager.player.cachedTransform.position, enemy.cachedTransform.position);
		// The -1 or 0 from Random.Range gives a sign of -1 or 1, so each side is picked half the
		// time.
		float a = Mathf.Sign(Random.Range(-1, 1)) * RELOCATION_ANGLE;
		// The end point lies on the circle of radius d around the player, turned by the offset from
		// the player-to-enemy angle.
		SphereVector vectorToEndPosition = new SphereVector(d, 0, angleToEnemy + a);
		endPosition = GameManager.player.cachedTransform.position + (Vector3)vectorToEndPosition;
			
		string prefix = enemy.currentWeapon.handlingType.ToString() + "Strafe";
		// A positive offset plays the Left animation, and a negative one plays Right.
		if(a > 0){
			enemy.cachedFSM.States["Strafe"].AssignAnimationState(enemy.cachedAnimation[prefix + "Left"], 1.0f, 0.3f, false);
		} 
		else {
			enemy.cachedFSM.States["Strafe"].AssignAnimationState(enemy.cachedAnimation[prefix + "Right"], 1.0f, 0.3f, false);
		}
	}
	public override void OnUpdate(){
		// The curve climbs from 0 at 0 s to 0.5 at 0.5 s and then stays flat, so at DURATION 0.75
		// s the speed factor is 0.5.
		speed = enemy.skills.speed * speedCurve.Evaluate(enemy.cachedFSM.currentState.time);
		// The direction is normalised each frame, so the speed sets how far the enemy moves, not
		// the distance left.
		Vector3 d = (endPosition - enemy.cachedTransform.position).normalized;
		d *= speed;
		enemy.characterController.SimpleMove(d);
		if(enemy.cachedFSM.currentState.time >= DURATION){
			enemy.cachedFSM.SetState("Shoot", false);
		}
	}
	public override void OnExit(){
		
	}
}
