using UnityEngine;

/// <summary>
/// A skull dropped by a killed enemy; the hero collects its value on touch.
/// </summary>
public class ScorePickup : OptimizedGameObject
{
	public int value = 10;

	void Awake()
	{
		cachedPoolManaged.spawnDelegate = OnSpawn;
	}

	/// <summary>
	/// A pooled pickup may come back still carrying the magnet's pull, so it starts at rest.
	/// </summary>
	private void OnSpawn()
	{
		Rigidbody body = GetComponent<Rigidbody>();
		if (body != null)
		{
			body.velocity = Vector3.zero;
			body.useGravity = true;
		}
	}

	public int GetValue()
	{
		return value;
	}
}
