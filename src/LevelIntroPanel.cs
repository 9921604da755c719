using UnityEngine;
using System.Collections;

public class LevelIntroPanel : GUIPanelBase
{
    public UITexture topBanner;
    public UITexture bottomBanner;
    public UITexture blackScreen;
    public UILabel levelNameLabel;
    public UILabel waveCountLabel;
    
    public LevelIntroWaveCounter waveCounter;
    
    /// <summary>
    /// The animation options. Keeping it here so we don't have to alloc and dealocate without need.
    /// </summary>
    private Hashtable animationOptions;
    
    
    /// <summary>
    /// The animation time.
    /// </summary>
    private float animationTime;
    
    /// <summary>
    /// Must run before activation, which uses the hashtable and the duration.
    /// </summary>
    public override void Init()
    {
        animationOptions = new Hashtable();
        // Timings follow the camera fly-over, so the intro ends with it.
        animationTime = GameManager.gameCamera.flyOverDuration;
    }

    protected override void OnActivate()
    {
        Animate();
    }
    
    public void Animate()
    {   
        //// APPEAR
        
        // Fade out black screen
        
        animationOptions.Clear();        
        animationOptions.Add("from", 1f);
        animationOptions.Add("to", 0f);
        // With duration T the fade lasts T/10; e.g. T=10 gives 1 second.
        animationOptions.Add("time", animationTime / 10f);        
        animationOptions.Add("onupdate", "UpdateBlackScreenAlpha");
        animationOptions.Add("onupdatetarget", gameObject);        
        animationOptions.Add("easetype", iTween.EaseType.linear);
        
        iTween.ValueTo(gameObject, animationOptions);
        
        // Fade in level name
        
        levelNameLabel.text = Language.Get(GameManager.waveManager.levelSpawnData.levelNameKey);
        
        animationOptions.Clear();        
        animationOptions.Add("from", 0f);
        animationOptions.Add("to", 1f);
        animationOptions.Add("time", animationTime / 10f);
        // The name appears after T/5, once the black screen has cleared.
        animationOptions.Add("delay", animationTime / 5f);
        animationOptions.Add("onupdate", "UpdateLevelNameAlpha");
        animationOptions.Add("onupdatetarget", gameObject);        
        animationOptions.Add("easetype", iTween.EaseType.linear);        
        
        iTween.ValueTo(gameObject, animationOptions);
        
        // Fade in wave count
        
        animationOptions.Clear();        
        animationOptions.Add("from", 0f);
        animationOptions.Add("to", 1f);
        animationOptions.Add("time", animationTime / 10f);
        // Dividing by 3.333 gives about 0.3T, so the wave count follows the name.
        animationOptions.Add("delay", animationTime / 3.333f);
        animationOptions.Add("onupdate", "UpdateWaveCounterAlpha");
        animationOptions.Add("onupdatetarget", gameObject);        
        animationOptions.Add("easetype", iTween.EaseType.linear);
        
        iTween.ValueTo(gameObject, animationOptions);
        
        waveCountLabel.text = " 0 " + Language.Get("GAMEPLAY_WAVE_PLURAL");
        // Toggles start at about 0.42T, spread up to 0.15T, and leave at 0.72T; e.g. T=10 gives
        // 4.2, 1.5 and 7.2.
        waveCounter.Animate(0, MonoSingleton<WaveManager>.Instance.GetTotalWaveNumber(), animationTime / 2.38f, 0f, animationTime / 6.666f, animationTime / 1.388f);
        
        //// DISAPPEAR
        
        // Fade out level name
        
        animationOptions.Clear();        
        animationOptions.Add("from", 1f);
        animationOptions.Add("to", 0f);
        animationOptions.Add("time", animationTime / 10f);
        // Both labels fade out from 0.8T and finish at 0.9T.
        animationOptions.Add("delay", animationTime / 1.25f);
        animationOptions.Add("onupdate", "UpdateLevelNameAlpha");
        animationOptions.Add("onupdatetarget", gameObject);        
        animationOptions.Add("easetype", iTween.EaseType.linear);
        
        iTween.ValueTo(gameObject, animationOptions);
        
        // Fade out wave count
        
        animationOptions.Clear();        
        animationOptions.Add("from", 1f);
        animationOptions.Add("to", 0f);
        animationOptions.Add("time", animationTime / 10f);
        animationOptions.Add("delay", animationTime / 1.25f);
        animationOptions.Add("onupdate", "UpdateWaveCounterAlpha");
        animationOptions.Add("onupdatetarget", gameObject);        
        animationOptions.Add("easetype", iTween.EaseType.linear);
        
        iTween.ValueTo(gameObject, animationOptions);
        
        // Move banners
        
        float bannerMoveOffset = 0.5f;
        
        animationOptions.Clear();
        animationOptions.Add("y", topBanner.transform.position.y + bannerMoveOffset);
        animationOptions.Add("space", Space.World);        
        animationOptions.Add("time", animationTime / 5f);
        // The banners move once the fly-over time has passed and take T/5.
        animationOptions.Add("delay", animationTime);
        animationOptions.Add("easetype", iTween.EaseType.linear);
        
        iTween.MoveTo(topBanner.gameObject, animationOptions);
        
        animationOptions.Clear();
        animationOptions.Add("y", bottomBanner.transform.position.y - bannerMoveOffset);
        animationOptions.Add("space", Space.World);        
        animationOptions.Add("time", animationTime / 5f);
        animationOptions.Add("delay", animationTime);
        // Only the bottom banner calls back, so FinishAnimation runs once.
        animationOptions.Add("oncomplete", "FinishAnimation");
        animationOptions.Add("oncompletetarget", gameObject);         
        animationOptions.Add("easetype", iTween.EaseType.linear);
        
        iTween.MoveTo(bottomBanner.gameObject, animationOptions);
    }
    
    /// <summary>
    /// Updates the black screen alpha. Called by iTween.
    /// </summary>
    /// <param name='value'>
    /// Value.
    /// </param>
    private void UpdateBlackScreenAlpha(float value)
    {
        blackScreen.alpha = value;
    }
    
    /// <summary>
    /// Updates the level name alpha. Called by iTween.
    /// </summary>
    /// <param name='value'>
    /// Value.
    /// </param>
    private void UpdateLevelNameAlpha(float value)
    {
        levelNameLabel.alpha = value;
    }
    
    /// <summary>
    /// Updates the wave counter alpha. Called by iTween.
    /// </summary>
    /// <param name='value'>
    /// Value.
    /// </param>
    private void UpdateWaveCounterAlpha(float value)
    {
        waveCountLabel.alpha = value;
    }

    /// <summary>
    /// Finishs the animation and starts the fun part of the game
    /// </summary>    
    private void FinishAnimation()
    {
        //We only access the "Instance" singleton directly in this case
        //because we know it already exists at this point. If we use the
        //non-singleton version then the creation code would get executed
        MonoSingleton<GameManager>.Instance.BeginLevel();
        // Deactivated after BeginLevel so the game starts before the panel hides.
        Deactivate();    
    }
}
