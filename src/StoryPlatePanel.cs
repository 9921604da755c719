/*
 * Animates one story plate. Activate starts a linear move from startPostiion to endPosition and a
 * scale from startingScale to endScale. It fades the panel alpha in over alphaSeconds and
 * schedules a fade-out that ends together with the move. When the fade-out completes,
 * OnUpdateComplete asks the parent StoryPanel for the next plate, so this object must sit directly
 * under a StoryPanel. A TextBubbleSplitter on the same object, if present, starts with the plate.
 */
using UnityEngine;
using System.Collections;

public class StoryPlatePanel : MonoBehaviour 
{
//-------------------------------------------------------------------------------
	public GameObject plate;
	
	public Transform startPostiion;
	
	public Transform endPosition;
	
	public float movementSeconds;
	
	public Vector3 startingScale;

	public Vector3 endScale;
	
	public float scaleSeconds;
	
	public float alphaSeconds;

	Hashtable animationOptions;
//-------------------------------------------------------------------------------
	void Awake()
	{
		animationOptions = new Hashtable();
	}
//-------------------------------------------------------------------------------
	//gets called by its child
	public virtual void Deactivate()
	{
	}
//-------------------------------------------------------------------------------
	public virtual void Activate()
	{
		if(GetComponent<TextBubbleSplitter>() != null)
		{
			GetComponent<TextBubbleSplitter>().Activate();
		}

		// Position and scale are snapped to their start values before each tween, so replaying a
		// plate begins from the same state.
		plate.transform.position = startPostiion.position;
		animationOptions.Clear();
		animationOptions.Add("position", endPosition.position);
		animationOptions.Add("time", movementSeconds);
		animationOptions.Add("easetype", iTween.EaseType.linear);
		
		iTween.MoveTo(plate, animationOptions);
		
		plate.transform.localScale = startingScale;
		animationOptions.Clear();
		animationOptions.Add("scale", endScale);
		animationOptions.Add("time", scaleSeconds);
		animationOptions.Add("easetype", iTween.EaseType.linear);
		
		iTween.ScaleTo(plate, animationOptions);

		//fade in and out
		animationOptions.Clear();
		animationOptions.Add("from", 0.0f);
		animationOptions.Add("to", 1.0f);
		animationOptions.Add("time", alphaSeconds);
		animationOptions.Add("easetype", iTween.EaseType.linear);
		animationOptions.Add("onupdate", "UpdatePlateAlpha");
		animationOptions.Add("onupdatetarget", gameObject);
		iTween.ValueTo(gameObject, animationOptions);
		
		

		//fade in and out
		animationOptions.Clear();
		animationOptions.Add("from", 1.0f);
		animationOptions.Add("to", 0.0f);
		// This delay makes the fade-out end exactly when the move ends; e.g. movementSeconds 6 and
		// alphaSeconds 1 start it at 5 s and finish it at 6 s.
		animationOptions.Add("delay", movementSeconds - alphaSeconds);
		animationOptions.Add("time", alphaSeconds);
		animationOptions.Add("easetype", iTween.EaseType.linear);
		animationOptions.Add("onupdate", "UpdatePlateAlpha");
		animationOptions.Add("onupdatetarget", gameObject);
		// Only the fade-out has a completion callback, so the sequence advances once per plate.
		animationOptions.Add("oncomplete", "OnUpdateComplete");
		animationOptions.Add("oncompletetarget", gameObject);
		iTween.ValueTo(gameObject, animationOptions);

	}
//-------------------------------------------------------------------------------
	void UpdatePlateAlpha(float value)
	{
		GetComponent<UIPanel>().alpha = value;
	}
	void OnUpdateComplete()
	{
		transform.parent.GetComponent<StoryPanel>().StartNextPlate();
	}

//-------------------------------------------------------------------------------
}
