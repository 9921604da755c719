using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdditionalContentDownloader : MonoSingleton<AdditionalContentDownloader>
{
	/// <summary>
	/// Indexed by level number, from 5 through 14; entries 0 to 4 are never read by the download
	/// loop. Each entry is passed as the expected CRC for that level's bundle.
	/// </summary>
	private static uint[] crciOS = {0,0,0,0,0,821372067,3527684166,74989346,1110919096,2309752740,2539440541,1935369934,980182050,3668465573,764171932};
	private static uint[] crcANDROID = {0,0,0,0,0,392458560,2750168710,3704432993,1857693531,2729455104,460195718,591117015,1728703365,3401123634,3278444745};
	
	// Each level's bundle stays loaded once downloaded, until the same level is downloaded again.
	private AssetBundle[] loadedBundles = new AssetBundle[15];
	// The request under way, which StopDownload lets go.
	private WWW download;
	
	public override void Init ()
	{
		DontDestroyOnLoad(gameObject);
		
		// Clears the saved progress for levels 5 to 14 so a new session starts from zero instead
		// of showing earlier values.
		for(int i = 5; i < 15; i++)
		{
	        string url = GetLevelDownloadURL(i);
	        PlayerPrefs.DeleteKey(url);
		}
		// Each session downloads the levels again (from the cache when they are there).
		StartDownload();
	}
	
	public static string GetLevelDownloadURL(int levelIndex)
	{

			// For level 7 this yields ".../ANDROID/DLC_ANDROID_07.unity3d"; {1:00} pads single
			// digits to two places.
			return System.String.Format("https://s3.amazonaws.com/example-bucket/{0}/DLC_{0}_{1:00}.unity3d", "ANDROID", levelIndex);
	}
	
	public void StartDownload()
	{
		StartCoroutine(DownloadCoroutine());
	}
	
	public void StopDownload()
	{
		StopAllCoroutines();
		// The request the halted coroutine waited on is let go too.
		if (download != null)
			download.Dispose();
	}
	
	IEnumerator DownloadCoroutine()
	{
	    while (!Caching.ready)
	      yield return null;
	
	    Debug.Log("Download coroutine started");

	    for (int i = 5; i < 15; i++)
	    {
	        string url = GetLevelDownloadURL(i);
	        // Levels download one after another, each finishing before the next begins.
	        // StopDownload halts the whole chain.
	        yield return StartCoroutine(DownloadAndCache(url, i, 2));
	    }

	    yield return null;
	}
	
	IEnumerator DownloadAndCache(string url, int levelIndex, int version)
	{
		uint crc = crcANDROID[levelIndex];
		
	    // A bundle still loaded from an earlier download of this level could not be loaded again.
	    if (loadedBundles[levelIndex] != null)
	        loadedBundles[levelIndex].Unload(false);
	
	    // With the same URL and version 2, a bundle already in the cache is loaded from there
	    // rather than downloaded again.
	    WWW www = WWW.LoadFromCacheOrDownload(url, version, crc);
	    download = www;
		
	    while (!www.isDone)
	    {
	        // Progress is stored in PlayerPrefs under the level's URL, so other code can poll it
	        // by level. On error the value is never set to 1.0.
	        PlayerPrefs.SetFloat(GetLevelDownloadURL(levelIndex), www.progress);
	        yield return null;
	    }
	
	    yield return null;
	
	    if (!string.IsNullOrEmpty(www.error))
	    {
	        Debug.Log(www.error);
	        www.Dispose();
	        yield break;
	    }
	
	    AssetBundle bundle = www.assetBundle;
	    bundle.LoadAll();
	    loadedBundles[levelIndex] = bundle;
	    PlayerPrefs.SetFloat(GetLevelDownloadURL(levelIndex), 1.0f);
	    www.Dispose();
	}
}
