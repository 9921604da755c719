/*
 * Base for objectives. Start activates those already flagged active, and activation tells the HUD
 * which objective type to show. Both subclasses set that type in their Awake.
 */
using UnityEngine;

public class ObjectiveBase : MonoBehaviour {
	
	public bool objectiveActive;
	public EObjectiveCompletedResult onObjectiveComplete;
	
	protected EObjectiveType objectiveType;
	
	private bool objectiveCompleted;
	
	void Start(){
		if(objectiveActive){
			ActivateObjective();
		}
	}
	
	public virtual void ActivateObjective(){
		EventManager<EObjectiveType>.Broadcast(GAME_EVENTS.INTERFACE_ACTIVATE_OBJECTIVE_HUD, objectiveType);
	}
	
	public enum EObjectiveType{
		TIMER,
		ENEMY_KILLS
	}
	public enum EObjectiveCompletedResult{
		WIN_GAME,
		LOSE_GAME
	}
}
