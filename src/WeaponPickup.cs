using UnityEngine;

/// <summary>
/// A weapon lying in the level. Its weapon comes fresh from the weapon's pool when picked up.
/// </summary>
public class WeaponPickup : MonoBehaviour
{
	public GameObject weaponPrefab;

	public Weapon GetWeapon()
	{
		PoolManaged prefab = weaponPrefab.GetComponent<PoolManaged>();
		PoolManager.InitializePoolAndIntancesForPrefab(prefab);
		return PoolManager.Pools[prefab.poolName].Spawn(weaponPrefab).GetComponent<Weapon>();
	}
}
