/*
 * Runs Facebook sign-in. Start initializes the SDK silently and reports the install. A
 * SERVICES_FB_LOGIN event calls OnLogIn, which initializes first if needed and then logs in. Every
 * login outcome is broadcast on SERVICES_FB_LOGIN_RESULT as a SERVICE_RESULTS value plus an error
 * text, which is empty except on failure. The fbInitialized flag, set by either init callback,
 * decides whether OnLogIn must initialize before logging in.
 */
using UnityEngine;

public class FacebookService : MonoSingleton<FacebookService>
{
    /// <summary>
    /// Set only in the init callbacks, so it stays false until FB.Init reports completion.
    /// </summary>
    private bool fbInitialized;

    public void Start()
    {
        FB.Init(OnFbInitCompleteSilent, OnHideUnity);
    }

    void OnEnable()
    {
        EventManager.AddListener(GAME_EVENTS.SERVICES_FB_LOGIN, OnLogIn);
    }

    void OnDisable()
    {
        EventManager.RemoveListener(GAME_EVENTS.SERVICES_FB_LOGIN, OnLogIn);
    }

    public void OnLogIn()
    {
        if (!fbInitialized)
        {
            // Uses the init callback that continues into FbLogin, not the silent one used in
            // Start.
            FB.Init(OnFbInitComplete, OnHideUnity);
        }
        else
        {
            FbLogin();
        }
    }

    public bool IsLoggedIn()
    {
        return FB.IsLoggedIn;
    }

    void OnFbInitCompleteSilent()
    {
        Debug.Log("FB has initialized.");
        FB.PublishInstall(null);

        fbInitialized = true;
    }

    void OnFbInitComplete()
    {
        Debug.Log("FB has initialized.");
        fbInitialized = true;

        FbLogin();
    }

    void FbLogin()
    {
        Debug.Log("Facebook Login");
        if (!FB.IsLoggedIn)
        {
            Debug.Log("User was not already logged in");
            // Asks for the email and publish_actions permissions; the outcome arrives in
            // OnFbLogin.
            FB.Login("email,publish_actions", OnFbLogin);
        }
        else
        {
            Debug.Log("User was already logged in");
            // An existing session counts as SUCCESSFUL without calling Login again.
            Messenger<SERVICE_RESULTS, string>.Broadcast(EventManager.GetStringFromEnum(GAME_EVENTS.SERVICES_FB_LOGIN_RESULT), SERVICE_RESULTS.SUCCESSFUL, string.Empty);
        }
    }

    void OnFbLogin(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("There was an error when logging to FB: " + result.Error);
            Messenger<SERVICE_RESULTS, string>.Broadcast(EventManager.GetStringFromEnum(GAME_EVENTS.SERVICES_FB_LOGIN_RESULT), SERVICE_RESULTS.FAILED, result.Error);
        }
        else if (!FB.IsLoggedIn)
        {
            // No error but still not logged in is treated as the player cancelling.
            Debug.Log("FB login was cancelled by the player");
            Messenger<SERVICE_RESULTS, string>.Broadcast(EventManager.GetStringFromEnum(GAME_EVENTS.SERVICES_FB_LOGIN_RESULT), SERVICE_RESULTS.CANCELLED, string.Empty);
        }
        else
        {
            Debug.Log("Login was successful: UserId - " + FB.UserId);
            Messenger<SERVICE_RESULTS, string>.Broadcast(EventManager.GetStringFromEnum(GAME_EVENTS.SERVICES_FB_LOGIN_RESULT), SERVICE_RESULTS.SUCCESSFUL, string.Empty);
            FlurryAnalytics.Instance().LogEvent("Event_User_Connected_Facebook");
        }
    }

    /// <summary>
    /// Called by the SDK as the login UI covers or uncovers the game; here it only logs.
    /// </summary>
    void OnHideUnity(bool gameShown)
    {
        if (gameShown)
        {
            Debug.Log("Resume game, fb login finished");
        }
        else
        {
            Debug.Log("Hide/pause unity while fb login is going on");
        }
    }

    void OnFBResults(FBResult result)
    {
        Debug.Log("Result: " + result.Text.ToString());
        System.Collections.Generic.Dictionary<string, object> dict = new System.Collections.Generic.Dictionary<string, object>();
        // Parses the response text as a JSON object, then reads its name field.
        dict = Facebook.MiniJSON.Json.Deserialize(result.Text) as System.Collections.Generic.Dictionary<string, object>;
        Debug.Log("Profile: " + dict.ToString());
        string username = dict["name"].ToString();
        Debug.Log("Welcome: " + username);
    }
}
