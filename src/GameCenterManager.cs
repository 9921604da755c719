using UnityEngine;

/// <summary>
/// Opens the game service's achievements screen for the main menu.
/// </summary>
public class GameCenterManager : MonoSingleton<GameCenterManager>
{
	public void ShowAchievementUI()
	{
		Social.ShowAchievementsUI();
	}
}
