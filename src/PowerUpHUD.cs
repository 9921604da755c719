/*
 * A power-up icon with a draining fill. AddToGrid moves it from its container into the given grid
 * and starts the countdown. Update sets the foreground fill to remaining over total duration each
 * frame; at zero or below the icon returns to its container, asks the grid to reposition and
 * deactivates itself. SetDuration restarts the countdown without moving the icon.
 */
using UnityEngine;

public class PowerUpHUD : MonoBehaviour 
{
    public UISprite foreground;
    public UISprite background;
    
    private Transform powerUpContainerTransform;
    
    private float duration;
    private float remainingDuration;
    bool active;

    private UIGrid gridReference;
    
	void Update () 
    {
        if (active)
        {
            remainingDuration -= Time.deltaTime;

            // For example, 3 seconds left of a 12-second buff gives a fill of 0.25.
            UpdatePowerup(remainingDuration / duration);
            
            if (remainingDuration <= 0)
            {
                RemoveFromGrid(gridReference);
            }
        }
	}

    public void AddToGrid(UIGrid grid, float duration)
    {
        // The original parent is remembered so RemoveFromGrid can put the icon back when it
        // expires.
        powerUpContainerTransform = transform.parent;
        transform.parent = grid.transform;
        this.duration = duration;
        remainingDuration = duration;
        active = true;
        gridReference = grid;
        // Setting repositionNow makes the UIGrid lay out its children again to include this icon;
        // RemoveFromGrid does the same after taking the icon out.
        grid.repositionNow = true;
    }

    public void UpdatePowerup(float durationProgress)
    {
        foreground.fillAmount = durationProgress;
    }

    public void RemoveFromGrid(UIGrid grid)
    {
        transform.parent = powerUpContainerTransform;
        gridReference.repositionNow = true;
        gameObject.SetActive(false);
    }

    public void SetDuration(float newDuration)
    {
        duration = newDuration;
        remainingDuration = newDuration;
    }
}
