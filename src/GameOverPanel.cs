/*
 * Fills the end-of-level screen from GameManager state, choosing the win or loss group from the
 * flag given to SetMissionAccomplished, which must be set before the panel info refreshes. The
 * button handlers forward to the GameManager singleton, open the share panel, or show and hide a
 * buy-now confirmation dialogue whose string keys are set on every refresh.
 */
using UnityEngine;
using System.Collections;

public class GameOverPanel : GUIPanelBase 
{
    public UILabel scoreValueAccomplishedLabel;
    public UILabel highScoreAccomplishedValueLabel;
    
    public UILabel scoreValueFailedLabel;
    public UILabel highScoreFailedValueLabel;

    public UILabel continueLabel;
    public UILabel continueSubstanceCountLabel;
    public UIButton continueButton;
    
    public UISprite continueDisabledImage;
    
    public UIProgressBar starProgressBar;
    
    public GUIPanelBase shareScorePanel;
    
    public GameObject missionAccomplishedGroup;
    public GameObject missionFailedGroup;

    public ConfirmationDialoguePanel buyNowConfirmationPanel;

    public UISprite nextLockSprite;

    bool missionAccomplished = false;

    protected override void UpdatePanelInfo()
    {
        // Setting the keys here gives the dialogue its text before ShowBuyMessageDelayed can
        // activate it.
        buyNowConfirmationPanel.SetStringKeys("BUY_NOW_TITLE", "BUY_NOW_BODY", "BUY_NOW_ACCEPT", "BUY_NOW_REJECT");

        nextLockSprite.gameObject.SetActive(true);

        if(missionAccomplished)
        {
            missionAccomplishedGroup.SetActive(true);
            missionFailedGroup.SetActive(false);   
            
            // Maps 0 to 3 stars onto the bar, e.g. 2 stars gives about 0.6668.
            starProgressBar.value = (GameManager.starsObtained/3f) + 0.0001f;
            scoreValueAccomplishedLabel.text = GameManager.player.score.ToString();
            highScoreAccomplishedValueLabel.text = GameManager.highScore.ToString();

            AudioManager.FadeOutMusic(2f);
            AudioManager.PlaySFX("SFX_RDMRS_Player Win V7", gameObject, 1f, 1f, 0f, false);
        }
        else
        {
            missionAccomplishedGroup.SetActive(false);
            missionFailedGroup.SetActive(true);
            
            scoreValueFailedLabel.text = GameManager.player.score.ToString();
            highScoreFailedValueLabel.text = GameManager.highScore.ToString();
            
            // Shows the remaining continues with an "x" prefix, e.g. 3 gives "x3".
            continueSubstanceCountLabel.text = "x" + GameManager.player.continues.ToString();
            continueLabel.text = Language.Get("GAME_OVER_PANEL_CONTINUE");

            AudioManager.FadeOutMusic(2f);
            AudioManager.PlaySFX("SFX_RDMRS_Player Win V5", gameObject, 1f, 1f, 0f, false);
            
            if(GameManager.player.continues <= 0)
            {
                // Turning off both the button script and its collider stops it from reacting and
                // from receiving touches, and the disabled image is shown over it.
                continueButton.enabled = false;
                continueButton.gameObject.collider.enabled = false;
                continueDisabledImage.gameObject.SetActive(true);                
            }
        }
    }
    
    /// <summary>
    /// Must be started as a coroutine; it waits the given seconds and then shows the buy-now
    /// dialogue.
    /// </summary>
    public IEnumerator ShowBuyMessageDelayed(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        buyNowConfirmationPanel.Activate();
    }
    
    public void Next()
    {
        MonoSingleton<GameManager>.Instance.NextLevel();
    }
    
    public void Replay()
    {
        MonoSingleton<GameManager>.Instance.RestartGame();
    }
    
    public void Continue()
    {
        MonoSingleton<GameManager>.Instance.Continue();
    }
    
    public void Menu()
    {
        MonoSingleton<GameManager>.Instance.Exit();
    }
    
    public void Share()
    {
        shareScorePanel.Activate();
    }
    
    public void ShowBuyURL()
    {        
        FlurryAnalytics.Instance().LogEvent("Event_User_Viewed_AppStore");        
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorvero.redeemers");
    }
    
    public void HideBuyNowPanel()
    {
        buyNowConfirmationPanel.Deactivate();
    }
    
    public void SetMissionAccomplished(bool missionAccomplished)
    {
        // Only stores the flag; the screen changes on the next UpdatePanelInfo.
        this.missionAccomplished = missionAccomplished;
    }
}
