/*
 * Counts down missionTimerSeconds once activated and broadcasts the time left each frame. At zero
 * it deactivates, broadcasts GAMEPLAY_PLAYER_KILLED and ends the game as a win or a loss, as
 * onObjectiveComplete says.
 */
using UnityEngine;

public class TimeObjective : ObjectiveBase {
	
	public int missionTimerSeconds;
	
	private float remainingMissionTime;
	
	private void Awake(){
		objectiveType = ObjectiveBase.EObjectiveType.TIMER;
	}

	public override void ActivateObjective(){
		// Each activation restarts the countdown from the full time.
		remainingMissionTime = missionTimerSeconds;
		base.ActivateObjective();
	}

	private void Update(){
		if(objectiveActive == false){
			return;
		}
		// Broadcasts every frame; the last one sends 0, never a negative time.
		remainingMissionTime = Mathf.Max(remainingMissionTime - Time.deltaTime, 0);
		EventManager<float>.Broadcast(GAME_EVENTS.INTERFACE_MISSION_TIMER_UPDATED, remainingMissionTime);
		if(remainingMissionTime <= 0){
			objectiveActive = false;
			EventManager.Broadcast(GAME_EVENTS.GAMEPLAY_PLAYER_KILLED);
			if(onObjectiveComplete == EObjectiveCompletedResult.WIN_GAME){
				GameManager.Instance.EndGame(true);
			}
			else{
				GameManager.Instance.EndGame(false);
			}
		}
	}
}
