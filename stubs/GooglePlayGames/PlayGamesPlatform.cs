// Stand-in for the Google Play Games plugin's PlayGamesPlatform: a plain sign-in service that Activate
// makes Social.Active. Sign-in succeeds; reports are logged and answered (false while signed out).
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;

		readonly PlayGamesLocalUser user;

		PlayGamesPlatform()
		{
			user = new PlayGamesLocalUser(this);
		}

		// Kept as set; this stand-in logs every call anyway.
		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
					instance = new PlayGamesPlatform();
				return instance;
			}
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		public void Authenticate(Action<bool> callback)
		{
			Debug.Log("PlayGames: sign in");
			user.authenticated = true;
			callback(true);
		}

		public void SignOut()
		{
			Debug.Log("PlayGames: sign out");
			user.authenticated = false;
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Answer("ReportProgress: " + achievementID + " " + progress, callback);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			Answer("IncrementAchievement: " + achievementID + " +" + steps, callback);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Answer("ReportScore: " + score + " to " + board, callback);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("PlayGames: ShowAchievementsUI");
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("PlayGames: ShowLeaderboardUI");
		}

		void Answer(string call, Action<bool> callback)
		{
			Debug.Log("PlayGames: " + call);
			callback(user.authenticated);
		}
	}
}
