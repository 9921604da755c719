using UnityEngine;

/// <summary>
/// Walks straight at the player until the player is in weapon range, in view and the enemy is on
/// screen, then hands over to Shoot.
/// </summary>
public class StateEnemyPursue : EnemyStateBase {

	/// <summary>
	/// Shoot gives up beyond the full range, so Pursue closes in to 80% of it first; otherwise a
	/// player stepping back would flip the two states every frame.
	/// </summary>
	private const float RANGE_MARGIN = 0.8f;

	public StateEnemyPursue(EnemyBase enemy){
		this.enemy = enemy;
	}

	public override void OnUpdate(){
		Transform player = GameManager.player.cachedTransform;
		float d = Vector3.Distance(enemy.cachedTransform.position, player.position);
		if(d < enemy.currentWeapon.range * RANGE_MARGIN && !enemy.IsOffScreen() && enemy.IsVisionClearTo(player)){
			enemy.cachedFSM.SetState("Shoot", false);
			return;
		}
		Vector3 dirToPlayer = player.position - enemy.cachedTransform.position;
		dirToPlayer.y = 0;
		enemy.SetTargetDir(dirToPlayer);
		enemy.characterController.SimpleMove(dirToPlayer.normalized * enemy.skills.speed * enemy.movementSpeedMultiplier);
	}
}
