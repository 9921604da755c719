// Stand-in for the NeatPlug TwitterSNS plugin's TwitterSNS class: a plain sign-in service. Login succeeds;
// each call is logged, and a login, post or follow is answered through TwitterSNSAgent's events (a
// failure when logged out) on the next frame, as the plugin answers from its native side.
using System;
using System.Collections;
using UnityEngine;

public class TwitterSNS
{
	static TwitterSNS instance;

	bool loggedIn;
	// A kept object that runs the answers on the next frame.
	static Answerer answerer;
	class Answerer : MonoBehaviour { }

	public static TwitterSNS Instance()
	{
		if (instance == null)
			instance = new TwitterSNS();
		return instance;
	}

	public bool IsUserLoggedIn()
	{
		return loggedIn;
	}

	public void Login()
	{
		Debug.Log("TwitterSNS.Login");
		Later(() => { loggedIn = true; TwitterSNSAgent.UserLoggedIn(); });
	}

	public void Logout()
	{
		Debug.Log("TwitterSNS.Logout");
		loggedIn = false;
		TwitterSNSAgent.UserLoggedOut();
	}

	public void PostMessage(string message, string link = null)
	{
		Debug.Log("TwitterSNS.PostMessage: " + message + (link != null ? " " + link : ""));
		Later(() => { if (loggedIn) TwitterSNSAgent.MessagePosted(); else TwitterSNSAgent.FailedToPostMessage("user not logged in"); });
	}

	public void PostScreenShot(string description)
	{
		Debug.Log("TwitterSNS.PostScreenShot: " + description);
		Later(() => { if (loggedIn) TwitterSNSAgent.ScreenShotPosted(); else TwitterSNSAgent.FailedToPostScreenShot("user not logged in"); });
	}

	public void PostImage(byte[] image, string description)
	{
		Debug.Log("TwitterSNS.PostImage: " + (image == null ? 0 : image.Length) + " bytes, " + description);
		Later(() => {
			if (!loggedIn)
				TwitterSNSAgent.FailedToPostImage("user not logged in");
			else if (image == null || image.Length == 0)
				TwitterSNSAgent.FailedToPostImage("no image data");
			else
				TwitterSNSAgent.ImagePosted();
		});
	}

	public void FollowUser(string userScreenName)
	{
		Debug.Log("TwitterSNS.FollowUser: " + userScreenName);
		Later(() => { if (loggedIn) TwitterSNSAgent.UserFollowed(userScreenName); else TwitterSNSAgent.FailedToFollowUser(userScreenName, "user not logged in"); });
	}

	static void Later(Action answer)
	{
		if (answerer == null)
		{
			answerer = new GameObject("TwitterSNS Answers").AddComponent<Answerer>();
			UnityEngine.Object.DontDestroyOnLoad(answerer.gameObject);
		}
		answerer.StartCoroutine(Answer(answer));
	}

	static IEnumerator Answer(Action answer)
	{
		yield return null;
		answer();
	}
}
