// Stand-in for Unity's Social API and UnityEngine.SocialPlatforms (ILocalUser, ISocialPlatform): Social forwards to
// Social.Active; until a platform (e.g. PlayGamesPlatform.Activate) is set, a signed-out one that refuses every call.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine {
	public static class Social {
		static ISocialPlatform active;
		public static ISocialPlatform Active {
			// Unity, with no platform set, falls back to a local platform whose user signs in and
			// whose reports succeed. This stub's fallback never authenticates and answers every
			// callback with false.
			get { return active ?? (active = new NoPlatform()); }
			set { active = value; }
		}
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

		// No social service on this device: nobody signs in and nothing is reported.
		class NoPlatform : ISocialPlatform, ILocalUser {
			public ILocalUser localUser { get { return this; } }
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { Refuse("Authenticate", callback); }
			public void ReportProgress(string achievementID, double progress, Action<bool> callback) { Refuse("ReportProgress", callback); }
			public void ReportScore(long score, string board, Action<bool> callback) { Refuse("ReportScore", callback); }
			public void ShowAchievementsUI() { Debug.Log("Social: no platform to show achievements"); }
			public void ShowLeaderboardUI() { Debug.Log("Social: no platform to show leaderboards"); }
			static void Refuse(string call, Action<bool> callback) {
				Debug.Log("Social: " + call + " refused, no social platform is active");
				if (callback != null) callback(false);
			}
		}
	}
}
