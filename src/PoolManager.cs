/*
 * Keeps named SpawnPools in a static dictionary shared by every PoolManager, alongside the
 * Inspector list of pooled prefabs. InitializePoolAndIntancesForPrefab creates the prefab's named
 * pool on demand and fills it once with the prefab's instanceCount. DespawnList returns the active
 * instances and empties the caller's list. The dictionary is cleared on quit and again on destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolManager : MonoSingleton<PoolManager>
{
    public PoolManaged[] prefabs;

    private Transform _cachedTransform;

    public Transform cachedTransform
    {
        get
        {
            // Looked up on first use and reused afterwards.
            if(_cachedTransform == null)
            {
                _cachedTransform = GetComponent<Transform>();
            }
            return _cachedTransform;
        }
    }

    static Dictionary<string, SpawnPool> poolsDictionary = new Dictionary<string, SpawnPool>();
    public static Dictionary<string, SpawnPool> Pools
    {
        get
        {
            return poolsDictionary;
        }
    }

    private void OnApplicationQuit()
    {
        Clear();
    }

    public static void InitializePoolAndIntancesForPrefab(PoolManaged prefab)
    {
        //if the pools dictionary does not contains a pool for the prefab pool name then create a new pool
        if (!Pools.ContainsKey(prefab.poolName))
        {   
            CreatePool(prefab.poolName);
        }

        //if the pool dictionary for the prefab pool name does not contains any intances of the prefab, then allocate the required amount of instanes
        if (Pools[prefab.poolName].InstancesForPrefab(prefab.gameObject) == 0)
        {
            Pools[prefab.poolName].AllocateInstancesForPrefab(prefab.gameObject, prefab.instanceCount);
        }

    }

    public static PoolManaged FindPrefabWithName(string name)
    {
        foreach (PoolManaged prefab in MonoSingleton<PoolManager>.Instance.prefabs)
        {
            // Compares against the object name; the first match wins, and no match returns null.
            if(prefab.name == name)
            {
                return prefab;
            }
        }
        return null;
    }

    public static SpawnPool CreatePool(string poolName)
    {
        SpawnPool pool;

        // Returns the existing pool for a known name, so calling this twice never adds a duplicate
        // key.
        if(poolsDictionary.ContainsKey(poolName))
        {
            pool = poolsDictionary[poolName];
        }
        else
        {
            pool = new SpawnPool();
            poolsDictionary.Add(poolName, pool);
        }
        
        return pool;
    }

    public static void DespawnList(List<PoolManaged> despawnList)
    {
        foreach (PoolManaged instance in despawnList)
        {
            // Inactive instances are skipped, but the whole list is still cleared afterwards.
            if (instance.gameObject.activeSelf)
            {
                instance.Despawn();
            }

        }
        despawnList.Clear();
    }

    void Clear()
    {
        foreach (KeyValuePair<string, SpawnPool> poolEntry in poolsDictionary)
        {
            poolEntry.Value.Clear();
        }
        // On quit, OnApplicationQuit runs before OnDestroy, so the second call finds the
        // dictionary already empty.
        poolsDictionary.Clear();
    }

    void OnDestroy()
    {
        Clear();
    }
}
