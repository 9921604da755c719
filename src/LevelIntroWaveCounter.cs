using UnityEngine;
using System.Collections.Generic;

public class LevelIntroWaveCounter : MonoBehaviour
{    
    /// <summary>
    /// The current wave.
    /// </summary>
    public int currentWave;
    
    /// <summary>
    /// The total waves.
    /// </summary>
    public int totalWaves;
    
    public UILabel waveCounterLabel;
    
    public GameObject levelIntroWaveCounterToggle;
    
    private List<LevelIntroWaveCounterToggle> waveCounterToggleList;
    
    int waveCount;

    /// <summary>
    /// Animate the specified currentWave, totalWaves, animationDelay, delaySecs, totalTimeSecs and animateoutTime.
    /// </summary>
    /// <param name='currentWave'>
    /// Current wave.
    /// </param>
    /// <param name='totalWaves'>
    /// Total waves.
    /// </param>
    /// <param name='animationDelay'>
    /// Animation delay.
    /// </param>
    /// <param name='delaySecs'>
    /// Delay secs.
    /// </param>
    /// <param name='totalTimeSecs'>
    /// Total time secs.
    /// </param>
    /// <param name='animateoutTime'>
    /// Animateout time.
    /// </param>
    public void Animate(int currentWave, int totalWaves, float animationDelay, float delaySecs, float totalTimeSecs,
                float animateoutTime)
    {
        waveCount = 0;
        
        float offset = delaySecs;
        // With delaySecs 0, toggles are spread over the whole given time.
        float availableTime = totalTimeSecs - offset;
        // Zero waves is not divided by in practice, since the loop then never runs.
        float timeStep = availableTime / totalWaves;
        
        for(int i = 0; i < totalWaves; i++)
        {
            var waveToggle = Instantiate(levelIntroWaveCounterToggle, transform.position, Quaternion.identity) as GameObject;
            waveToggle.transform.parent = transform ;
                                                                                                     
            // Waves before currentWave are coloured as done; with 0, none are.
            if(i < currentWave)
                waveToggle.GetComponent<LevelIntroWaveCounterToggle>().SetColorProgress();
                
            waveToggle.GetComponent<LevelIntroWaveCounterToggle>().AnimateIn(animationDelay + offset, this);
            waveToggle.GetComponent<LevelIntroWaveCounterToggle>().AnimateOut(animateoutTime);
            
            offset += timeStep;
        }
        
        // The grid lays out the new children on its next update.
        GetComponent<UIGrid>().repositionNow = true;
    }
    
    /// <summary>
    /// Clear this instance.
    /// </summary>
    public void Clear()
    {
        // Destroy is deferred to the end of the frame, so iterating the children here is
        // unaffected.
        foreach(Transform toggle in transform)
        {
            Destroy(toggle.gameObject);
        }
    }
    
    /// <summary>
    /// Updates the wave count.
    /// </summary>
    public void UpdateWaveCount()
    {
        // Each toggle's appearance adds one, so the label counts up as toggles show.
        waveCount++;
        
        // Singular only for exactly one wave.
        if (waveCount == 1)
        {
            waveCounterLabel.text = waveCount.ToString() + " " + Language.Get("GAMEPLAY_WAVE");
        }
        else
        {
            waveCounterLabel.text = waveCount.ToString() + " " + Language.Get("GAMEPLAY_WAVE_PLURAL");
        }
    }
}
