/*
 * Describes one projectile: damage, arc, range, knockback and effects are set on the prefab, while
 * speed, positions, distance travelled and owner are runtime values kept out of serialization.
 */
using UnityEngine;

public class Bullet : OptimizedGameObject
{
	public int                  damage              = 1;
	public float                parabola            = 0.0f;
	
	public float                maxDistance         = 0.0f;
	
	public float                impactKnockback     = 0.0f;

	public bool					buletIsFire         = false;
	
	public ParticleSystem       shotEffect          = null;
	public PoolManaged          prefabToSpawnAtEnd  = null;

	[System.NonSerialized]
	public float                speed               = 1.0f;

	[System.NonSerialized]
	public Vector3              lastPosition        = Vector3.zero;
	[System.NonSerialized]
	public Vector3              hitPoint            = Vector3.zero;

	/// <summary>
	/// Once this reaches maxDistance the bullet is spent; HeroCollisionHandler.BulletHit sets it
	/// there so a bullet damages only once.
	/// </summary>
	[System.NonSerialized]
	public float                distanceTravelled   = 0.0f;

	[System.NonSerialized]
	public CharacterBase        characterOwner      = null;
}
