// Stand-in for the Chartboost Unity plugin's CBBinding: an interstitial is always available, shows and
// closes at once, answered through CBManager's events.
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		static bool initialized;

		public static void init(string appId, string appSignature)
		{
			Debug.Log("CBBinding.init: appId=" + appId);
			initialized = true;
		}

		public static void destroy()
		{
			Debug.Log("CBBinding.destroy");
			initialized = false;
		}

		public static void pause(bool paused)
		{
			Debug.Log("CBBinding.pause: " + paused);
		}

		public static void showInterstitial(string location)
		{
			if (!initialized)
			{
				Debug.Log("CBBinding.showInterstitial: not initialized");
				return;
			}
			Debug.Log("CBBinding.showInterstitial: " + location);
			CBManager.DidShowInterstitial(location);
			CBManager.DidDismissInterstitial(location);
			CBManager.DidCloseInterstitial(location);
		}

		// The back key closes an open ad; none stays open here.
		public static bool onBackPressed()
		{
			return false;
		}
	}
}
