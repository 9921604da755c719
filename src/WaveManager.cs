using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the level's waves from its LevelSpawnData: each wave's elements come from their pools at
/// the spawn points, a cleared wave brings the next after a pause, and the last one ends the game
/// as a win. Nothing moves on while the player is dead.
/// </summary>
public class WaveManager : MonoSingleton<WaveManager>
{
	public LevelSpawnData levelSpawnData;
	public Transform[] spawnPoints = new Transform[0];
	public float timeBetweenWaves = 2f;
	public float endGameDelay = 2f;

	/// <summary>
	/// Set by the hero when it takes a health pack; the no-health-pack run starts over then.
	/// </summary>
	[System.NonSerialized]
	public bool healthPackUsed;

	private List<EnemyBase> aliveEnemies = new List<EnemyBase>();
	private int currentWave;
	private bool waveInProgress;
	private bool playerKilled;
	private bool levelCleared;
	private float nextWaveTimer;
	private int spawnPointIndex;
	private int wavesWithoutHealthPack;

	void OnEnable()
	{
		EventManager.AddListener(GAME_EVENTS.GAMEPLAY_PLAYER_KILLED, OnPlayerKilled);
		EventManager.AddListener(GAME_EVENTS.GAMEPLAY_PLAYER_REVIVED, OnPlayerRevived);
	}

	void OnDisable()
	{
		EventManager.RemoveListener(GAME_EVENTS.GAMEPLAY_PLAYER_KILLED, OnPlayerKilled);
		EventManager.RemoveListener(GAME_EVENTS.GAMEPLAY_PLAYER_REVIVED, OnPlayerRevived);
	}

	void Update()
	{
		// Waves only start once GameManager spawns the first one.
		if (playerKilled || currentWave == 0)
		{
			return;
		}
		if (waveInProgress)
		{
			if (GetAliveEnemies().Count == 0)
			{
				WaveCleared();
			}
		}
		else if (currentWave < GetTotalWaveNumber())
		{
			nextWaveTimer -= Time.deltaTime;
			if (nextWaveTimer <= 0f)
			{
				SpawnNextWave();
			}
		}
	}

	/// <summary>
	/// Wave numbers count from 1, the number the HUD shows.
	/// </summary>
	public void SpawnNextWave()
	{
		if (currentWave >= GetTotalWaveNumber())
		{
			return;
		}
		LevelSpawnData.WaveSpawnData wave = levelSpawnData.waveSpawnData[currentWave];
		currentWave++;
		waveInProgress = true;

		foreach (LevelSpawnData.WaveElement element in wave.waveElements)
		{
			PoolManager.InitializePoolAndIntancesForPrefab(element.prefab);
			for (int i = 0; i < element.count; i++)
			{
				PoolManaged spawn = PoolManager.Pools[element.prefab.poolName].Spawn(element.prefab.gameObject);
				spawn.cachedTransform.position = NextSpawnPosition();
				EnemyBase enemy = spawn.GetComponent<EnemyBase>();
				if (enemy != null)
				{
					aliveEnemies.Add(enemy);
				}
			}
		}
		EventManager<int>.Broadcast(GAME_EVENTS.GAMEPLAY_WAVE_STARTED, currentWave);
	}

	/// <summary>
	/// The spawn points are used in turn, each spot shifted up to a unit so that enemies of one
	/// point do not stand inside each other.
	/// </summary>
	private Vector3 NextSpawnPosition()
	{
		Transform point = spawnPoints.Length > 0 ? spawnPoints[spawnPointIndex++ % spawnPoints.Length] : transform;
		return point.position + new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));
	}

	private void WaveCleared()
	{
		waveInProgress = false;
		nextWaveTimer = timeBetweenWaves;

		AchievementManager.Instance.ReportIncrementalProgress(EAchivement.COMPLETE_25_WAVES, 1);
		AchievementManager.Instance.ReportIncrementalProgress(EAchivement.COMPLETE_100_WAVES, 1);
		AchievementManager.Instance.ReportIncrementalProgress(EAchivement.COMPLETE_200_WAVES, 1);

		// Four waves in a row cleared without a health pack.
		if (healthPackUsed)
		{
			healthPackUsed = false;
			wavesWithoutHealthPack = 0;
		}
		else if (++wavesWithoutHealthPack == 4)
		{
			AchievementManager.Instance.ReportUnlockedAchievement(EAchivement.SURVIVE_4_WAVES_NO_HEALTPACK);
		}

		if (currentWave >= GetTotalWaveNumber())
		{
			levelCleared = true;
			StartCoroutine(GameManager.Instance.EndGame(true, endGameDelay));
		}
	}

	/// <summary>
	/// The enemies of the waves so far that are still up; the killed ones (back in their pool) are
	/// dropped from the list here.
	/// </summary>
	public List<EnemyBase> GetAliveEnemies()
	{
		aliveEnemies.RemoveAll(enemy => enemy == null || !enemy.gameObject.activeInHierarchy || enemy.IsDead());
		return aliveEnemies;
	}

	public Transform[] AvailableTargets()
	{
		List<EnemyBase> enemies = GetAliveEnemies();
		Transform[] targets = new Transform[enemies.Count];
		for (int i = 0; i < enemies.Count; i++)
		{
			targets[i] = enemies[i].cachedTransform;
		}
		return targets;
	}

	public int GetCurrentWave()
	{
		return currentWave;
	}

	public int GetTotalWaveNumber()
	{
		return levelSpawnData.GetTotalWaveNumber();
	}

	/// <summary>
	/// A player who dies while the win is counting down loses instead; a revive starts the
	/// countdown again.
	/// </summary>
	private void OnPlayerKilled()
	{
		playerKilled = true;
		StopAllCoroutines();
	}

	private void OnPlayerRevived()
	{
		playerKilled = false;
		if (levelCleared && !GameManager.Instance.gameOver)
		{
			StartCoroutine(GameManager.Instance.EndGame(true, endGameDelay));
		}
	}
}
