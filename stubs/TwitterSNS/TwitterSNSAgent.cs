// Stand-in for the NeatPlug TwitterSNS plugin's TwitterSNSAgent: the events that answer TwitterSNS calls,
// and RetainGameObject, which keeps the first listener object across scenes and removes later copies.
using System;
using System.Collections.Generic;
using UnityEngine;
#pragma warning disable 0067 // raised by nothing here: sign-in succeeds, user info and timelines are never asked for

public static class TwitterSNSAgent
{
	public static event Action OnUserLoggedIn;
	public static event Action<string> OnUserFailedToLogIn;
	public static event Action OnUserLoggedOut;
	public static event Action OnScreenShotPosted;
	public static event Action<string> OnFailedToPostScreenShot;
	public static event Action OnMessagePosted;
	public static event Action<string> OnFailedToPostMessage;
	public static event Action<TwitterUserInfo> OnUserInfoArrived;
	public static event Action<string> OnFailedToGetUserInfo;
	public static event Action<List<TwitterTimelineStatus>> OnUserTimelineDataArrived;
	public static event Action<string> OnFailedToGetUserTimelineData;
	public static event Action OnImagePosted;
	public static event Action<string> OnFailedToPostImage;
	public static event Action<string> OnUserFollowed;
	public static event Action<string, string> OnFailedToFollowUser;

	public static void RetainGameObject(ref bool instanceFound, GameObject gameObject, GameObject[] objectsToKeep)
	{
		if (instanceFound)
		{
			UnityEngine.Object.Destroy(gameObject);
			return;
		}
		instanceFound = true;
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}

	internal static void UserLoggedIn() { if (OnUserLoggedIn != null) OnUserLoggedIn(); }
	internal static void UserLoggedOut() { if (OnUserLoggedOut != null) OnUserLoggedOut(); }
	internal static void MessagePosted() { if (OnMessagePosted != null) OnMessagePosted(); }
	internal static void FailedToPostMessage(string err) { if (OnFailedToPostMessage != null) OnFailedToPostMessage(err); }
	internal static void ScreenShotPosted() { if (OnScreenShotPosted != null) OnScreenShotPosted(); }
	internal static void FailedToPostScreenShot(string err) { if (OnFailedToPostScreenShot != null) OnFailedToPostScreenShot(err); }
	internal static void ImagePosted() { if (OnImagePosted != null) OnImagePosted(); }
	internal static void FailedToPostImage(string err) { if (OnFailedToPostImage != null) OnFailedToPostImage(err); }
	internal static void UserFollowed(string name) { if (OnUserFollowed != null) OnUserFollowed(name); }
	internal static void FailedToFollowUser(string name, string err) { if (OnFailedToFollowUser != null) OnFailedToFollowUser(name, err); }
}
