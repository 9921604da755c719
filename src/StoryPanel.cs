/*
 * Plays the story by activating each StoryPlatePanel in panelList in order. Each plate calls
 * StartNextPlate when its animation ends. After the last plate, or when Skip is pressed,
 * ChangeScene fades the music and loads the Loader scene with the main menu queued.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoryPanel : GUIPanelBase 
{
	//-------------------------------------------------------------------------------
	public List<StoryPlatePanel> panelList;

	int currentPanel;

	public StoryPanel()
	{
	}
	//-------------------------------------------------------------------------------
	void Start () 
	{
		Application.targetFrameRate = 60;
		// Starts at -1 so the first increment in StartNextPlate lands on index 0.
		currentPanel = -1;
		StartNextPlate();

		FlurryAnalytics.Instance().LogTimedEvent("Event_User_Viewed_Story");
	}
	//-------------------------------------------------------------------------------
	public void StartNextPlate()
	{
		currentPanel++;
		// True while currentPanel is a valid index; e.g. with 3 plates, indexes 0 to 2 activate a
		// plate and 3 starts the scene change.
		if(panelList.Count >= currentPanel + 1)
		{
			panelList[currentPanel].Activate();
		}
		else
		{
			StartCoroutine(ChangeScene());
		}
	}
	
	public void Skip()
	{
        var flurryArgs = new System.Collections.Generic.Dictionary<string, string>();
        flurryArgs.Add("Current_Panel", currentPanel.ToString());

        FlurryAnalytics.Instance().LogEvent("Event_User_Skipped_Story", flurryArgs);
	
		StartCoroutine(ChangeScene());
	}
//-------------------------------------------------------------------------------
	public IEnumerator ChangeScene()
	{
        // The fade and the wait both last 2 seconds, so the music reaches silence just as the
        // level loads.
        AudioManager.FadeOutMusic(2);
		yield return new WaitForSeconds(2);
		// Hidden only now: hiding the panel stops its coroutines.
		Deactivate();
		
		PlayerPrefs.SetString("LevelToLoad","Main Menu");
		FlurryAnalytics.Instance().EndTimedEvent("Event_User_Viewed_Story");
		Application.LoadLevel("Loader");
		Debug.Log("Skip");

	}
}
