/*
 * Stores a level as an asset: a list of waves, each a list of prefab and count pairs, plus a name
 * key, a camera angle and a base score. The helpers walk these lists to count waves, count enemies
 * and total their score values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSpawnData : ScriptableObject
{
    public float baseLevelScore = 0;

	public string levelNameKey = "LEVELS_DEFAULT_NAME";

    [System.Serializable]
    public class WaveElement
    {
        public PoolManaged prefab;
        public int count = 1;
    }
	[System.Serializable]
	public class WaveSpawnData
	{
		public string name = string.Empty;

		public List<WaveElement> waveElements = new List<WaveElement>();
	}
	public List<WaveSpawnData> waveSpawnData = new List<WaveSpawnData>();
    public float cameraAngle = 45.0f;

    public IEnumerator GetBaseLevelScore()
    {
        // This is a coroutine. The total is reset, then for each enemy element it grows by score
        // value times count. It yields after every element, so the total is only complete once
        // iteration ends; three enemies worth 10 each give 30.
        baseLevelScore = 0;
        foreach( WaveSpawnData wave in waveSpawnData )
        {
            foreach( WaveElement waveElement in wave.waveElements )
            {
                EnemyBase enemyElement = waveElement.prefab.gameObject.GetComponent<EnemyBase>();
                if( enemyElement != null )
                {
                    baseLevelScore += enemyElement.GetScoreValue() * waveElement.count;
                }
                yield return null;
            }
        }
        yield return null;
    }
    public int GetTotalEnemyCount()
    {
        int enemyCount = 0;
        foreach( WaveSpawnData wave in waveSpawnData )
        {
            // Add counts from next wave
            foreach( WaveElement waveElement in wave.waveElements )
            {
                EnemyBase enemyElement = waveElement.prefab.gameObject.GetComponent<EnemyBase>();
                // Prefabs without an EnemyBase are not counted.
                if( enemyElement != null )
                {
                    enemyCount += waveElement.count;
                }
            }            
        }
        return enemyCount;
    }
    public int GetTotalWaveNumber()
    {
        return waveSpawnData.Count;
    }
};
