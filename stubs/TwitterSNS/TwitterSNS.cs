// Stand-in for the NeatPlug TwitterSNS plugin's TwitterSNS class: a plain sign-in service. Login succeeds;
// each post is logged and answered through TwitterSNSAgent's events (a failure when logged out).
using UnityEngine;

public class TwitterSNS
{
	static TwitterSNS instance;

	bool loggedIn;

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
		loggedIn = true;
		TwitterSNSAgent.UserLoggedIn();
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
		if (loggedIn)
			TwitterSNSAgent.MessagePosted();
		else
			TwitterSNSAgent.FailedToPostMessage("user not logged in");
	}

	public void PostScreenShot(string description)
	{
		Debug.Log("TwitterSNS.PostScreenShot: " + description);
		if (loggedIn)
			TwitterSNSAgent.ScreenShotPosted();
		else
			TwitterSNSAgent.FailedToPostScreenShot("user not logged in");
	}

	public void PostImage(byte[] image, string description)
	{
		Debug.Log("TwitterSNS.PostImage: " + (image == null ? 0 : image.Length) + " bytes, " + description);
		if (!loggedIn)
			TwitterSNSAgent.FailedToPostImage("user not logged in");
		else if (image == null || image.Length == 0)
			TwitterSNSAgent.FailedToPostImage("no image data");
		else
			TwitterSNSAgent.ImagePosted();
	}

	public void FollowUser(string userScreenName)
	{
		Debug.Log("TwitterSNS.FollowUser: " + userScreenName);
		if (loggedIn)
			TwitterSNSAgent.UserFollowed(userScreenName);
		else
			TwitterSNSAgent.FailedToFollowUser(userScreenName, "user not logged in");
	}
}
