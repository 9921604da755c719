/*
 * Fills the pause labels from GameManager: the player's current score, the high score, and the
 * player's continues count prefixed with "x".
 */
using UnityEngine;

public class PausePanel : GUIPanelBase
{
    public UILabel currentScoreLabel;
    public UILabel highestScoreLabel;
    public UILabel timeLeftLabel;

    protected override void UpdatePanelInfo()
    {
        currentScoreLabel.text = GameManager.player.score.ToString();
        highestScoreLabel.text = GameManager.highScore.ToString();
        timeLeftLabel.text = "x" + GameManager.player.continues.ToString();
    }
}
