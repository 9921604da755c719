// Stand-in for the Facebook Unity SDK's FB class: a plain sign-in service that logs what is posted.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);
public delegate void FacebookDelegate(FBResult result);

public static class FB
{
	static HideUnityDelegate hideUnity;
	// The login dialog answers on the next frame, as the SDK's does; this kept object waits for it.
	static LoginDialog dialog;
	class LoginDialog : MonoBehaviour { }

	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
	{
		Debug.Log("FB.Init");
		hideUnity = onHideUnity;
		onInitComplete();
	}

	// The login dialog hides the game while it is open; the sign-in succeeds.
	public static void Login(string scope, FacebookDelegate callback = null)
	{
		Debug.Log("FB.Login: scope=" + scope);
		if (hideUnity != null)
			hideUnity(false);
		if (dialog == null)
		{
			dialog = new GameObject("FB Login Dialog").AddComponent<LoginDialog>();
			Object.DontDestroyOnLoad(dialog.gameObject);
		}
		dialog.StartCoroutine(Answer(callback));
	}

	static IEnumerator Answer(FacebookDelegate callback)
	{
		yield return null;
		IsLoggedIn = true;
		UserId = "local-user";
		if (hideUnity != null)
			hideUnity(true);
		if (callback != null)
			callback(new FBResult(""));
	}

	public static void PublishInstall(FacebookDelegate callback)
	{
		Debug.Log("FB.PublishInstall");
	}

	// A Graph API call: logged with its form data, answered with no error and an empty text.
	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData)
	{
		string data = "";
		foreach (KeyValuePair<string, string> pair in formData)
			data += " " + pair.Key + "=" + pair.Value;
		Debug.Log("FB.API: " + method + " " + query + data);
		callback(new FBResult(""));
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture)
	{
		Debug.Log("FB.Feed: toId=" + toId + ", link=" + link + ", name=" + linkName + ", caption=" + linkCaption
			+ ", description=" + linkDescription + ", picture=" + picture);
	}
}
