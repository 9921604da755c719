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
	/// The prompt is the store page of the game; it is shown only once.
	/// </summary>
	public void CheckForAppRatePrompt()
	{
		if (PlayerPrefs.GetInt("RateAppPrompted", 0) == 1 || PlayerPrefs.GetInt("RateAppLevelsWon", 0) < levelsWonBeforePrompt)
			return;

		PlayerPrefs.SetInt("RateAppPrompted", 1);
		PlayerPrefs.Save();

		Debug.Log("Asking the player to rate the game");
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorvero.redeemers");
	}
}
