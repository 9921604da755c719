/*
 * Wraps the AdColony video SDK as a singleton. Awake fills in the app and zone IDs, and Initialize
 * then hooks the SDK callbacks and configures it with the Android values. PlayVideo and
 * PlayVideoWithChance pick a zone and check that it has a video. They then show the ad or
 * broadcast a result on SERVICES_ADCOLONY_RESULT. A finished video broadcasts VIDEO_PLAYED later,
 * from its callback, and the availability callbacks keep a running count that AreVideosAvailable
 * reads.
 */
using UnityEngine;

public class AdColonyService : MonoSingleton<AdColonyService>
{
    public enum EAdColonyResult 
    {
        VIDEO_PLAYED,
        VIDEO_SKIPPED,
        VIDEO_UNAVAILABLE
    };

    private string androidAppId;
    private string[] androidZoneIdArr;

    private string iosAppID;
    private string[] iosZoneIdArr;

    /// <summary>
    /// Net count of availability callbacks across all zones: it goes up by one for each available
    /// and down by one for each unavailable.
    /// </summary>
    private int videosAvailable;

    void Awake()
    {
        androidAppId = "ADCOLONY_ANDROID_APP_ID";
        androidZoneIdArr = new string[] { "ADCOLONY_ANDROID_ZONE_ID" };

        iosAppID = "ADCOLONY_IOS_APP_ID";
        iosZoneIdArr = new string[] { "ADCOLONY_IOS_ZONE_ID" };

        // Runs after the IDs are set, because Configure passes androidAppId and androidZoneIdArr
        // to the SDK.
        Initialize();
    }

    public void Initialize()
    {
        // The callbacks are assigned with = rather than added, so calling Initialize again
        // replaces them instead of stacking duplicates.
        AdColony.OnVideoFinished = OnVideoFinished;
        AdColony.OnVideoStarted = OnVideoStarted;
        AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;

        AdColony.Configure(
            "version:1.0,store:google",
            androidAppId,
            androidZoneIdArr);
    }

    public void PlayVideoWithChance(float chancePercentageToShowVideo)
    {
        string zoneId = GetRandomZoneID();
        if (!AdColony.IsVideoAvailable(zoneId))
        {
            EventManager<EAdColonyResult>.Broadcast(GAME_EVENTS.SERVICES_ADCOLONY_RESULT, EAdColonyResult.VIDEO_UNAVAILABLE);
            return;
        }

        // Random.Range over floats includes both ends. With a chance of 25, a roll of 17.3 plays
        // and a roll of 60.0 broadcasts VIDEO_SKIPPED; any chance of 100 or more always plays.
        float random = UnityEngine.Random.Range(0.0f, 100.0f);
        if (random <= chancePercentageToShowVideo)
        {
            PlayVideo(zoneId);
        }
        else
        {
            EventManager<EAdColonyResult>.Broadcast(GAME_EVENTS.SERVICES_ADCOLONY_RESULT, EAdColonyResult.VIDEO_SKIPPED);
        }
    }

    public void PlayVideo()
    {
        string zoneId = GetRandomZoneID();
        if (!AdColony.IsVideoAvailable(zoneId))
        {
            EventManager<EAdColonyResult>.Broadcast(GAME_EVENTS.SERVICES_ADCOLONY_RESULT, EAdColonyResult.VIDEO_UNAVAILABLE);
        }
        else
        {
            PlayVideo(zoneId);
        }
    }

    public bool AreVideosAvailable()
    {
        // Example: two available callbacks followed by one unavailable leave the count at 1, so
        // this returns true.
        return videosAvailable >= 1;
    }

    private string GetRandomZoneID()
    {
        // Integer Random.Range excludes its max. With the single configured zone this is Range(0,
        // 0), which returns 0.
        return androidZoneIdArr[UnityEngine.Random.Range(0, androidZoneIdArr.Length - 1)];
    }

    // AdColony Video Finished Callback
    void OnVideoFinished( bool adWasShown )
    {
        Debug.Log( "AdColony video finished. Ad shown: " + adWasShown );
        // VIDEO_PLAYED is broadcast whatever adWasShown holds; the flag only reaches the log.
        EventManager<EAdColonyResult>.Broadcast(GAME_EVENTS.SERVICES_ADCOLONY_RESULT, EAdColonyResult.VIDEO_PLAYED);
    }

    // AdColony Video Started Callback
    void OnVideoStarted()
    {
        Debug.Log( "Video Started" );
    }

    // AdColony Availablility Changed Callback
    void OnAdAvailabilityChange( bool available, string zoneID )
    {
        if ( available )
        {
            Debug.Log( "Ads have become available in zone " + zoneID );
            videosAvailable++;
        }
        else
        {
            Debug.Log( "Ads have become unavailable in zone " + zoneID ); 
            videosAvailable--;
        }
    }

    // Plays a video ad in the given zone
    void PlayVideo( string zoneID )
    {
        Debug.Log("Play AdColony Video");
        AdColony.ShowVideoAd( zoneID );  
    }
}
