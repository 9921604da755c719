/*
 * Shakes this object after a configurable delay, first making its UITexture fully visible. The
 * effect runs when ActivateEffect is called or when the animate flag is set; Update clears the
 * flag and acts on it once.
 */
using UnityEngine;
using System.Collections;

public class StoryPanelExplosionEffect : MonoBehaviour 
{
    //-------------------------------------------------------------------------------
    public bool animate;
	
	public float delaySeconds;
	
	public float shakeAmount;

	Hashtable animationOptions;
//-------------------------------------------------------------------------------
	void Awake()
	{
		animationOptions = new Hashtable();
	}
//-------------------------------------------------------------------------------
	void Update () 
	{
		// The flag is cleared before the coroutine starts, so one setting of the flag starts one
		// effect.
		if(animate)
		{
			animate = false;
			StartCoroutine(StartEffect());
		}
	}

	public void ActivateEffect()
	{
		StartCoroutine(StartEffect());
	}

	IEnumerator StartEffect()
	{
		yield return new WaitForSeconds(delaySeconds);
		ShakeEffect();
	}

//-------------------------------------------------------------------------------
	void ShakeEffect()
	{
		transform.GetComponent<UITexture>().alpha =  1;
		
		animationOptions.Clear();
		animationOptions.Add("x", shakeAmount);
		animationOptions.Add("y", shakeAmount);
		// The shake lasts 0.5 × 4 = 2 seconds.
		animationOptions.Add("time", .5f*4);
		
		iTween.ShakePosition(gameObject, animationOptions);
	}
}
