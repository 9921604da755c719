/*
 * Logs, when debug is on, each result event raised by TwitterSNSAgent: login and logout, posting
 * messages, screenshots and images, user info, timeline data and follows. Every handler only
 * writes a line to the console and changes no state. OnEnable subscribes the handlers to
 * TwitterSNSAgent's static events and OnDisable removes the same set. Awake hands a static flag to
 * TwitterSNSAgent.RetainGameObject and then calls TwitterSNS.Instance().
 */
using UnityEngine;
using System.Collections.Generic;

public class TwitterSNSListener : MonoBehaviour
{
	/// <summary>
	/// Every handler checks this flag; when it is false, events are still received but nothing is
	/// logged.
	/// </summary>
	public bool debug = true;

	
	#region EventListener Codes
	
	/// <summary>
	/// Static, so every instance of this component shares one value; it is passed by reference, so
	/// RetainGameObject can read and change it.
	/// </summary>
	static bool _instanceFound = false;
	
	void Awake()
	{
		// Awake runs before OnEnable, so this happens before any handler is subscribed.
		TwitterSNSAgent.RetainGameObject(ref _instanceFound, gameObject, null);
		TwitterSNS.Instance();
	}
	
	/// <summary>
	/// Adds each handler here and removes it in OnDisable, so events reach this component only
	/// while it is enabled.
	/// </summary>
	void OnEnable()
	{
		TwitterSNSAgent.OnUserLoggedIn				+= this.OnUserLoggedIn							;
		TwitterSNSAgent.OnUserFailedToLogIn			+= this.OnUserFailedToLogIn						;
		TwitterSNSAgent.OnUserLoggedOut				+= this.OnUserLoggedOut							;
		
		TwitterSNSAgent.OnScreenShotPosted			+= this.OnScreenShotPosted						;
		TwitterSNSAgent.OnFailedToPostScreenShot	+= this.OnFailedToPostScreenShot				;
		
		TwitterSNSAgent.OnMessagePosted				+= this.OnMessagePosted							;
		TwitterSNSAgent.OnFailedToPostMessage		+= this.OnFailedToPostMessage					;
		
		TwitterSNSAgent.OnUserInfoArrived			+= this.OnUserInfoArrived						;
		TwitterSNSAgent.OnFailedToGetUserInfo		+= this.OnFailedToGetUserInfo					;
		
		TwitterSNSAgent.OnUserTimelineDataArrived	+= this.OnUserTimelineDataArrived				;
		TwitterSNSAgent.OnFailedToGetUserTimelineData	+= this.OnFailedToGetUserTimelineData		;
		
		TwitterSNSAgent.OnImagePosted				+= this.OnImagePosted							;
		TwitterSNSAgent.OnFailedToPostImage			+= this.OnFailedToPostImage						;
				
		TwitterSNSAgent.OnUserFollowed				+= this.OnUserFollowed							;
		TwitterSNSAgent.OnFailedToFollowUser		+= this.OnFailedToFollowUser					;
	}

	/// <summary>
	/// Must remove exactly the handlers added in OnEnable; any that is left would keep the static
	/// event holding a delegate to this component after it is disabled or destroyed.
	/// </summary>
	void OnDisable()
	{
		TwitterSNSAgent.OnUserLoggedIn				-= this.OnUserLoggedIn							;
		TwitterSNSAgent.OnUserFailedToLogIn			-= this.OnUserFailedToLogIn						;
		TwitterSNSAgent.OnUserLoggedOut				-= this.OnUserLoggedOut							;
		
		TwitterSNSAgent.OnScreenShotPosted			-= this.OnScreenShotPosted						;
		TwitterSNSAgent.OnFailedToPostScreenShot	-= this.OnFailedToPostScreenShot				;

		TwitterSNSAgent.OnMessagePosted				-= this.OnMessagePosted							;
		TwitterSNSAgent.OnFailedToPostMessage		-= this.OnFailedToPostMessage					;

		TwitterSNSAgent.OnUserInfoArrived			-= this.OnUserInfoArrived						;
		TwitterSNSAgent.OnFailedToGetUserInfo		-= this.OnFailedToGetUserInfo					;

		TwitterSNSAgent.OnUserTimelineDataArrived	-= this.OnUserTimelineDataArrived				;
		TwitterSNSAgent.OnFailedToGetUserTimelineData	-= this.OnFailedToGetUserTimelineData		;

		TwitterSNSAgent.OnImagePosted				-= this.OnImagePosted							;
		TwitterSNSAgent.OnFailedToPostImage			-= this.OnFailedToPostImage						;
		
		TwitterSNSAgent.OnUserFollowed				-= this.OnUserFollowed							;
		TwitterSNSAgent.OnFailedToFollowUser		-= this.OnFailedToFollowUser					;
	}

