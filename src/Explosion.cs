/*
 * Pooled explosion that, 0.1 seconds after the pool's spawn callback fires, broadcasts itself as
 * an explosion event and plays a grenade sound.
 */
using UnityEngine;

public class Explosion : OptimizedGameObject {

	[System.NonSerialized]
	public CharacterBase characterOwner;
	
	public float radius = 1;
	public int damage = 1;
	public int impactKnockback = 1;
	
	private void Awake() {
		cachedPoolManaged.spawnDelegate = SpawnDelegate;
	}
	
	void OnDrawGizmos () {
		Gizmos.DrawWireSphere( cachedTransform.position, radius );
	}
	
	private void SpawnDelegate() {
		// Invoke finds the method by name, so renaming it silently breaks the delayed call.
		Invoke( "BroadcastMessage", 0.1f );			
	}
	
	private void BroadcastMessage() {
		EventManager<Explosion>.Broadcast( GAME_EVENTS.GAMEPLAY_EXPLOSION, this, MessengerMode.DONT_REQUIRE_LISTENER );
		AudioManager.PlaySFX( "SFX_RDMRS_Grenade Exploding V3", gameObject );
	}

}
