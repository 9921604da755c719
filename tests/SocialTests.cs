/*
 * Exercises the main menu's social features: the Facebook auto-login question and its stored
 * answer, login at start, sharing by Facebook, SMS and Twitter, game-service login, and the
 * settings and totals logged at start. The Start and Click helpers load the scene or send OnClick,
 * then run simulated time so responses settle before the asserts.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SocialTests : TestKit
{
	void Start()
	{
		Load("Main Menu");
		EngineHost.Run(1.5f);
	}

	static void Click(string name)
	{
		GameObject.Find(name).SendMessage("OnClick");
		EngineHost.Run(0.5f);
	}

	[Theory]
	[InlineData("AcceptButton", 1)]
	[InlineData("RejectButton", 0)]
	public void FirstStartAsksForFacebookAutoLoginUntilAnswered(string button, int stored)
	{
		Start();
		Click(button);
		Assert.Equal(stored, PlayerPrefs.GetInt("FBAutoLogin"));
		Assert.Equal(stored == 1, FB.IsLoggedIn);

		PlayerPrefs.Save();
		// After the answer is saved and Reset runs, the confirmation panel must stay hidden
		// whichever answer was stored.
		Reset();
		Start();
		Assert.False(GUIManager.Instance.confirmationDialoguePanel.gameObject.activeSelf);
	}

	[Fact]
	public void LaterStartWithAutoLoginLogsInAndTellsEveryListener()
	{
		PlayerPrefs.SetInt("FBAutoLogin", 1);
		Start();
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(new Color(0f, 0.4f, 1f), Object.FindObjectOfType<FacebookConnectButton>().buttonBackground.color);
		Assert.Contains("login successful", Log);
	}

	[Fact]
	public void ShareToFacebookLoggedOutLogsInThenPostsOnce()
	{
		PlayerPrefs.SetInt("FBAutoLogin", 0);
		Start();
		Click("FacebookShareButton");
		// The login event comes after the click, so the pending share must post exactly once when
		// the login arrives.
		EventManager.Broadcast(GAME_EVENTS.SERVICES_FB_LOGIN);
		Assert.True(FB.IsLoggedIn);
		Assert.Single(Regex.Matches(Log, "FB.Feed: .*name=A great shooter"));
		Click("FacebookShareButton");
		// A second click while logged in adds exactly one more feed call, for two in all.
		Assert.Equal(2, Regex.Matches(Log, "FB.Feed").Count);
	}

	[Fact]
	public void SharesBySmsAndTwitter()
	{
		List<SERVICE_RESULTS> results = new List<SERVICE_RESULTS>();
		// The listener is added before Start so that the results of the Twitter post are
		// collected.
		EventManager<SERVICE_RESULTS, string>.AddListener(GAME_EVENTS.SERVICES_TWITTER_RESULT, (r, e) => results.Add(r));
		Start();
		Click("SMSShareButton");
		Click("TwitterShareButton");
		Assert.Contains("Application.OpenURL: sms:?body=Try%20this%20shooter%20game%20on%20your%20phone%21\n", Log);
		Assert.Contains("TwitterSNS.PostMessage: I'm playing this shooter game", Log);
		Assert.Contains(SERVICE_RESULTS.SUCCESSFUL, results);
		Assert.DoesNotContain(SERVICE_RESULTS.FAILED, results);
	}

	[Fact]
	public void GameServicesLogInAtStartShowAchievementsAndLogOutFromSettings()
	{
		PlayerPrefs.SetInt("FBAutoLogin", 0);
		Start();
		// The game-service login pref reads 1 after start, even though this test never sets it.
		Assert.Equal(1, PlayerPrefs.GetInt("AutoGameServiceLogin"));
		Assert.True(Social.localUser.authenticated);
		GameObject.Find("MainMenuPanel").SendMessage("GameCenterConnect");
		Assert.Contains("ShowAchievementsUI", Log);
		Click("OptionsButton");
		Click("GameServiceToggle");
		Assert.False(Social.localUser.authenticated);
	}

	[Fact]
	public void StartLogsTheSettingsAndTotalsAndMeasuresTheSession()
	{
		UserDataManager.Instance.SetLevelProgress(0, 3, 40f, 900);
		PlayerPrefs.SetInt("FBAutoLogin", 0);
		PlayerPrefs.Save();
		Reset();
		Start();
		Assert.Contains("Settings_Game_FBLogin {enabled:False}", Log);
		Assert.Contains("Settings_Game_GameServiceLogin {enabled:True}", Log);
		// Score and stars come from the level 0 entry saved before Reset.
		Assert.Contains("User_Status {Score:900, Stars:3}", Log);
		Assert.Contains("MATBinding.MeasureSession", Log);
	}
}
