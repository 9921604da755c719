/*
 * Scales a UI element up from zero to its scene scale and back down with iTween, and recolors its
 * background sprite on request.
 */
using UnityEngine;
using System.Collections;

public class WaveCounterToggle : MonoBehaviour {
	public UISprite background;
	private Vector3 originalScale;
	private Hashtable animationOptions;
	public Color waveProgressColor;
	
	void Awake()
	{
		animationOptions = new Hashtable();
		// The scale is saved before being zeroed, so AnimateIn has a target and the object stays
		// hidden until then.
		originalScale = transform.localScale;
		transform.localScale = Vector3.zero;
	}
	
	public void AnimateIn(float delay)
	{
		// Clearing the shared table is needed because Hashtable.Add throws on a duplicate key on a
		// second call.
		animationOptions.Clear();
		animationOptions.Add("scale", originalScale);
		animationOptions.Add("time", 1.5f);
		animationOptions.Add("delay", delay);
		animationOptions.Add("easetype", iTween.EaseType.easeOutBack);
		iTween.ScaleTo(gameObject, animationOptions);
	}
	
	public void AnimateOut(float delay)
	{
		animationOptions.Clear();
		animationOptions.Add("scale", Vector3.zero);
		animationOptions.Add("time", 1.5f);
		animationOptions.Add("delay", delay);
		animationOptions.Add("oncomplete", "DestroyAfterAnimation");
		animationOptions.Add("oncompetetarget", gameObject);
		animationOptions.Add("easetype", iTween.EaseType.easeInBack);
		iTween.ScaleTo(gameObject, animationOptions);
	}
	
	public void SetColorProgress()
	{
		background.color = waveProgressColor;
	}
	
	/// <summary>
	/// Named as the scale-out tween's oncomplete callback.
	/// </summary>
	void DestroyAfterAnimation()
	{
		Destroy(gameObject);
	}
}
