/*
 * Shows a level's stars, lock state and download progress, which is read from PlayerPrefs under
 * the level's download URL key. A click on an unlocked level fades the camera for half a second
 * and then loads the "Loader" scene after saving which level to open; level 0 needs no download,
 * and other levels need their stored progress to equal 1.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour 
{
    const float MAX_STARS = 3f;
    
    public UISprite mainSprite;
    public UISprite lockSprite;
    public UIProgressBar progressBar;
    public UIProgressBar downloadProgressBar;
    public UILabel levelNumberLabel;
    
    int levelIndex;
    bool unlocked;
    
    bool loadingLevel;
    
    void OnEnable()
    {
        // Resetting on enable lets a later visit load a level again after an earlier click.
        loadingLevel = false;
    }
    
    void Update()
    {
        // Polled every frame, so progress written to PlayerPrefs shows on the button as it
        // changes.
        downloadProgressBar.value = PlayerPrefs.GetFloat(AdditionalContentDownloader.GetLevelDownloadURL(levelIndex), 0f);
    }
    
    public void SetInfo(int levelIndex, int stars, bool unlocked)
    {
        // Locked levels are drawn at half brightness.
        mainSprite.color = (unlocked)? Color.white : new Color(0.5f, 0.5f, 0.5f, 1f);
        
        this.levelIndex = levelIndex;
        this.unlocked = unlocked;
        
        // Fills the star bar as a fraction of three, e.g. 2 stars gives about 0.667.
        progressBar.value = stars / MAX_STARS;
                
        levelNumberLabel.text = (unlocked)? string.Format(Language.Get("LEVEL_BUTTON_TITLE"), levelIndex + 1) : string.Empty;
        // Names the object after its zero-padded index, e.g. 3 becomes "03".
        name = string.Format("{0:00}", levelIndex);
        
        lockSprite.gameObject.SetActive(!unlocked);
    }

    public void ClearDownloadProgress()
    {
        PlayerPrefs.SetFloat(AdditionalContentDownloader.GetLevelDownloadURL(levelIndex), 0f);
        Debug.Log("Download progress Cleared on button " + name);
    }
    
    void OnClick()
    {         
        // When the OverrideLocks key exists, a fully downloaded level above index 4 counts as
        // unlocked for this button.
        if(PlayerPrefs.HasKey("OverrideLocks") && levelIndex > 4 && 
           PlayerPrefs.GetFloat(AdditionalContentDownloader.GetLevelDownloadURL(levelIndex), 0f) == 1f)
        {
            Debug.Log("Overriden");
            unlocked = true;
        }
        
        if(unlocked && !loadingLevel)
        {
            // Level 0 loads at once; other levels load only when their download progress is
            // exactly 1, and otherwise an alert is shown.
            if(levelIndex >= 1)
            {
                if(PlayerPrefs.GetFloat(AdditionalContentDownloader.GetLevelDownloadURL(levelIndex), 0f) == 1f)
                {
                    // The flag blocks repeated clicks during the fade.
                    loadingLevel = true;
                    Camera.main.gameObject.SendMessage("FadeOut", 0.5f);
                    Invoke("LoadLevel", 0.5f);
                }
                else
                {
                    GUIManager.Instance.alertPanel.SetStringKeys("ALERT_LEVEL_DOWNLOAD_TITLE", 
                                                                 "ALERT_LEVEL_DOWNLOAD_MESSAGE", 
                                                                 "ALERT_OK_BUTTON");
                    GUIManager.Instance.alertPanel.Activate();
                }
            }
            else
            {
                loadingLevel = true;
                Camera.main.gameObject.SendMessage("FadeOut", 0.5f);
                Invoke("LoadLevel", 0.5f);
            }
        }
        
        // Any level above 0 also asks the level select panel to show the free-version warning,
        // even when it loads.
        if(levelIndex > 0)
            GUIManager.Instance.levelSelectPanel.SendMessage("ShowFreeVersionWarning");
    }
    
    void LoadLevel()
    {
        // These PlayerPrefs keys persist across the scene change, e.g. index 3 stores "Game 03"
        // and LevelIndex 3.
        PlayerPrefs.SetString("LevelToLoad", string.Format("Game {0:00}", levelIndex));
        
        Debug.Log(string.Format("Game {0:00}", levelIndex));
        
        PlayerPrefs.SetInt("LevelIndex", levelIndex);
        
        Application.LoadLevel("Loader");
    }
}
