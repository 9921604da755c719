/*
 * Ties the Chartboost interstitial SDK to the component's lifetime. Enabling initializes it with
 * the free-app ID and signature and subscribes six handlers to CBManager events; disabling
 * destroys it and unsubscribes them. Pause state is forwarded to the SDK. ShowAd requests an
 * interstitial, and the handlers then log impressions, clicks, closes and load failures to Flurry.
 * Only a dismissal reaches game code, as a broadcast on SERVICES_CHARTBOOST_DISMISSED.
 */
using UnityEngine;
using Chartboost;

public class ChartboostService : MonoSingleton<ChartboostService>
{
    /// <summary>
    /// These are set in the Inspector; of the Android and iOS pairs, only the free Android pair is
    /// passed to the SDK in this class.
    /// </summary>
    public string androidAppId;
    public string androidAppSignature;
    public string androidFreeAppId;
    public string androidFreeAppSignature;

    public string iosAppId;
    public string iosAppSignature;
    public string iosFreeAppId;
    public string iosFreeAppSignature;

    void OnEnable()
    {
        CBBinding.init(androidFreeAppId, androidFreeAppSignature);

        CBManager.didFailToLoadInterstitialEvent += OnFailToLoadInterstitial;
        CBManager.didCloseInterstitialEvent += OnCloseInterstitial;
        CBManager.didCacheInterstitialEvent += OnCacheInterstitial;
        CBManager.didShowInterstitialEvent += OnShowInterstitial;
        CBManager.didClickInterstitialEvent += OnClickedInterstitial;
        CBManager.didDismissInterstitialEvent += OnDismissInterstitial;
    }

    void OnDisable()
    {
        CBBinding.destroy();

        // Each -= mirrors a += in OnEnable. Without them, re-enabling would subscribe every
        // handler a second time and each would run twice per event.
        CBManager.didFailToLoadInterstitialEvent -= OnFailToLoadInterstitial;
        CBManager.didCloseInterstitialEvent -= OnCloseInterstitial;
        CBManager.didCacheInterstitialEvent -= OnCacheInterstitial;
        CBManager.didShowInterstitialEvent -= OnShowInterstitial;
        CBManager.didClickInterstitialEvent -= OnClickedInterstitial;
        CBManager.didDismissInterstitialEvent -= OnDismissInterstitial;
    }

    void OnApplicationPause(bool paused)
    {
        // Passes Unity's pause flag straight to the SDK.
        CBBinding.pause(paused);
    }

    public void ShowAd()
    {
        Debug.Log("Displaying Chartboost ad");
        // Requests the interstitial at the location named default.
        CBBinding.showInterstitial("default");
    }
    #region Chartboost Callbacks

    void OnFailToLoadInterstitial(string location, CBManager.CBImpressionError error)
    {
        FlurryAnalytics.Instance().LogEvent("Event_Chartboost_AdUnavailable");
        Debug.Log("Intersitial load failed on location: " + location);
        Debug.Log("Error: " + error.ToString());
    }

    void OnShowInterstitial(string location)
    {
        FlurryAnalytics.Instance().LogEvent("Event_User_Viewed_Ad_Chartboost");
        Debug.Log("Intersitial is being shown on location: " + location);
    }

    void OnCloseInterstitial(string location)
    {
        FlurryAnalytics.Instance().LogEvent("Event_User_Closed_Ad_Chartboost");
        Debug.Log("Intersitial was closed on location: " + location);
    }

    void OnClickedInterstitial(string location)
    {
        FlurryAnalytics.Instance().LogEvent("Event_User_Clicked_Ad_Chartboost");
        Debug.Log("Intersitial was clicked on location: " + location);
    }


    void OnCacheInterstitial(string location)
    {
        Debug.Log("Intersitial has been cached on location: " + location);
    }
        
    void OnDismissInterstitial(string location)
    {
        // Passes DONT_REQUIRE_LISTENER and logs no Flurry event, unlike the other handlers.
        EventManager.Broadcast(GAME_EVENTS.SERVICES_CHARTBOOST_DISMISSED, MessengerMode.DONT_REQUIRE_LISTENER);
    }
    #endregion
}
