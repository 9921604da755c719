/*
 * Shows the kill total padded to at least two digits, e.g. 7 becomes "07".
 */
using UnityEngine;

public class EnemyKillCountPanel : MonoBehaviour 
{
    public UILabel enemyKillCountLabel;
    
    public void UpdateEnemyKillCount(int enemyKilledTotal)
    {
        enemyKillCountLabel.text = enemyKilledTotal.ToString("D2");
    }
}
