/*
 * Counts enemy kills reported through GAMEPLAY_ENEMY_KILLED while the objective is active,
 * broadcasts how many kills remain, and wins the game once targetKills is reached.
 */
using UnityEngine;

public class EnemiesKilledObjective : ObjectiveBase {

	public int targetKills;
	
	private int currentKills;
	
	public override void ActivateObjective(){
		Debug.Log("asdjfklajfdlks");
		base.ActivateObjective();
		EventManager<int>.Broadcast(GAME_EVENTS.INTERFACE_ENEMY_KILLED_COUNT_UPDATED, targetKills - currentKills);
	}

	private void Awake(){
		objectiveType = ObjectiveBase.EObjectiveType.ENEMY_KILLS;
	}
	
	private void OnEnable(){
		// The listener is attached whenever the component is enabled, so kills before activation
		// arrive but are ignored.
		EventManager<EnemyBase>.AddListener( GAME_EVENTS.GAMEPLAY_ENEMY_KILLED, OnEnemyKilled );
	}
	private void OnDisable(){
		EventManager<EnemyBase>.RemoveListener( GAME_EVENTS.GAMEPLAY_ENEMY_KILLED, OnEnemyKilled );
	}
	
	private void OnEnemyKilled(EnemyBase enemy){
		if(objectiveActive == false){ return;}
		currentKills++;
		EventManager<int>.Broadcast(GAME_EVENTS.INTERFACE_ENEMY_KILLED_COUNT_UPDATED, targetKills - currentKills);
		// Deactivates at the target so that later kills neither count nor end the game again.
		if(currentKills >= targetKills){
			objectiveActive = false;
			GameManager.Instance.EndGame(true);
		}
	}
}
