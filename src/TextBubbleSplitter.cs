/*
 * Fades a second bubble texture from hidden to fully visible over 2 seconds, starting
 * delayBetweenBubbles seconds after Activate is called.
 */
using UnityEngine;
using System.Collections;

public class TextBubbleSplitter : MonoBehaviour 
{
	public UITexture bubble2;
	
	public float delayBetweenBubbles;

	Hashtable animationOptions;
	
	void Awake()
	{
		animationOptions = new Hashtable();
		// Hidden from Awake so the bubble stays invisible until the fade started by Activate
		// begins.
		bubble2.alpha = 0f;
	}

	public void Activate ()
	{
		FadeBubbleIn(delayBetweenBubbles);
	}
	
	void FadeBubbleIn(float delay)
	{
		animationOptions.Clear();
		animationOptions.Add("from", 0.0f);
		animationOptions.Add("to", 1.0f);
		animationOptions.Add("time", 2.0f);
		animationOptions.Add("delay", delay);
		animationOptions.Add("onupdate", "UpdateAlpha");
		animationOptions.Add("onupdatetarget", gameObject);
		iTween.ValueTo(gameObject, animationOptions);
	}
	
	void UpdateAlpha(float value)
	{
		bubble2.alpha = value;
	}
}
