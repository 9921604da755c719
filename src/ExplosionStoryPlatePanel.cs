/*
 * Plate that starts an explosion effect after the base activation, fades its UIPanel through
 * UpdatePlateAlpha and, in OnUpdateComplete, has the parent StoryPanel start the next plate.
 */
using UnityEngine;

public class ExplosionStoryPlatePanel : StoryPlatePanel 
{
    public StoryPanelExplosionEffect explosionEffect;

    public override void Activate()
    {
        base.Activate();

        explosionEffect.ActivateEffect();
    }
    
    private void UpdatePlateAlpha(float value)
    {
        gameObject.GetComponent<UIPanel>().alpha = value;
    }
    
    private void OnUpdateComplete()
    {
        transform.parent.GetComponent<StoryPanel>().StartNextPlate();
    }
}
