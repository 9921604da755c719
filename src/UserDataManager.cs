/*
 * Holds the player's per-level progress and persists it as JSON in PlayerPrefs under the
 * GameProgress key. Init loads the saved data, or creates a first level entry if none exists.
 * SetLevelProgress merges each new result into its level and saves at once, and the total and
 * range getters sum stars and high scores over the list. A SERVICES_LOAD_GAME_DATA event replaces
 * the progress with the received JSON, and pressing Backspace wipes every preference and starts
 * over.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

[System.Serializable]
public class LevelProgress
{
    public int starsCollected;
    public float bestTime;
    public int highScore;

    public LevelProgress()
    {
        starsCollected = 0;
        // Starts at the largest float, so any real time is smaller under Mathf.Min.
        bestTime = float.MaxValue;
        highScore = 0;
    }

    public LevelProgress (int starsCollected, float bestTime, int highScore)
    {
        this.starsCollected = starsCollected;
        this.bestTime = bestTime;
        this.highScore = highScore;
    }
}

[System.Serializable]
public class GameProgress
{
    public List<LevelProgress> levelProgress;
    public bool tutorialShown;

    public GameProgress()
    {
        levelProgress = new List<LevelProgress>();
    }
}

public class UserDataManager : MonoSingleton<UserDataManager>
{
    public GameProgress gameProgress = new GameProgress();
    public int totalAvailableLevels = 15;

    void OnApplicationQuit()
    {
        Save();
    }

    void OnEnable()
    {
        EventManager<string>.AddListener(GAME_EVENTS.SERVICES_LOAD_GAME_DATA, OnCloudDataLoad);
    }

    void OnDisable()
    {
        EventManager<string>.RemoveListener(GAME_EVENTS.SERVICES_LOAD_GAME_DATA, OnCloudDataLoad);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            Clear();
        }
    }

    public override void Init()
    {
        Load();
    }

    public void SetLevelProgress(int level, int starsCollected, float time, int highScore)
    {
        // A level index at or past Count appends at the end, so the entry lands at index Count.
        // That equals level only when levels arrive in order, for example Count 3 and level 3.
        if(GetLevelCount() < level + 1)
        {
            gameProgress.levelProgress.Add(new LevelProgress(starsCollected, time, highScore));
        }
        else
        {
            // Keeps the best of each value. Stored 2 stars, 40s, 900 merged with a new 1 star,
            // 35s, 1200 gives 2 stars, 35s, 1200.
            gameProgress.levelProgress[level] = new LevelProgress(
                Mathf.Max(gameProgress.levelProgress[level].starsCollected, starsCollected),
                Mathf.Min(gameProgress.levelProgress[level].bestTime, time),
                Mathf.Max(gameProgress.levelProgress[level].highScore, highScore)
            );
        }

        Save();
    }

    public int GetLevelCount()
    {
        return gameProgress.levelProgress.Count;
    }

    public List<int> GetScoreValues(int startLevel, int endLevel)
    {
        int score = 0;
        int stars = 0;
        
        // Sums a half-open range that stops at Count: start 0 and end 5 with 3 levels sums levels
        // 0 to 2. The returned list holds the score first, then the stars.
        for (int i = startLevel; i < endLevel; i++)
        {
            if (i >= GetLevelCount())
                break;

            stars += gameProgress.levelProgress[i].starsCollected;
            score += gameProgress.levelProgress[i].highScore;
        }

        return new List<int>(){score, stars};
    }

    public int GetTotalPlayerScore()
    {
        int totalScore = 0;
        for(int i = 0; i < GetLevelCount(); ++i)
        {
            totalScore += gameProgress.levelProgress[i].highScore;
        }
        return totalScore;
    }

    public int GetTotalPlayerStars()
    {
        int totalStars = 0;
        for (int i = 0; i < GetLevelCount(); ++i)
        {
            totalStars += gameProgress.levelProgress[i].starsCollected;
        }
        return totalStars;
    }

    public int GetTotalStarsInLevels(int startLevel, int endLevel)
    {
        int totalStars = 0;

        for(int i = startLevel; i < Mathf.Min(GetLevelCount(), endLevel); ++i)
        {
            totalStars += gameProgress.levelProgress[i].starsCollected;
        }

        return totalStars;
    }

    public void Save()
    {
        // Only sets the PlayerPrefs value; unlike SaveTutorialShown, this does not call
        // PlayerPrefs.Save.
        string progressStr = JsonConvert.SerializeObject(gameProgress);
        PlayerPrefs.SetString("GameProgress", progressStr);
    }

    /// <summary>
    /// Replaces the whole progress object rather than merging into it, and writes it back only on
    /// the next Save.
    /// </summary>
    void OnCloudDataLoad(string jsonData)
    {
        //Deserialize our list of levels
        gameProgress = JsonConvert.DeserializeObject<GameProgress>(jsonData);
    }

    public void Load()
    {
        if (PlayerPrefs.HasKey("GameProgress"))
        {
            string progressStr = PlayerPrefs.GetString("GameProgress");
            gameProgress = JsonConvert.DeserializeObject<GameProgress>(progressStr);
        }
        else
        {
            CreateFirstLevelEntry();
        }
    }

    /// <summary>
    /// DeleteAll also removes TutorialShown, FBAutoLogin and AutoGameServiceLogin.
    /// </summary>
    public void Clear()
    {
        PlayerPrefs.DeleteAll();
        CreateFirstLevelEntry();
        Debug.Log("ProgressCleared");
    }

    public bool IsTutorialShown()
    {
        // Reads only the PlayerPrefs key, not GameProgress.tutorialShown.
        return PlayerPrefs.HasKey("TutorialShown");
    }

    public void SaveTutorialShown()
    {
        PlayerPrefs.SetInt("TutorialShown", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Goes through SetLevelProgress, so the fresh entry is saved at once, with no best time yet.
    /// </summary>
    void CreateFirstLevelEntry()
    {
        // An empty list makes SetLevelProgress take its append branch, since a Count of 0 is less
        // than 1.
        gameProgress = new GameProgress();
        SetLevelProgress(0, 0, float.MaxValue, 0);
    }
}
