using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds one PrefabPool per prefab. Pools are looked up by comparing the prefab with ==, so each
/// prefab object maps to a single pool.
/// </summary>
public class SpawnPool
{
    List<PrefabPool> prefabPools = new List<PrefabPool>();
    public SpawnPool()
    {
    }

    /// <summary>
    /// Linear search. Returns null when no pool has been made for this prefab yet.
    /// </summary>
    PrefabPool GetPrefabPoolForPrefab(GameObject prefab)
    {
        foreach (PrefabPool prefabPool in prefabPools)
        {
            if(prefabPool.Prefab == prefab)
            {
                return prefabPool;
            }
        }

        return null;
    }

    /// <summary>
    /// Creates the pool on first use and then asks it to allocate count instances.
    /// </summary>
    public void AllocateInstancesForPrefab(GameObject prefab, int count)
    {
        //try get the prefab pool for a specific prefab
        PrefabPool prefabPool = GetPrefabPoolForPrefab(prefab);

        //if not initialized yet
        if(prefabPool == null)
        {
            //crreate the prefab pool
            prefabPool = new PrefabPool(prefab);
            prefabPools.Add(prefabPool);
        }

        //allcoate some instances for prefab pool
        prefabPool.AllocateInstances(count);
    }

    public int InstancesForPrefab(GameObject prefab)
    {
        //try get the prefab pool for a specific prefab
        PrefabPool prefabPool = GetPrefabPoolForPrefab(prefab);

        //return the number of allocated instances
        if(prefabPool != null)
        {
            return prefabPool.AllocatedInstances;
        }

        return 0;
    }

    /// <summary>
    /// Precondition: AllocateInstancesForPrefab must already have run for this prefab, because the
    /// lookup result is used without a null check.
    /// </summary>
    public PoolManaged Spawn(GameObject prefab)
    {
        //get the prefab pool for a specific prefab
        PrefabPool prefabPool = GetPrefabPoolForPrefab(prefab);

        //spawn the prefab from the pool
        return prefabPool.Spawn();
    }

    /// <summary>
    /// Empties each pool before dropping the list.
    /// </summary>
    public void Clear()
    {
        foreach (PrefabPool prefabPool in prefabPools)
        {
            prefabPool.Clear();
        }
        prefabPools.Clear();
    }
}
