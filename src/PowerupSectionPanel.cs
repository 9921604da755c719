/*
 * Listens for buff-added events that carry a stat and a duration, and maps the stat to one of four
 * power-up icons. It either refreshes the timer of an icon already shown or activates the icon and
 * adds it to the grid. Because PowerUpHUD deactivates itself at expiry, activeInHierarchy tells
 * whether that buff's timer is still running.
 */
using UnityEngine;

public class PowerupSectionPanel : MonoBehaviour
{
    public UIGrid grid;

    public GameObject movementSpeedPowerup;
    public GameObject doubleDamagePowerup;
    public GameObject rateOfFirePowerup;
    public GameObject bulletSpeedPowerup;

    public bool addPowerup = false;

    void OnEnable()
    {
        // This subscription is paired with removal in OnDisable, so buff events are only handled
        // while the section is enabled.
        EventManager<CharacterBase.BuffableStats, float>.AddListener(GAME_EVENTS.INTERFACE_BUFF_ADDED, OnBuffActivated);
    }
    void OnDisable()
    {
        EventManager<CharacterBase.BuffableStats, float>.RemoveListener(GAME_EVENTS.INTERFACE_BUFF_ADDED, OnBuffActivated);
    }

    void OnBuffActivated(CharacterBase.BuffableStats stat, float duration)
    {
        Debug.Log("Buff activated: " + stat.ToString());
        
        GameObject powerup = GetPowerupObject(stat);

        // A repeated buff restarts its full duration on the existing icon rather than adding a
        // second one.
        if (powerup.activeInHierarchy)
        {
            powerup.GetComponent<PowerUpHUD>().SetDuration(duration);
        }
        else
        {
            powerup.SetActive(true);
            powerup.GetComponent<PowerUpHUD>().AddToGrid(grid, duration);
        }

        
    }

    GameObject GetPowerupObject(CharacterBase.BuffableStats stat)
    {
        Debug.Log("Stat: " + stat.ToString());
     
        // Double damage corresponds to WEAPON_DAMAGE; stats other than these four return null.
        switch (stat)
        {
            case CharacterBase.BuffableStats.WEAPON_DAMAGE:
                return doubleDamagePowerup;
                
            case CharacterBase.BuffableStats.RATE_OF_FIRE:
                return rateOfFirePowerup;
               
            case CharacterBase.BuffableStats.MOVEMENT_SPEED:
                return movementSpeedPowerup;
             
            case CharacterBase.BuffableStats.BULLET_SPEED:
                return bulletSpeedPowerup;
              
            default:
                return null;
         
        }
    }
}
