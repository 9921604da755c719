// Stand-in for the AdColony Unity SDK's AdColony class: every configured zone has a video available
// (Configure reports each one); a video starts and finishes at once, through the game's delegates.
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
	public delegate void VideoStartedDelegate();
	public delegate void VideoFinishedDelegate(bool adShown);
	public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);

	public static VideoStartedDelegate OnVideoStarted;
	public static VideoFinishedDelegate OnVideoFinished;
	public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;

	static readonly List<string> zones = new List<string>();

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		Debug.Log("AdColony.Configure: " + appVersion + ", appId=" + appId + ", zones=" + string.Join(",", zoneIds));
		foreach (string zone in zoneIds)
		{
			if (!zones.Contains(zone))
				zones.Add(zone);
			if (OnAdAvailabilityChange != null)
				OnAdAvailabilityChange(true, zone);
		}
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return zones.Contains(zoneId);
	}

	public static bool ShowVideoAd(string zoneId)
	{
		if (!IsVideoAvailable(zoneId))
			return false;
		Debug.Log("AdColony.ShowVideoAd: " + zoneId);
		if (OnVideoStarted != null)
			OnVideoStarted();
		if (OnVideoFinished != null)
			OnVideoFinished(true);
		return true;
	}
}
