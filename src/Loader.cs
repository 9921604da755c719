using UnityEngine;
using System.Collections;

/// <summary>
/// Loads the scene named by the "LevelToLoad" pref, maybe shows an ad, and activates the scene only
/// after both finish.
/// </summary>
public class Loader : MonoBehaviour
{
    public UIProgressBar progressBar;
    public GUIPanelBase loadingPanel;
    public ConfirmationDialoguePanel confirmationDialoguePanel;

    public bool proceedToNextLevel = false;

    void Awake()
    {
        Application.targetFrameRate = 60;

        confirmationDialoguePanel.acceptDelegate = AcceptAdConfirmation;
        confirmationDialoguePanel.rejectDelegate = RejectAdConfirmation;
        confirmationDialoguePanel.SetStringKeys("AD_CONFIRMATION_TITLE", "AD_CONFIRMATION_MESSAGE", "AD_CONFIRMATION_ACCEPT", "AD_CONFIRMATION_REJECT");
    }

    /// <summary>
    /// These listeners live in the shared table, so they are paired with OnDisable to leave no
    /// stale handler.
    /// </summary>
    void OnEnable()
    {
        EventManager<AdColonyService.EAdColonyResult>.AddListener(GAME_EVENTS.SERVICES_ADCOLONY_RESULT, OnAdColonyResult);
        EventManager.AddListener(GAME_EVENTS.SERVICES_CHARTBOOST_DISMISSED, OnInterstitialDismissed);
    }

    void OnDisable()
    {
        EventManager<AdColonyService.EAdColonyResult>.RemoveListener(GAME_EVENTS.SERVICES_ADCOLONY_RESULT, OnAdColonyResult);
        EventManager.RemoveListener(GAME_EVENTS.SERVICES_CHARTBOOST_DISMISSED, OnInterstitialDismissed);
    }

    IEnumerator Start()
    {
        //no page transition at startup
        progressBar.value = 0;

        //starting the first scene
        Camera.main.gameObject.SendMessage("SetFade", 1);
        Camera.main.gameObject.SendMessage("FadeIn", 1);
        yield return new WaitForSeconds(1);

        yield return StartCoroutine(LoadLevelAsync(PlayerPrefs.GetString("LevelToLoad")));
    }

    IEnumerator LoadLevelAsync(string levelName)
    {
        float loadProgress = 0;
        // Only the no-ad branches and the ad callbacks below set this true again.
        proceedToNextLevel = false; //this is in case the scene doesn't have an ad
        
        // begin the loading 
        AsyncOperation status = Application.LoadLevelAsync(levelName);
        // With activation held, Unity stops progress at 0.9 and isDone stays false, which is why
        // the loop below breaks.
        status.allowSceneActivation = false;

        // show the ad screen
        if (PlayerPrefs.HasKey("AdChance"))
        {
            // Random.Range(int, int) excludes the maximum, so this draws 0..99. With AdChance 30,
            // the 31 values 0..30 pass, giving 31%.
            if (Random.Range(0, 100) <= PlayerPrefs.GetFloat("AdChance"))
            {
                // By the same rule, 61 of 100 draws try AdColony first.
                if (Random.Range(0, 100) <= 60)
                {
                    // AdColony
                    if (AdColonyService.Instance.AreVideosAvailable())
                    {
                        Debug.Log("Showing ad colony");
                        // Leaves proceedToNextLevel false, so loading waits for OnAdColonyResult.
                        AdColonyService.Instance.PlayVideo();
                    }
                    else
                    {
                        Debug.Log("Showing Chartboost because ad colony didn't have videos");
                        ChartboostService.Instance.ShowAd();
                        proceedToNextLevel = true; // Allow to transfer to next level as the ad won't return a callback
                    }
                }
                else
                {
                    Debug.Log("Showing Chartboost");
                    // Chart boost
                    ChartboostService.Instance.ShowAd();
                    proceedToNextLevel = true; // Allow to transfer to next level as the ad won't return a callback
                }
            }
            else
            {
                proceedToNextLevel = true; // Allow to transfer to next level as the ad won't return a callback
            }

            // The chance is used once, and the next load shows no ad unless it is set again.
            PlayerPrefs.DeleteKey("AdChance");
        }
        else
        {
            proceedToNextLevel = true; // Allow to transfer to next level as the ad won't return a callback
        }

        // loop until the scene is loaded
        while (!status.isDone)
        {
            loadProgress = status.progress;
            progressBar.value = loadProgress;
            if (loadProgress >= .9f)
            {
                break;
            }
            yield return null;
        }

        // now wait for ad result 
        while (!proceedToNextLevel)
        { //keep waitin' till there's an answer
            yield return null;
        } 
		
        // start the fade out
		yield return new WaitForSeconds(1);

        Camera.main.gameObject.SendMessage("FadeOut", 0.5f);

        // advance to scene once the fade in is complete
        status.allowSceneActivation = true;
        yield return status;
    }

    /// <summary>
    /// Every result, not just a finished video, lets loading continue, and only two results are
    /// logged.
    /// </summary>
    private void OnAdColonyResult(AdColonyService.EAdColonyResult result)
    {
        Debug.Log("Video Result: " + result.ToString());

        if (result == AdColonyService.EAdColonyResult.VIDEO_PLAYED)
        {
            FlurryAnalytics.Instance().LogEvent("Event_User_Viewed_Ad_AdColony");
        }
        else if (result == AdColonyService.EAdColonyResult.VIDEO_UNAVAILABLE)
        {
            FlurryAnalytics.Instance().LogEvent("Event_AdColony_AdUnavailable");
        }

        proceedToNextLevel = true;
    }

    private void OnInterstitialDismissed()
    {
        Debug.Log("Chartboost ad dismissed");
        proceedToNextLevel = true;
    }

    private void ShowAdConfirmation()
    {
        if (AdColonyService.Instance.AreVideosAvailable())
        {
            confirmationDialoguePanel.Activate();
            loadingPanel.Deactivate();
        }
        else
        {
            Debug.Log("AdColony had no available videos");
            proceedToNextLevel = true;
        }
    }

    /// <summary>
    /// The accept path then waits on OnAdColonyResult like the direct ad.
    /// </summary>
    private void AcceptAdConfirmation()
    {
        FlurryAnalytics.Instance().LogEvent("Prompt_Loader_ViewAd_Accept");
        confirmationDialoguePanel.Deactivate();
        AdColonyService.Instance.PlayVideo();
    }

    private void RejectAdConfirmation()
    {
        FlurryAnalytics.Instance().LogEvent("Prompt_Loader_ViewAd_Reject");
        confirmationDialoguePanel.Deactivate();
        proceedToNextLevel = true;
    }
}
