/*
 * Logs one batch of Flurry events at Start: the free game version, the device language, and the
 * player's total score and stars taken from UserDataManager. The saved Facebook and game-service
 * auto-login settings are logged too, but only when those PlayerPrefs keys exist.
 */
using UnityEngine;

public class FlurryCustomSessionDataLogs : MonoBehaviour
{
    void Start()
    {
        FlurryAnalytics.Instance().LogEvent("Game_Version", new string[] { "Free" });

        LanguageCode deviceLanguage = Language.CurrentLanguage();
        string deviceLanguageStr = deviceLanguage.ToString();

        FlurryAnalytics.Instance().LogEvent("Settings_Game_Language", new string[]{"language:" + Language.CurrentLanguage().ToString()});

        if (PlayerPrefs.HasKey("FBAutoLogin"))
        {
            // Stored as an int; only 1 reads as enabled, and any other value reads as disabled.
            bool autoFBLogin = PlayerPrefs.GetInt("FBAutoLogin") == 1;
            FlurryAnalytics.Instance().LogEvent("Settings_Game_FBLogin", new string[] { "enabled:" + autoFBLogin.ToString() });
        }

        if (PlayerPrefs.HasKey("AutoGameServiceLogin"))
        {
            bool autoGameServiceLogin = PlayerPrefs.GetInt("AutoGameServiceLogin") == 1;
            FlurryAnalytics.Instance().LogEvent("Settings_Game_GameServiceLogin", new string[] { "enabled:" + autoGameServiceLogin.ToString() });
        }

        System.Collections.Generic.Dictionary<string, string> userParams = new System.Collections.Generic.Dictionary<string, string>();
        // The totals are summed over whatever level progress UserDataManager holds at this moment.
        userParams.Add("Score", MonoSingleton<UserDataManager>.Instance.GetTotalPlayerScore().ToString());
        userParams.Add("Stars", MonoSingleton<UserDataManager>.Instance.GetTotalPlayerStars().ToString());
        FlurryAnalytics.Instance().LogEvent("User_Status", userParams);
    }
}
