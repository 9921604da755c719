using UnityEngine;
using System.Collections;

public class LevelIntroWaveCounterToggle : MonoBehaviour 
{
    /// <summary>
    /// The background.
    /// </summary>
    public UISprite background;

    Vector3 originalScale;

    /// <summary>
    /// The animation options. Keeping it here so we don't have to alloc and dealocate without need.
    /// </summary>
    private Hashtable animationOptions;

    public Color waveProgressColor;

    LevelIntroWaveCounter waveCounter;
    
    void Awake()
    {
        animationOptions = new Hashtable();
        originalScale = transform.localScale;
        // Starts invisible; AnimateIn scales it back to its original size.
        transform.localScale = Vector3.zero;
    }
    
    /// <summary>
    /// Animates the in.
    /// </summary>
    /// <param name='delay'>
    /// Delay.
    /// </param>
    public void AnimateIn(float delay, LevelIntroWaveCounter waveCounterRef)
    {
        waveCounter = waveCounterRef;

        //SET THE INITIAL VALUES
        animationOptions.Clear();        
        animationOptions.Add("scale", originalScale);
        animationOptions.Add("time", 1.5f);
        animationOptions.Add("delay", delay);
        // Counting on start means the label updates when the toggle begins to grow.
        animationOptions.Add("onstart", "InformToggleAppeared");
        animationOptions.Add("onstarttarget", gameObject);
        animationOptions.Add("easetype", iTween.EaseType.easeOutBack);
        
        iTween.ScaleTo(gameObject, animationOptions);
    }
    
    /// <summary>
    /// Animates the out.
    /// </summary>
    /// <param name='delay'>
    /// Delay.
    /// </param>
    public void AnimateOut(float delay)
    {
        //SET THE INITIAL VALUES
        animationOptions.Clear();        
        animationOptions.Add("scale", Vector3.zero);
        animationOptions.Add("time", 1.5f);
        animationOptions.Add("delay", delay);
        animationOptions.Add("oncomplete", "DestroyAfterAnimation");
        animationOptions.Add("oncompetetarget", gameObject);
        animationOptions.Add("easetype", iTween.EaseType.linear);
        
        // Both tweens share the hashtable, so each call clears it before adding options.
        iTween.ScaleTo(gameObject, animationOptions);
    }

    public void SetColorProgress()
    {
        background.color = waveProgressColor;
    }
    
    /// <summary>
    /// Destroies after animation.
    /// </summary>
    private void DestroyAfterAnimation()
    {
        Destroy(gameObject);
    }
    
    /// <summary>
    /// Informs the toggle appeared.
    /// </summary>
    private void InformToggleAppeared()
    {
        // Requires AnimateIn to have set the counter first.
        waveCounter.UpdateWaveCount();
    }
}
