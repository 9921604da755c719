/*
 * Fills the level buttons for the mission stored in PlayerPrefs, with five levels per mission, and
 * fades a free-version warning in and out on request. On refresh only the mission's first level is
 * shown as unlocked with its saved stars and score; every other button gets zero stars and is
 * locked unless its index is 0.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectPanel : LevelSelectorPanelBase 
{
    public int unlockedLevels;
    
    public UILabel missionScoreLabel;
    public UILabel missionStarLabel;
    
    public UILabel freeVersionWarningLabel;
    
    private bool showingFreeVersionWarning;

    protected override void UpdatePanelInfo()
    {
        int gameCount = (MonoSingleton<UserDataManager>.Instance.gameProgress.levelProgress).Count;
        
        int totalStars = 0;
        int totalScore = 0;            

        int mission = PlayerPrefs.GetInt("Mission", 0);
        
        freeVersionWarningLabel.alpha = 0;

        if(0 < gameCount)
        {
            // Mission 2, for example, reads the progress at index 10 for the first button.
            LevelProgress levelProgress = MonoSingleton<UserDataManager>.Instance.gameProgress.levelProgress[mission * 5];
            buttons[0].GetComponent<LevelButton>().SetInfo(mission * 5, levelProgress.starsCollected, true);
            
            totalStars += levelProgress.starsCollected;
            totalScore += levelProgress.highScore;
        }
        
        for(int i = 1; i < buttons.Count; i++)
        {
            int gameIndex = mission * 5 + i;

            buttons[i].GetComponent<LevelButton>().SetInfo(gameIndex, 0, gameIndex == 0);
        }
        
        missionScoreLabel.text = totalScore.ToString();
        // The star total is counted out of three per button, e.g. maxButtons 5 gives "x/15".
        missionStarLabel.text = string.Format("{0}/{1}", totalStars, 3 * maxButtons);
        
        // Stops any warning fade already running; the label alpha was set to 0 above.
        StopAllCoroutines();
    }
    
    protected override void OnActivate()
    {
        FlurryAnalytics.Instance().LogTimedEvent("Event_User_Viewed_LevelSelect");
    }
    
    protected override void OnDeactivate()
    {
        FlurryAnalytics.Instance().EndTimedEvent("Event_User_Viewed_LevelSelect");
    }
    
    public void ShowFreeVersionWarning()
    {        
        // The flag keeps repeated clicks from starting overlapping fades.
        if(!showingFreeVersionWarning)
        {
            StartCoroutine(ShowFreeVersionWarningCoroutine());
        }
    }
    
    private IEnumerator ShowFreeVersionWarningCoroutine()
    {
        showingFreeVersionWarning = true;
        
        float t = 0f;
        
        // The label fades in over about one second, stays for 3 seconds, then fades out over about
        // one second.
        while(t < 1f)
        {
            freeVersionWarningLabel.alpha = Mathf.Lerp(0f, 1f, t);
            
            yield return null;
            t += Time.deltaTime;
        }
        
        yield return new WaitForSeconds(3f);
        
        t = 0f;
        
        while(t < 1f)
        {
            freeVersionWarningLabel.alpha = Mathf.Lerp(1f, 0f, t);
            
            yield return null;
            t += Time.deltaTime;
        }
        
        showingFreeVersionWarning = false;
    }
}
