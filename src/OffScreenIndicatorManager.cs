/*
 * Each frame this collects the alive enemies that report being off screen and keeps the nearest to
 * the player, at most one per indicator. Indicator i is activated at the screen point of the i-th
 * nearest enemy, and the rest are deactivated. Colour runs from red at 25 units or closer to
 * yellow at 70 units or more.
 */
using UnityEngine;
using System.Collections.Generic;

public class OffScreenIndicatorManager : MonoBehaviour
{
    public List<OffScreenIndicator> offScreenIndicatorList;

    private List<EnemyBase> currentWaveEnemies;
    
    private List<EnemyBase> sortedEnemyList = new List<EnemyBase>();

    private float min = 25;
    private float max = 70;

    void Update()
    {
        // The list is rebuilt every frame, so enemies that die or come back on screen lose their
        // indicator.
        Reset();

        currentWaveEnemies = MonoSingleton<WaveManager>.Instance.GetAliveEnemies();

        foreach (EnemyBase enemyBase in currentWaveEnemies)
        {
            if (enemyBase.IsOffScreen())
            {
                SortEnemy(enemyBase);
                
            }
        }

        for (int i = 0; i < offScreenIndicatorList.Count; i++)
        {
            if (sortedEnemyList.Count > i)
            {
                offScreenIndicatorList[i].Activate(sortedEnemyList[i].GetScreenPoint());
                SetIndicatorColor(offScreenIndicatorList[i], sortedEnemyList[i]);
            }
            else
            {
                offScreenIndicatorList[i].Deactivate();
            }
        }
    }

    private void SortEnemy(EnemyBase newEnemy)
    {
        // After each insert the list is sorted by distance to the player. Once it holds more than
        // there are indicators, removing the item at the indicator count drops the farthest, so
        // the list never grows past one enemy per indicator.
        sortedEnemyList.Add(newEnemy);

        sortedEnemyList.Sort(
            delegate(EnemyBase x, EnemyBase y)
            {
                return Vector3.Distance(GameManager.player.cachedTransform.position, x.cachedTransform.position).CompareTo(Vector3.Distance(GameManager.player.cachedTransform.position, y.cachedTransform.position));
            }
            );

        if (sortedEnemyList.Count > offScreenIndicatorList.Count)
        {
            sortedEnemyList.RemoveAt(offScreenIndicatorList.Count);
        }

    }

    private void Reset()
    {
        sortedEnemyList.Clear();
    }

    private void SetIndicatorColor(OffScreenIndicator indicator, EnemyBase enemy)
    {
        float distance = Mathf.Clamp(Vector3.Distance(enemy.gameObject.transform.position, GameManager.player.transform.position),min,max);
        // The distance is clamped and normalised, so 47.5 gives (47.5 - 25) / 45 = 0.5, an orange
        // of (1, 0.5, 0) at half alpha.
        float normalizedDistance = (distance - min) / (max - min);

        indicator.GetComponent<UISprite>().color = new Color(1, normalizedDistance, 0, 0.5f);
    }


}
