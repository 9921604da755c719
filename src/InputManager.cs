/*
 * Registers itself as NGUI's UICamera.fallThrough so touches not caught by a widget reach OnPress,
 * then hands presses and per-frame updates to every InputMethod in inputMethods.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public InputMethod[] inputMethods;

    private Hero player;
  
	void Start ()
    {
        UICamera.fallThrough = gameObject;
        player = GameManager.player.gameObject.GetComponent<Hero>();
    }

    void OnPress(bool isDown)
    {
        if (!GameManager.Instance.paused && !GameManager.Instance.gameOver && !GameManager.Instance.blockControls)
        {
            foreach (InputMethod method in inputMethods)
            {
                method.OnPress(player, isDown);
            }
        }
        else
        {
            // While the game is paused, over or blocked, any press or release acts as a release
            // for every method, which drops held sticks.
            TurnOffControls();
        }
    }

    void Update()
    {
        foreach(InputMethod method in inputMethods)
        {
            method.OnUpdate(player);
        }
    }

    // For when I don't want controls
    public void TurnOffControls()
    {
        foreach (InputMethod method in inputMethods)
        {
            method.OnPress(player, false);
        }
    }    
}
