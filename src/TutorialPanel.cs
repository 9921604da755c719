/*
 * Steps through a list of tutorial screens by setting their alpha so that one is visible at a
 * time. The button text changes to play on the last screen. The game starts when the player
 * continues past the last screen or skips. Each of these two paths has its own flag, so repeating
 * the same action does not start the game again.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialPanel : GUIPanelBase 
{
//-------------------------------------------------------------------------------
	public UILabel buttonLabel;
	
	public List<UIWidget> screenList;
	int currentScreen;
	
	private bool tutorialSkipped = false;
	private bool gameStarted = false;
//-------------------------------------------------------------------------------
	public TutorialPanel()
	{
	}
//-------------------------------------------------------------------------------
	protected override void OnActivate()
	{
		Debug.Log("Activated");
	}
//-------------------------------------------------------------------------------
	public override void Init()
	{	
	    Debug.Log("Starting tutorial");
		//hide everything
		foreach(var item in screenList)
		{
			item.alpha = 0;
		}
		//show the first screen
		currentScreen = 0;
		// Requires at least one entry in screenList.
		screenList[0].alpha = 1;
        FlurryAnalytics.Instance().LogEvent("Tutorial_Started");
	}
//-------------------------------------------------------------------------------
	public void ContinueTutorial()
	{
	    Debug.Log("Continue tutorial");
		// On the last index the press starts the game instead of advancing; e.g. with 4 screens,
		// index 3 gives 3 + 1 >= 4.
		if(currentScreen + 1 >= screenList.Count)
		{
			if (!gameStarted)
			{
				MonoSingleton<GameManager>.Instance.StartGame();
				Deactivate(0);
				gameStarted = true;
                FlurryAnalytics.Instance().LogEvent("Tutorial_Completed");
			}
		}
		else
		{
			//hide the current screen and show the next
			screenList[currentScreen].alpha = 0;
			currentScreen++;
			screenList[currentScreen].alpha = 1;
		}
		
		SetButtonText();
	}
//-------------------------------------------------------------------------------
	public void SkipTutorial()
	{
		if(!tutorialSkipped)
		{
			MonoSingleton<GameManager>.Instance.StartGame();
			Deactivate(0);
			tutorialSkipped = true;
            FlurryAnalytics.Instance().LogEvent("Tutorial_Skipped");
		}
	}
//-------------------------------------------------------------------------------
	void SetButtonText()
	{
		// Uses the index after any advance, so reaching the last screen switches the label to
		// play.
		if(currentScreen >= screenList.Count - 1)
		{
		   buttonLabel.text = Language.Get("TUTORIAL_PLAY");
		}
		else
		{
		   buttonLabel.text = Language.Get("TUTORIAL_NEXT");
		}
	}
//-------------------------------------------------------------------------------
}
