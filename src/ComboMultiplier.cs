/*
 * Keeps a combo multiplier that rises with each LevelUp call and drops one step whenever its
 * countdown runs out, and broadcasts the multiplier and the fraction of countdown left for the
 * interface. Each step up shortens the countdown by durationDecrease down to minDuration, and each
 * step down lengthens it again up to maxDuration. Update counts down only while a combo is active.
 */
using UnityEngine;

public class ComboMultiplier : MonoBehaviour {
	
	public float minMultiplier;
	public float multiplierIncrease;
	public float maxMultiplier;
	public float maxDuration;
	public float durationDecrease;
	public float minDuration;
	
	private float currentMultiplier;
	private float remainingDuration;
	private float currentDuration;
	private int durationOverflow;
	private bool comboActive;
	
	void Awake(){
		currentDuration = maxDuration;
		currentMultiplier = minMultiplier;
		durationOverflow = 0;
	}
	
	void Update(){
		if(comboActive){
			UpdateMultiplier();
		}
	}
	
	public float GetCurrentMultiplier(){
		return currentMultiplier;
	}
	public float GetCurrentDurationPercentage(){
		return remainingDuration / currentDuration;
	}
	
	public void LevelUp(){
		if(comboActive == false){
			comboActive = true;			
			MultiplierUp();
			ResetDuration();
		}
		else{
			// At maxMultiplier a call only refills the countdown and leaves the multiplier and
			// duration unchanged.
			if(currentMultiplier < maxMultiplier){
				DurationDown();
				MultiplierUp();
				ResetDuration();
			}
			else{
				ResetDuration();
			}
		}
	}
	private void LevelDown(){
		MultiplierDown();
		DurationUp();
		ResetDuration();
		// With minMultiplier 1 and multiplierIncrease 0.5, one LevelDown from 1.5 gives 1 and ends
		// the combo, so the countdown stops.
		if(currentMultiplier <= minMultiplier){
			comboActive = false;
		}
	}
	
	private void UpdateMultiplier(){
		remainingDuration -= Time.deltaTime;
		// Steps down one frame early, as soon as less than one frame's time is left.
		if(remainingDuration <= Time.deltaTime){
			LevelDown();
		}
		EventManager<float>.Broadcast(GAME_EVENTS.INTERFACE_COMBO_UPDATED, GetCurrentDurationPercentage());
	}
	
	private void MultiplierDown(){
		currentMultiplier -= multiplierIncrease;
		EventManager<float, bool>.Broadcast(GAME_EVENTS.INTERFACE_MULTIPLIER_UPDATED, GetCurrentMultiplier(), false);
	}
	private void MultiplierUp(){
		currentMultiplier += multiplierIncrease;
		EventManager<float, bool>.Broadcast(GAME_EVENTS.INTERFACE_MULTIPLIER_UPDATED, GetCurrentMultiplier(), true);
	}
	
	private void DurationUp(){
		if(durationOverflow > 0){
			durationOverflow--;
		}
		else{
			currentDuration += durationDecrease;
			if(currentDuration > maxDuration){
				currentDuration = maxDuration;
			}
		}
	}
	
	private void DurationDown(){
		currentDuration -= durationDecrease;
		if(currentDuration < minDuration){
			// durationOverflow counts the steps cut off by the floor, and DurationUp spends them
			// first; e.g. min 2, current 2.5, decrease 1 clamps to 2 with overflow 1, so the next
			// DurationUp only clears the overflow and stays at 2.
			durationOverflow++;
			currentDuration = minDuration;
		}
	}
	
	private void ResetDuration(){
		remainingDuration = currentDuration;
	}
}
