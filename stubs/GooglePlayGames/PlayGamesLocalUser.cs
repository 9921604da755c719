// Stand-in for the Google Play Games plugin's PlayGamesLocalUser: the signed-in player; Authenticate signs
// in through the platform.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		readonly PlayGamesPlatform platform;

		internal PlayGamesLocalUser(PlayGamesPlatform platform)
		{
			this.platform = platform;
		}

		public bool authenticated { get; internal set; }

		public void Authenticate(Action<bool> callback)
		{
			platform.Authenticate(callback);
		}
	}
}