	void OnUserLoggedIn()
	{
		if ( debug )
		{
			Debug.Log(GetType().ToString() + " - OnUserLoggedIn() Fired.");
		}
	}
	
	/// <summary>
	/// Failure handlers get the error text from the agent and append it to their log line.
	/// </summary>
	void OnUserFailedToLogIn(string err)
	{
		if ( debug )
		{
			Debug.Log(GetType().ToString() + " - OnUserFailedToLogIn() Fired. Error: " + err);
		}
	}
	
	void OnUserLoggedOut()
	{
		if ( debug )
		{
			Debug.Log(GetType().ToString() + " - OnUserLoggedOut() Fired.");
		}
	}

	void OnScreenShotPosted()
	{
		if ( debug )
		{
			Debug.Log(GetType().ToString() + " - OnScreenShotPosted() Fired.");
		}
	}
	
	void OnFailedToPostScreenShot(string err)
	{
		if ( debug )
		{
			Debug.Log(GetType().ToString() + " - OnFailedToPostScreenShot() Fired. Error: " + err);
		}
	}
	
	void OnImagePosted()
	{
		if ( debug )
		{
			Debug.Log(GetType().ToString() + " - OnImagePosted() Fired.");
		}
	}
	
	void OnFailedToPostImage(string err)
	{
		if ( debug )
		{
			Debug.Log(GetType().ToString() + " - OnFailedToPostImage() Fired. Error: " + err);
		}
	}
	
	void OnMessagePosted()
	{
		if ( debug )
		{
			Debug.Log(GetType().ToString() + " - OnMessagePosted() Fired.");
		}
	}
	
	void OnFailedToPostMessage(string err)
	{
		if ( debug )
		{
			Debug.Log(GetType().ToString() + " - OnFailedToPostMessage() Fired. Error: " + err);
		}
	}
	
	/// <summary>
	/// Logs the id, creation date and text of each status, numbered from 0.
	/// </summary>
	void OnUserTimelineDataArrived(List<TwitterTimelineStatus> statuses)
	{
		if ( debug )
		{
			Debug.Log(GetType().ToString() + " - OnUserTimelineDataArrived() Fired.");
			
			// A null list is skipped, and an empty list logs only the fired line.
			if (statuses != null)
			{
				for (int i = 0; i < statuses.Count; i++)
				{
					Debug.Log("StatusInfo[" + i + "]: id -> " + statuses[i].id + ", dateCreated -> " + statuses[i].dateCreated + ", text -> " + statuses[i].text);
				}
			}
		}
	}
	
	void OnFailedToGetUserTimelineData(string err)
	{
		if ( debug )
		{
			Debug.Log(GetType().ToString() + " - OnFailedToGetUserTimelineData() Fired. Error: " + err);
		}
	}
	
	void OnUserInfoArrived(TwitterUserInfo userInfo)
	{
		if ( debug )
		{
			Debug.Log(GetType().ToString() + " - OnUserInfoArrived Fired. id -> " + userInfo.id + ", screenName -> " + userInfo.screenName);
		}
	}
	
	void OnFailedToGetUserInfo(string err)
	{
		if ( debug )
		{
			Debug.Log(GetType().ToString() + " - OnFailedToGetUserInfo() Fired. Error: " + err);
		}
	}
	
	void OnUserFollowed(string userScreenName)
	{
		if ( debug )
		{
			Debug.Log(GetType().ToString() + " - OnUserFollowed() Fired. userScreenName: " + userScreenName);
		}
	}
	
	/// <summary>
	/// The only two-argument handler: it gets the screen name it tried to follow as well as the
	/// error.
	/// </summary>
	void OnFailedToFollowUser(string userScreenName, string err)
	{
		if ( debug )
		{
			Debug.Log(GetType().ToString() + " - OnFailedToFollowUser() Fired. userScreenName -> " + userScreenName + ", Error -> " + err);
		}
	}
	
	#endregion
}
