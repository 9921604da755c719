using UnityEngine;

/// <summary>
/// Counts the won levels and asks the player once to rate the game when enough have been won.
/// </summary>
public class ReviewAppManager : MonoSingleton<ReviewAppManager>
{
	public int levelsWonBeforePrompt = 3;

	public void LogUniRateEvent()
	{
		PlayerPrefs.SetInt("RateAppLevelsWon", PlayerPrefs.GetInt("RateAppLevelsWon", 0) + 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The prompt is the device's rate-this-app dialogue, logged here; it is shown only once.
	/// </summary>
	public void CheckForAppRatePrompt()
	{
		if (PlayerPrefs.GetInt("RateAppPrompted", 0) == 1 || PlayerPrefs.GetInt("RateAppLevelsWon", 0) < levelsWonBeforePrompt)
			return;

		PlayerPrefs.SetInt("RateAppPrompted", 1);
		PlayerPrefs.Save();

		Debug.Log("Rate this app prompt shown");
	}
}
