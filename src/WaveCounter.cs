using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Creates one toggle per wave inside a UIGrid and staggers their animations in and out.
/// </summary>
public class WaveCounter : MonoBehaviour 
{
	//this script contorols creating the level loader icon and animating it over the loader screen
//-------------------------------------------------------------------------------
	public int currentWave;
	public int totalWaves;
	
	public GameObject waveCounterToggle;
//-------------------------------------------------------------------------------
	
	List<WaveCounterToggle> waveCounterToggleList;

//-------------------------------------------------------------------------------
	//this function animates the level counter
	// the parameters would be the current level and the total number of levels
	public void Animate(int currentWave, int totalWaves)
	{
		float animationPositionRatio = 0.5f;	//tells how far into the full animation we are
		float pauseTime = 0.5f;	//the amount of time we are to pause before transitioning
		// With pause 0.5 and start 0.5 this gives 2 seconds, shared among the waves; for example,
		// 4 waves are staggered by 0.5 s.
		float totalTime = 3 - pauseTime - animationPositionRatio;	//have the whole thing take 3 seconds
		// A totalWaves of 0 creates no toggles.
		float staggerTime = totalTime / totalWaves;	//how much to space them out
		
		//this for loop creates the appropriate levels
		for(int i = 0; i < totalWaves; i++)
		{			
			GameObject go = Instantiate(waveCounterToggle, transform.position, Quaternion.identity ) as GameObject;
			go.transform.parent = transform;
			//check to see if the icons should be irrc [the filled in circles]
			if(i < currentWave)
			{
				go.GetComponent<WaveCounterToggle>().SetColorProgress();
			}

			go.GetComponent<WaveCounterToggle>().AnimateIn(animationPositionRatio);
			go.GetComponent<WaveCounterToggle>().AnimateOut(animationPositionRatio + totalTime);
			
			animationPositionRatio += staggerTime;
		}
		
		//since we are adding a blank, we need to reposition
		GetComponent<UIGrid>().repositionNow = true;
	}
//-------------------------------------------------------------------------------
	public void Clear()
	{
		// The destruction happens at the end of the frame, so a new Animate in the same frame
		// still sees the old children.
		foreach(Transform child in transform)
		{
			Destroy(child.gameObject);
		}
	}
}
