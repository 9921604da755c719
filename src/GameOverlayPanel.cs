/*
 * Holds references to the in-game HUD widgets, counters and buttons and has no logic of its own,
 * so other code reads and updates the HUD through these fields.
 */
using UnityEngine;

public class GameOverlayPanel : GUIPanelBase {
    public UIWidget leftAnalogStickBase;
    public UIWidget leftAnalogStick;
    
    public UIWidget rightAnalogStickBase;
    public UIWidget rightAnalogStick;
    
    public UILabel scoreLabel;
    public UIProgressBar lifeProgressBar;
    public UIProgressBar substanceProgressBar;
    public UIProgressBar comboProgress;
    public UILabel comboNumber;
    
    public UIButton weaponSwapButton;

    public BulletCounter bulletCounter;
    public MissionTimerPanel missionTimer;
    public EnemyKillCountPanel enemyKillCount;

    public GUIPanelBase tutorialPanel;
    public UIButton pauseButton;
    
    public UILabel waveCounterLabel;
}
