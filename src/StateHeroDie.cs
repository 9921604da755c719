/*
 * Runs the hero's death. Entering stops firing, plays a random dying animation and sound and
 * broadcasts the kill. Updating fades the blob shadow and clears the FSM state when the animation
 * ends. Exiting ends the game.
 */
using UnityEngine;

public class StateHeroDie : StateHeroBase
{
	public StateHeroDie( Hero hero )
	{
		this.hero = hero;
	}

	static string[] dyingSFXNames = new string[] { "SFX_RDMRS_Player dying V2"
												 };

	private static UniqueRandomSequence dyingAnimationIndex = new UniqueRandomSequence( 5, false );
	private static UniqueRandomSequence dyingSFXIndex = new UniqueRandomSequence( dyingSFXNames.Length, false );

	public override void OnEnter()
	{
		hero.currentWeapon.SetFireEnabled(false);
		// The index is shifted by one and padded to two digits, so a nextValue of 2 selects
		// "Dying03".
		string animationName = string.Format("Dying{0:00}", dyingAnimationIndex.nextValue + 1);

		hero.cachedFSM.States["Die"].AssignAnimationState(hero.cachedAnimation[animationName], 1.0f, 0.3f, false);
		AudioManager.PlaySFX(dyingSFXNames[dyingSFXIndex.nextValue], hero.gameObject, 1.0f, Random.Range(0.9f, 1.1f), 0, false);

		// Let others know the player was killed
		EventManager.Broadcast(GAME_EVENTS.GAMEPLAY_PLAYER_KILLED);

		Debug.Log( "Duration " + hero.cachedFSM.States[ "Die" ].animationLength);
	}
	public override void OnUpdate()
	{
		// The shadow intensity falls by one per second of state time and reaches 0 after one
		// second.
		hero.blobShadowIntensity = 1.0f - hero.cachedFSM.currentState.time;
		if (hero.cachedFSM.currentState.time >= hero.cachedFSM.currentState.animationState.length)
		{
			hero.cachedFSM.SetState(null, false);
		}
	}
	public override void OnExit()
	{
		Debug.Log( "Exiting die " + hero.cachedFSM.currentState.time );
		GameManager.Instance.EndGame(false);
   }
};
