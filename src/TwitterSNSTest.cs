/*
 * Draws a test screen of immediate-mode buttons, each calling one TwitterSNS action through
 * TwitterSNS.Instance(), and quits on Escape. Posting an image first downloads it in a coroutine
 * and then posts its bytes.
 */
using UnityEngine;
using System.Collections;

public class TwitterSNSTest : MonoBehaviour
{
	/// <summary>
	/// Three buttons and four 10-pixel gaps fit the shorter screen side: at 1280x720, (720 - 40) /
	/// 3 ≈ 226.7, and the row ends at 30 + 3 × 226.7 = 710. Rows sit 70 apart: 60 high plus 10.
	/// </summary>
	private float _buttonWidth = (Mathf.Min(Screen.height, Screen.width) - 40.0f) / 3.0f;
	private float _buttonHeight = 60.0f;

	void OnGUI()
	{		
		// Post Message Only Test
		if (GUI.Button(new Rect(10.0f, 10.0f, _buttonWidth, _buttonHeight), "Post Message\n(Without Link)"))
		{
			// The random number makes each test post's text differ from the last.
			TwitterSNS.Instance().PostMessage("This is a test message. (TEST MSGID: " + UnityEngine.Random.value + ")");
		}
		
			// Post Message With Link Test
		if (GUI.Button(new Rect(20.0f + _buttonWidth, 10.0f, _buttonWidth, _buttonHeight), "Post Message\n(With Link)"))
		{
			TwitterSNS.Instance().PostMessage("Cool unity3d plugins here. (TEST MSGID: " + UnityEngine.Random.value + ")", "http://www.neatplug.com");
		}
		
		// Post ScreenShot Test
		if (GUI.Button(new Rect(30.0f + 2.0f * _buttonWidth, 10.0f, _buttonWidth, _buttonHeight), "Post ScreenShot"))
		{
			TwitterSNS.Instance().PostScreenShot("ScreenShot Description");
		}
		
		// Post Message + Image Test
		if (GUI.Button(new Rect(10.0f, 80.0f, _buttonWidth, _buttonHeight), "Post Image"))
		{
			StartCoroutine(LoadImageFromWeb("http://www.neatplug.com/img/neatplug-app-icon.png"));
		}
		
		// Follow User Test
		if (GUI.Button(new Rect(20.0f + _buttonWidth, 80.0f, _buttonWidth, _buttonHeight), "Follow User"))
		{
			TwitterSNS.Instance().FollowUser("neatplug");
		}
		
		// Login Test
		if (GUI.Button(new Rect(30.0f + 2.0f * _buttonWidth, 80.0f, _buttonWidth, _buttonHeight), "Login"))
		{
			TwitterSNS.Instance().Login();
		}
		
		// Logout Test
		if (GUI.Button(new Rect(10.0f, 150.0f, _buttonWidth, _buttonHeight), "Logout"))
		{
			TwitterSNS.Instance().Logout();
		}
		
		if (GUI.Button(new Rect(20.0f + _buttonWidth, 150.0f, _buttonWidth, _buttonHeight), "Is User Logged In?"))
		{
			Debug.Log("TwitterSNS.Instance().IsUserLoggedIn(): " + TwitterSNS.Instance().IsUserLoggedIn());
		}
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	/// <summary>
	/// The yield resumes once the download finishes; only then are the raw bytes passed to
	/// PostImage.
	/// </summary>
	IEnumerator LoadImageFromWeb(string url)
	{
		
		WWW www = new WWW (url);
		yield return www;
		
		// A failed download has no image to post.
		if (!string.IsNullOrEmpty(www.error))
			yield break;
		
		byte[] imgBytes = www.bytes;
		TwitterSNS.Instance().PostImage(imgBytes, "Image description");
	}
}
