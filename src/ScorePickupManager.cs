using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Decides at level start which kills drop a score pickup, drops them, and counts how many the
/// player collects; GameManager turns the share collected into stars.
/// </summary>
public class ScorePickupManager : MonoSingleton<ScorePickupManager>
{
	private List<bool> dropChanceList = new List<bool>();
	private int killCount;
	private int droppedPickups;
	private int collectedPickups;

	void OnEnable()
	{
		EventManager<EnemyBase>.AddListener(GAME_EVENTS.GAMEPLAY_ENEMY_KILLED, OnEnemyKilled);
		EventManager<int>.AddListener(GAME_EVENTS.GAMEPLAY_SCORE_COLLECTED, OnScoreCollected);
	}

	void OnDisable()
	{
		EventManager<EnemyBase>.RemoveListener(GAME_EVENTS.GAMEPLAY_ENEMY_KILLED, OnEnemyKilled);
		EventManager<int>.RemoveListener(GAME_EVENTS.GAMEPLAY_SCORE_COLLECTED, OnScoreCollected);
	}

	/// <summary>
	/// One entry per enemy of the level, in kill order. Exactly chance × totalEnemies of them
	/// (rounded) drop, shuffled: 10 enemies at 0.5 always give 5 pickups.
	/// </summary>
	public void GenerateDropChanceList(int totalEnemies, float chance)
	{
		dropChanceList.Clear();
		killCount = 0;
		droppedPickups = 0;
		collectedPickups = 0;

		int drops = (int)(totalEnemies * chance + 0.5f);
		for (int i = 0; i < totalEnemies; i++)
		{
			dropChanceList.Add(i < drops);
		}
		for (int i = dropChanceList.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			bool swap = dropChanceList[i];
			dropChanceList[i] = dropChanceList[j];
			dropChanceList[j] = swap;
		}
	}

	/// <summary>
	/// Share of the dropped pickups collected, 0 to 1; 0 when none dropped.
	/// </summary>
	public float GetPercentageCollected()
	{
		if (droppedPickups == 0)
		{
			return 0f;
		}
		return (float)collectedPickups / droppedPickups;
	}

	private void OnEnemyKilled(EnemyBase enemy)
	{
		bool drop = killCount < dropChanceList.Count && dropChanceList[killCount];
		killCount++;
		if (drop && enemy.scorePickupPrefab != null)
		{
			PoolManager.InitializePoolAndIntancesForPrefab(enemy.scorePickupPrefab);
			PoolManaged pickup = PoolManager.Pools[enemy.scorePickupPrefab.poolName].Spawn(enemy.scorePickupPrefab.gameObject);
			pickup.cachedTransform.position = enemy.cachedTransform.position;
			droppedPickups++;
		}
	}

	private void OnScoreCollected(int amount)
	{
		collectedPickups += amount;
	}
}
