using UnityEngine;

public class GooglePlayService : MonoSingleton<GooglePlayService>
{
    bool isLoggedIn;

    /// <summary>
    /// Activate makes Play Games the Social platform. Login and score posting rely on this having
    /// run, so it runs when the service wakes, before the menu's Awake logs in.
    /// </summary>
    public override void Init()
    {
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();
    }

    public void Login()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Google Play Authentication successful");
                FlurryAnalytics.Instance().LogEvent("Event_User_Connected_GoogleGameServices");
            }
            else
            {
                Debug.Log("Google Play Authentication not successful");
            }
        });
    }

    public void PostScoreToGlobalLeaderboard(int score)
    {
        // When the player isn't signed in, the score is dropped, not queued.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, "GLOBAL_LEADERBOARD_ID", (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Post to leaderboard successful");
                }
                else
                {
                    Debug.Log("Post to leaderboard not successful");
                }
            });
        }
    }
}
