using UnityEngine;

/// <summary>
/// Posts messages through TwitterSNS, logging in first when needed, and hands each result on as
/// SERVICES_TWITTER_RESULT.
/// </summary>
public class TwitterService : MonoSingleton<TwitterService>
{
	// The message waiting for the login to finish, or null.
	string pendingMessage;

	void OnEnable()
	{
		TwitterSNSAgent.OnUserLoggedIn += OnUserLoggedIn;
		TwitterSNSAgent.OnUserFailedToLogIn += OnUserFailedToLogIn;
		TwitterSNSAgent.OnMessagePosted += OnMessagePosted;
		TwitterSNSAgent.OnFailedToPostMessage += OnFailedToPostMessage;
	}

	void OnDisable()
	{
		TwitterSNSAgent.OnUserLoggedIn -= OnUserLoggedIn;
		TwitterSNSAgent.OnUserFailedToLogIn -= OnUserFailedToLogIn;
		TwitterSNSAgent.OnMessagePosted -= OnMessagePosted;
		TwitterSNSAgent.OnFailedToPostMessage -= OnFailedToPostMessage;
	}

	public void PostToTwitter(string message)
	{
		if (TwitterSNS.Instance().IsUserLoggedIn())
		{
			TwitterSNS.Instance().PostMessage(message);
		}
		else
		{
			pendingMessage = message;
			TwitterSNS.Instance().Login();
		}
	}

	void OnUserLoggedIn()
	{
		if (pendingMessage != null)
		{
			string message = pendingMessage;
			pendingMessage = null;
			TwitterSNS.Instance().PostMessage(message);
		}
	}

	void OnUserFailedToLogIn(string err)
	{
		if (pendingMessage != null)
		{
			pendingMessage = null;
			SendResult(SERVICE_RESULTS.FAILED, err);
		}
	}

	void OnMessagePosted()
	{
		SendResult(SERVICE_RESULTS.SUCCESSFUL, string.Empty);
	}

	void OnFailedToPostMessage(string err)
	{
		SendResult(SERVICE_RESULTS.FAILED, err);
	}

	/// <summary>
	/// Only the share score panel listens; a tweet from the main menu has nobody to tell.
	/// </summary>
	void SendResult(SERVICE_RESULTS result, string error)
	{
		EventManager<SERVICE_RESULTS, string>.Broadcast(GAME_EVENTS.SERVICES_TWITTER_RESULT, result, error, MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
