/*
 * Maps each achievement enum value to a service ID and a target step count, reports progress to
 * Google Play Games through Unity's Social API, and keeps a local counter per achievement in
 * PlayerPrefs under the enum value's name. Awake fills both tables, so every report depends on
 * Awake having run first. The incremental and unlock reports return early when the local user is
 * not authenticated. They update PlayerPrefs and send the milestone analytics event only inside
 * the service's success callback. Score reporting posts to Facebook when logged in and,
 * separately, to the Google Play leaderboard when authenticated.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using Facebook;
using Facebook.MiniJSON;

public class AchievementManager : MonoSingleton<AchievementManager>
{
	/// <summary>
	/// Service ID for each achievement; a lookup for a missing value gives an empty string, which
	/// is still sent to the service.
	/// </summary>
	private Dictionary<EAchivement, string> achievementIdDict;
	/// <summary>
	/// Target count per achievement; entries with 1 complete in a single step.
	/// </summary>
	private Dictionary<EAchivement, int> achievementStepDict;

	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so each enum value may appear at most once in each
	/// table.
	/// </summary>
	private void Awake() {
		achievementIdDict = new Dictionary<EAchivement, string>();
		achievementStepDict = new Dictionary<EAchivement, int>();
		SetupAchievementsIds();
		SetupAchievementSteps();
	}

	private void SetupAchievementsIds() {

		achievementIdDict.Add (EAchivement.COMPLETE_25_WAVES, "YOUR_ACHIEVEMENT_ID_01");
		achievementIdDict.Add (EAchivement.COMPLETE_100_WAVES, "YOUR_ACHIEVEMENT_ID_02");
		achievementIdDict.Add (EAchivement.COMPLETE_200_WAVES, "YOUR_ACHIEVEMENT_ID_03");

		achievementIdDict.Add (EAchivement.KILL_100_ASAULT_RIFLE, "YOUR_ACHIEVEMENT_ID_04");
		achievementIdDict.Add (EAchivement.KILL_100_PISTOL, "YOUR_ACHIEVEMENT_ID_05");
		achievementIdDict.Add (EAchivement.KILL_50_FLAMETHROWER, "YOUR_ACHIEVEMENT_ID_06");
		
		achievementIdDict.Add (EAchivement.USE_40_POWERUPS, "YOUR_ACHIEVEMENT_ID_07");
		achievementIdDict.Add (EAchivement.COLLECT_500_SKULLS, "YOUR_ACHIEVEMENT_ID_08");
		achievementIdDict.Add (EAchivement.COLLECT_100_SUBSTANCE, "YOUR_ACHIEVEMENT_ID_09");
		achievementIdDict.Add (EAchivement.KILL_50_SUPERCHARGE, "YOUR_ACHIEVEMENT_ID_10");
		achievementIdDict.Add (EAchivement.LEVEL_1_DEFAULT_GUN_ONLY, "YOUR_ACHIEVEMENT_ID_11");
		achievementIdDict.Add (EAchivement.SURVIVE_4_WAVES_NO_HEALTPACK, "YOUR_ACHIEVEMENT_ID_12");
		achievementIdDict.Add (EAchivement.FAIL_AND_RESTART_3_TIMES, "YOUR_ACHIEVEMENT_ID_13");
		achievementIdDict.Add (EAchivement.GET_3_STARS_FIRST_5_LEVELS, "YOUR_ACHIEVEMENT_ID_14");
		achievementIdDict.Add (EAchivement.GET_3_STARS_LEVEL_15, "YOUR_ACHIEVEMENT_ID_15");

	}

	private void SetupAchievementSteps() {
		achievementStepDict.Add (EAchivement.COMPLETE_25_WAVES, 25);
		achievementStepDict.Add (EAchivement.COMPLETE_100_WAVES, 100);
		achievementStepDict.Add (EAchivement.COMPLETE_200_WAVES, 200);
		achievementStepDict.Add (EAchivement.KILL_100_ASAULT_RIFLE, 100);
		achievementStepDict.Add (EAchivement.KILL_100_PISTOL, 100);
		achievementStepDict.Add (EAchivement.KILL_50_FLAMETHROWER, 50);
		achievementStepDict.Add (EAchivement.USE_40_POWERUPS, 40);
		achievementStepDict.Add (EAchivement.COLLECT_500_SKULLS, 500);
		achievementStepDict.Add (EAchivement.COLLECT_100_SUBSTANCE, 100);
		achievementStepDict.Add (EAchivement.KILL_50_SUPERCHARGE, 50);
		achievementStepDict.Add (EAchivement.LEVEL_1_DEFAULT_GUN_ONLY, 1);
		achievementStepDict.Add (EAchivement.SURVIVE_4_WAVES_NO_HEALTPACK, 1);
		achievementStepDict.Add (EAchivement.FAIL_AND_RESTART_3_TIMES, 1);
		achievementStepDict.Add (EAchivement.GET_3_STARS_FIRST_5_LEVELS, 1);
		achievementStepDict.Add (EAchivement.GET_3_STARS_LEVEL_15, 1);
	}

	private string GetIdFromAchievement(EAchivement achievement) {
		if (achievementIdDict.ContainsKey (achievement)) {
			return achievementIdDict[achievement];
		}

		Debug.Log ("Achievement: " + achievement.ToString () + " not found in dictionary");
		return string.Empty;
	}

	/// <summary>
	/// A missing entry yields 0, and then the check in ReportIncrementalProgress never passes for a
	/// stored count of 0 or more, so nothing is saved or logged.
	/// </summary>
	private int GetStepsFromAchievement(EAchivement achievement) {
		if (achievementStepDict.ContainsKey (achievement)) {
			return achievementStepDict[achievement];
		}
		
		Debug.Log ("Achievement: " + achievement.ToString () + " not found in dictionary");
		return 0;
	}

	public void Login() {
		Debug.Log ("Game services login");
		MonoSingleton<GooglePlayService>.Instance.Login ();
	}

	public void Logout() {
		Debug.Log ("Game services logout");
		((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut ();
		FlurryAnalytics.Instance ().LogEvent ("Event_User_Disconnected_GoogleGameServices");
	}	

	/// <summary>
	/// Worked example with target 25: stored 20 plus a report of 3 saves 23 and sends no event; a
	/// further report of 3 saves 26 and sends the event. Later reports see 26 &lt; 25 as false, so
	/// the saved count stops changing. The count can end above the target.
	/// </summary>
	public void ReportIncrementalProgress(EAchivement achievement, int completedSteps) {
		if (!Social.localUser.authenticated) {
			return;
		}

		Debug.Log ("Reporting increment in achievement: " + achievement.ToString() + " for: " + completedSteps);
		string id = GetIdFromAchievement (achievement);

		((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement (GetIdFromAchievement(achievement), completedSteps, (bool success) => {
				if(success) {
					// Read when the service answers, so each answer adds to the total the answers
					// before it stored.
					int currentSteps = 0;
					// An absent key means counting starts at 0; this is the same key
					// ReportUnlockedAchievement writes.
					if (PlayerPrefs.HasKey (achievement.ToString ())) {
						currentSteps = PlayerPrefs.GetInt (achievement.ToString ());
					}
					Debug.Log ("Reporting was successful");
					Debug.Log (string.Format ("Steps: {0}/{1}", currentSteps, GetStepsFromAchievement (achievement)));
					if (currentSteps < GetStepsFromAchievement (achievement)) {
						currentSteps += completedSteps;
						// The event fires only on the report that crosses the target, because
						// later reports fail the check above.
						if (currentSteps >= GetStepsFromAchievement(achievement)) {
							FlurryAnalytics.Instance ().LogEvent ("User_Milestone_Achievement", new String[]{"AchievementID:" + achievement.ToString()}, false);
						}
						PlayerPrefs.SetInt (achievement.ToString(), currentSteps);
						PlayerPrefs.Save ();
					}
				}
		});
	}

	public void ReportUnlockedAchievement(EAchivement achievement) {
		if (!Social.localUser.authenticated) {
			return;
		}
		
		Debug.Log ("Reporting achievement unlocked: " + achievement.ToString());
		// Any stored value under this name counts as a prior unlock, including an incremental
		// counter. It is read before the report, so the event below goes out only on the first
		// successful unlock on this device.
		bool alreadyUnlocked = PlayerPrefs.HasKey (achievement.ToString ());

		if (!Social.localUser.authenticated) {
			return;
		}
		// Social.ReportProgress takes a percentage, and 100 marks the achievement complete.
		Social.ReportProgress(GetIdFromAchievement(achievement), 100.0, (bool success) => {
			if(success) {
				Debug.Log ("Reporting was successful");
				PlayerPrefs.SetInt (achievement.ToString(), 1);
				PlayerPrefs.Save();
				if (!alreadyUnlocked) {
					FlurryAnalytics.Instance ().LogEvent ("User_Milestone_Achievement", new String[]{"AchievementID:" + achievement.ToString ()}, false);
				}
			}
		});
	}

	public void ShowLeaderboards() {
		FlurryAnalytics.Instance ().LogEvent ("Event_User_Viewed_Leaderboards");
		Social.ShowLeaderboardUI ();
	}

	public void ShowAchievements() {
		FlurryAnalytics.Instance ().LogEvent ("Event_User_Viewed_Achievements");
		Social.ShowAchievementsUI ();
	}

	/// <summary>
	/// The Facebook post does not depend on Google Play authentication; its callback only logs the
	/// response text.
	/// </summary>
	public void ReportScoreToLeaderboard(int score) {
		if(FB.IsLoggedIn) {
			Debug.Log ("Sending score to facebook");
			var dict = new Dictionary<string, string>();
			dict["score"] = score.ToString();
			FB.API("/me/scores", HttpMethod.POST, delegate(FBResult r) {
				Debug.Log ("Result: " + r.Text);
			}, dict);
		}


		// This return skips only the Google Play leaderboard, not the Facebook post above.
		if(!Social.localUser.authenticated) {
			return;
		}

		MonoSingleton<GooglePlayService>.Instance.PostScoreToGlobalLeaderboard (score);
	}
}
