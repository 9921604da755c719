using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inactive copies of one prefab, handed out by Spawn and taken back by Despawn. Each copy knows its
/// pool through PoolManaged.prefabPool, and the pool grows by one when Spawn finds none free.
/// </summary>
public class PrefabPool {
	GameObject prefab;
	List<PoolManaged> instances = new List<PoolManaged>();
	List<PoolManaged> freeInstances = new List<PoolManaged>();

	public PrefabPool(GameObject prefab) {
		this.prefab = prefab;
	}

	public GameObject Prefab {
		get { return prefab; }
	}

	public int AllocatedInstances {
		get { return instances.Count; }
	}

	/// <summary>
	/// Makes count more copies. Each is deactivated, told its pool and has its instantiateDelegate run.
	/// </summary>
	public void AllocateInstances(int count) {
		for (int i = 0; i < count; i++) {
			GameObject go = (GameObject)Object.Instantiate(prefab);
			go.SetActive(false);
			PoolManaged instance = go.GetComponent<PoolManaged>();
			instance.prefabPool = this;
			instances.Add(instance);
			freeInstances.Add(instance);
			if (instance.instantiateDelegate != null) {
				instance.instantiateDelegate();
			}
		}
	}

	/// <summary>
	/// Activates a free copy (its Awake runs on the first activation) and then runs its spawnDelegate.
	/// </summary>
	public PoolManaged Spawn() {
		// Copies destroyed with their scene are forgotten.
		instances.RemoveAll(x => x == null);
		freeInstances.RemoveAll(x => x == null);
		if (freeInstances.Count == 0) {
			AllocateInstances(1);
		}

		PoolManaged instance = freeInstances[freeInstances.Count - 1];
		freeInstances.RemoveAt(freeInstances.Count - 1);
		instance.gameObject.SetActive(true);
		if (instance.spawnDelegate != null) {
			instance.spawnDelegate();
		}
		return instance;
	}

	/// <summary>
	/// Runs the despawnDelegate and deactivates the copy. A copy already free is left as it is.
	/// </summary>
	public void Despawn(PoolManaged instance) {
		if (freeInstances.Contains(instance)) {
			return;
		}
		if (instance.despawnDelegate != null) {
			instance.despawnDelegate();
		}
		instance.gameObject.SetActive(false);
		freeInstances.Add(instance);
	}

	/// <summary>
	/// Destroys every copy still alive and empties the pool.
	/// </summary>
	public void Clear() {
		foreach (PoolManaged instance in instances) {
			if (instance != null) {
				Object.Destroy(instance.gameObject);
			}
		}
		instances.Clear();
		freeInstances.Clear();
	}
}
