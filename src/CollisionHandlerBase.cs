using UnityEngine;

/// <summary>
/// Takes what touches a character: bullets (through BulletManager) and triggers. Entering a
/// trigger tagged X sends "XTrigger" with its collider to this object, so a subclass handles a
/// pickup in a private method of that name (WeaponPickupTrigger, ScorePickupTrigger, ...).
/// </summary>
public class CollisionHandlerBase : OptimizedGameObject
{
	/// <summary>
	/// By default the character on this object takes the bullet, which is spent on it.
	/// </summary>
	public virtual void BulletHit( Bullet bullet )
	{
		CharacterBase character = GetComponent<CharacterBase>();
		if( character == null || character.IsDead() || bullet.distanceTravelled >= bullet.maxDistance )
		{
			return;
		}
		bullet.distanceTravelled = bullet.maxDistance;
		character.ApplyDamage( bullet );
	}

	void OnTriggerEnter( Collider other )
	{
		if( !other.CompareTag( "Untagged" ) )
		{
			SendMessage( other.tag + "Trigger", other, SendMessageOptions.DontRequireReceiver );
		}
	}
}
