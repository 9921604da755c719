/*
 * Pooled-object component; Despawn hands it back through prefabPool, which is not serialized, so
 * it must be set at runtime first.
 */
using UnityEngine;

public class PoolManaged : OptimizedGameObject
{
    
    public string poolName = "Default";
    public int instanceCount = 1;

    public SimpleDelegate instantiateDelegate;
    public SimpleDelegate spawnDelegate;
    public SimpleDelegate despawnDelegate;

    [System.NonSerialized] public PrefabPool prefabPool;
    [System.NonSerialized] public GameObject spawner;

    public void Despawn()
    {
        prefabPool.Despawn(this);
    }
}
