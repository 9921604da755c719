/*
 * Moves every registered bullet forward each frame, sweeps the segment it covered for hits, and
 * despawns bullets that have reached their maximum distance. Bullets enter through AddBullet. They
 * leave only through bulletsToDespawn, which Update fills during the foreach and drains
 * afterwards, because removing from activeBullets inside the foreach would throw. Before
 * despawning, a bullet's end prefab, if it has one, is spawned at its position. Any Explosion on
 * that prefab takes the bullet's owner.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletManager : MonoSingleton<BulletManager> {

	private static string bulletHitSFXName = "Punch_Boxing_BodyHit01";
	private static AnimationCurve parabola = new AnimationCurve(new Keyframe[] {new Keyframe(0,0,2,2), new Keyframe(0.5f, 1), new Keyframe(1, 0, -2, -2)});
	
	private float distance;
	private List<Bullet> activeBullets = new List<Bullet>();
	private List<Bullet> bulletsToDespawn = new List<Bullet>();
	
	private void Update() {
		foreach(Bullet bullet in activeBullets) {
			// Example: speed 50 and deltaTime 0.02 move the bullet 1 unit this frame. A bullet
			// that CheckBulletCollisions stops is queued on the next frame, not this one.
			if(bullet.distanceTravelled < bullet.maxDistance) {
				bullet.lastPosition = bullet.cachedTransform.position;
				distance = Time.deltaTime * bullet.speed;
				bullet.distanceTravelled += distance;
				bullet.cachedTransform.Translate(Vector3.forward * distance);
				CheckBulletCollisions(bullet);
			}
			else {
				bulletsToDespawn.Add(bullet);
			}
		}

		for(int i=0; i<bulletsToDespawn.Count; i++) {
			if(bulletsToDespawn[i].prefabToSpawnAtEnd != null) {
				SpawnBulletEndPrefab(bulletsToDespawn[i]);
			}

			activeBullets.Remove(bulletsToDespawn[i]);
			bulletsToDespawn[i].cachedPoolManaged.Despawn();
		}

		bulletsToDespawn.Clear();
	}

	private void SpawnBulletEndPrefab(Bullet bullet) {
		PoolManaged prefab = bullet.prefabToSpawnAtEnd;
		// The pool is chosen by the prefab's own poolName.
		PoolManaged spawn = PoolManager.Pools[prefab.poolName].Spawn(prefab.gameObject);
		spawn.cachedTransform.position = bullet.cachedTransform.position;
		Explosion explosion = spawn.GetComponent<Explosion>();
		if(explosion != null) {
			explosion.characterOwner = bullet.characterOwner;
		}
	}
	
	public void AddBullet(Bullet bullet) {
		activeBullets.Add(bullet);
	}
	
	/// <summary>
	/// Casts from the previous position to the current one, so a fast bullet cannot pass through a
	/// collider between frames. The hits on the segment are handled nearest first, up to the first
	/// wall, so nothing behind a wall is struck.
	/// </summary>
	private void CheckBulletCollisions(Bullet bullet) {
		float distance = Vector3.Distance(bullet.lastPosition, bullet.cachedTransform.position);
		Vector3 direction = bullet.cachedTransform.position - bullet.lastPosition;
		RaycastHit[] hits = Physics.RaycastAll(bullet.lastPosition, direction, distance);
		// RaycastAll gives its hits in no set order.
		System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
		for(int i=0; i<hits.Length; i++) {
			// The shooter's own collider is ignored so a bullet cannot hit whoever fired it.
			if(hits[i].collider.gameObject != bullet.characterOwner.gameObject) {
				CollisionHandlerBase collisionHandler = hits[i].collider.GetComponent<CollisionHandlerBase>();
				bullet.hitPoint = hits[i].point;
				if(collisionHandler != null) {
					// Hitting a handler does not end the loop, so one bullet can strike several
					// targets on its segment. The sound plays at the bullet's current position
					// rather than at the hit point.
					collisionHandler.BulletHit(bullet);
					AudioManager.PlaySFXAtPoint(bulletHitSFXName, bullet.cachedTransform.position, 1f, Random.Range(0.7f, 1.3f), 0f);
				}
				else if(hits[i].collider.CompareTag("Wall") || hits[i].collider.CompareTag("BlockBullets")) {
					// Setting the distance to the maximum makes the next Update queue the bullet
					// for despawn.
					bullet.distanceTravelled = bullet.maxDistance;
					break;
				}
			}
		}
	}
}
