// Stand-in for the Chartboost Unity plugin's CBManager: the interstitial events the game subscribes to.
using System;
#pragma warning disable 0067 // load failure, cache and click come from calls the game does not make

namespace Chartboost
{
	public static class CBManager
	{
		/// <summary>
		/// This stub's enum is empty, unlike the plugin's, which names the reasons an interstitial
		/// fails to load.
		/// </summary>
		public enum CBImpressionError
		{
		}

		public static event Action<string, CBImpressionError> didFailToLoadInterstitialEvent;
		public static event Action<string> didCacheInterstitialEvent;
		public static event Action<string> didShowInterstitialEvent;
		public static event Action<string> didClickInterstitialEvent;
		public static event Action<string> didDismissInterstitialEvent;
		public static event Action<string> didCloseInterstitialEvent;

		internal static void DidShowInterstitial(string location)
		{
			if (didShowInterstitialEvent != null)
				didShowInterstitialEvent(location);
		}

		internal static void DidDismissInterstitial(string location)
		{
			if (didDismissInterstitialEvent != null)
				didDismissInterstitialEvent(location);
		}

		internal static void DidCloseInterstitial(string location)
		{
			if (didCloseInterstitialEvent != null)
				didCloseInterstitialEvent(location);
		}
	}
}
