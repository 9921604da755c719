/*
 * Drives the in-game HUD. On enable it subscribes to gameplay and interface events and writes each
 * value into overlay widgets; on disable it unsubscribes from the same events. Update eases the
 * displayed score toward the latest reported score. Pause and Continue broadcast the pause event,
 * which GameManager turns into time scale changes, and they also swap panels and set
 * GameManager.paused. The static helpers create health bars from Resources and pooled points
 * labels, both parented under the health bar panel.
 */
using UnityEngine;


public class HUDManager : MonoSingleton<HUDManager>
{
	public GameOverlayPanel overlayPanel;
	public GameOverPanel	gameOverPanel;
	public WaveIntroPanel	waveIntroPanel;
	public LevelIntroPanel	levelIntroPanel;
	public GUIPanelBase		pausePanel;
	public UIButton			pauseButton;
	public GUIPanelBase		backgroundTransparencyPanel;
	public Transform		healthBarsPanelTransform;
	public PoolManaged		healthBarPrefab;
	public PoolManaged		pointsLabelPrefab;

	/// <summary>
	/// Latest score received from the score event.
	/// </summary>
	private int targetScore;
	/// <summary>
	/// Score currently shown; it moves toward targetScore each frame.
	/// </summary>
	private float animatedScore;
	
	private static UIRoot _UIRootComponent = null;
	public static UIRoot UIRootComponent
	{
		get
		{
			if (_UIRootComponent == null)
			{
				// Looked up once on the singleton instance and cached.
				_UIRootComponent = MonoSingleton<HUDManager>.Instance.GetComponent<UIRoot>();
			}
			return _UIRootComponent;
		}
	}

	#region Event Handling
	void OnEnable()
	{
		EventManager.AddListener(GAME_EVENTS.INTERFACE_RELOADING_UPDATED, OnReloadingUpdated);
		EventManager.AddListener(GAME_EVENTS.INTERFACE_WEAPONS_UPDATED, OnWeaponsUpdated);
		EventManager.AddListener(GAME_EVENTS.GAMEPLAY_SUBSTANCE_SUPERCHARGE_ACTIVATED, OnSuperchargeActivated);
		EventManager.AddListener(GAME_EVENTS.GAMEPLAY_SUBSTANCE_SUPERCHARGE_DEACTIVATED, OnSuperchargeDeactivated);
		EventManager.AddListener(GAME_EVENTS.INTERFACE_BULLETS_UPDATED, OnBulletsUpdated);
		EventManager.AddListener(GAME_EVENTS.INTERFACE_SHOW_TUTORIAL, OnShowTutorial);
		EventManager.AddListener(GAME_EVENTS.INTERFACE_LEVEL_FLYOUT, OnShowFlyoutInformation);
		EventManager<int>.AddListener(GAME_EVENTS.INTERFACE_SCORE_UPDATED, OnScoreUpdated);
		EventManager<int>.AddListener(GAME_EVENTS.INTERFACE_ENEMY_KILLED_COUNT_UPDATED, OnEnemyKillCountUpdated);
		EventManager<int>.AddListener(GAME_EVENTS.GAMEPLAY_WAVE_STARTED, OnWaveStarted);
		EventManager<float>.AddListener(GAME_EVENTS.INTERFACE_SUBSTANCE_UPDATED, OnSubstanceUpdated);
		EventManager<float>.AddListener(GAME_EVENTS.INTERFACE_PLAYER_LIFE_UPDATED, OnPlayerLifeUpdated);
		EventManager<float>.AddListener(GAME_EVENTS.INTERFACE_MISSION_TIMER_UPDATED, OnUpdateTimer);
		EventManager<float>.AddListener(GAME_EVENTS.INTERFACE_COMBO_UPDATED, OnComboUpdated);
		EventManager<float, bool>.AddListener(GAME_EVENTS.INTERFACE_MULTIPLIER_UPDATED, OnMultiplierUpdated);
		EventManager<ObjectiveBase.EObjectiveType>.AddListener(GAME_EVENTS.INTERFACE_ACTIVATE_OBJECTIVE_HUD, OnActivateObjectiveHud);
	}

	void OnDisable()
	{
		EventManager.RemoveListener(GAME_EVENTS.INTERFACE_RELOADING_UPDATED, OnReloadingUpdated);
		EventManager.RemoveListener(GAME_EVENTS.INTERFACE_WEAPONS_UPDATED, OnWeaponsUpdated);
		EventManager.RemoveListener(GAME_EVENTS.GAMEPLAY_SUBSTANCE_SUPERCHARGE_ACTIVATED, OnSuperchargeActivated);
		EventManager.RemoveListener(GAME_EVENTS.GAMEPLAY_SUBSTANCE_SUPERCHARGE_DEACTIVATED, OnSuperchargeDeactivated);
		EventManager.RemoveListener(GAME_EVENTS.INTERFACE_BULLETS_UPDATED, OnBulletsUpdated);
		EventManager.RemoveListener(GAME_EVENTS.INTERFACE_SHOW_TUTORIAL, OnShowTutorial);
		EventManager.RemoveListener(GAME_EVENTS.INTERFACE_LEVEL_FLYOUT, OnShowFlyoutInformation);
		EventManager<int>.RemoveListener(GAME_EVENTS.INTERFACE_SCORE_UPDATED, OnScoreUpdated);
		EventManager<int>.RemoveListener(GAME_EVENTS.INTERFACE_ENEMY_KILLED_COUNT_UPDATED, OnEnemyKillCountUpdated);
		EventManager<int>.RemoveListener(GAME_EVENTS.GAMEPLAY_WAVE_STARTED, OnWaveStarted);

		EventManager<float>.RemoveListener(GAME_EVENTS.INTERFACE_SUBSTANCE_UPDATED, OnSubstanceUpdated);
		EventManager<float>.RemoveListener(GAME_EVENTS.INTERFACE_PLAYER_LIFE_UPDATED, OnPlayerLifeUpdated);
		EventManager<float>.RemoveListener(GAME_EVENTS.INTERFACE_MISSION_TIMER_UPDATED, OnUpdateTimer);
		EventManager<float>.RemoveListener(GAME_EVENTS.INTERFACE_COMBO_UPDATED, OnComboUpdated);
		EventManager<float, bool>.RemoveListener(GAME_EVENTS.INTERFACE_MULTIPLIER_UPDATED, OnMultiplierUpdated);
		EventManager<ObjectiveBase.EObjectiveType>.RemoveListener(GAME_EVENTS.INTERFACE_ACTIVATE_OBJECTIVE_HUD, OnActivateObjectiveHud);

	}

	#endregion

	#region Monobehaviours
	void Update()
	{
		// When pressing esc while paused, continue the game
		if (Input.GetKeyDown(KeyCode.Escape) && GameManager.Instance.paused && pausePanel.animationFinished) {
			Continue();
		}

		if (animatedScore == targetScore)
			return;
		
		// Each frame closes 5% of the gap: from 0 toward 1000 it shows 50, then 97.5, and so on,
		// snapping once the gap falls below 10. A lower target gives a negative gap, so it snaps
		// at once.
		if (targetScore - animatedScore < 10f)
			animatedScore = targetScore;
		else
			animatedScore += (targetScore - animatedScore) * 0.05f;

		// With a custom format made only of #, a score of 0 renders as an empty string.
		overlayPanel.scoreLabel.text = ((int)animatedScore).ToString("##################");
	}
	#endregion
	
	#region Pool Creation
	public override void Init()
	{
		// Creates the points-label pool that CreatePointsLabel spawns from.
		PoolManager.InitializePoolAndIntancesForPrefab (Instance.pointsLabelPrefab);
	}
	#endregion

	#region Update GUI
	/// <summary>
	/// Skips the easing so the exact final score is shown, using plain number formatting.
	/// </summary>
	public void ForceScoreUpdate()
	{
		animatedScore = targetScore;
		overlayPanel.scoreLabel.text = animatedScore.ToString();
	}
	#endregion

	#region Panel Controls

	public void Pause()
	{
		// Both guards make taps during the panel animation, or while already paused, do nothing.
		// The broadcast comes first so GameManager saves the time scale before stopping time.
		if (!GameManager.Instance.paused && pausePanel.animationFinished)
		{
			EventManager<bool>.Broadcast(GAME_EVENTS.GAMEPLAY_GAME_PAUSED, true);
			pausePanel.Activate(0);
			overlayPanel.Deactivate(0);
			backgroundTransparencyPanel.Activate(0);
			GameManager.Instance.paused = true;
		}
	}
	
	public void Continue()
	{
		if (GameManager.Instance.paused && pausePanel.animationFinished) {
			EventManager<bool>.Broadcast(GAME_EVENTS.GAMEPLAY_GAME_PAUSED, false);
			pausePanel.Deactivate(0);
			overlayPanel.Activate(0);
			backgroundTransparencyPanel.Deactivate(0);
			GameManager.Instance.paused = false;
		}
	}
	
	public void Replay()
	{
		GameManager.Instance.RestartGame();
	}
	
	public void Exit()
	{
		GameManager.Instance.Exit();
	}

	public void SendSwapWeaponsMessage()
	{
		// Broadcast before refreshing the sprite so the counter reflects the swapped weapon.
		EventManager.Broadcast(GAME_EVENTS.GAMEPLAY_SWAP_WEAPONS);
		overlayPanel.bulletCounter.UpdateWeaponSprite();
	}
	#endregion

	#region Tween Completion Handlers
	

	void OnScoreUpdated(int newScore)
	{
		targetScore = newScore;
	}

	void OnSubstanceUpdated(float progressBarValue)
	{
		overlayPanel.substanceProgressBar.value = progressBarValue;
	}

	void OnSuperchargeActivated()
	{
		overlayPanel.substanceProgressBar.foregroundWidget.color = Color.yellow;
	}

	void OnSuperchargeDeactivated()
	{
		overlayPanel.substanceProgressBar.foregroundWidget.color = Color.white;
	}

	void OnPlayerLifeUpdated(float progressBarValue)
	{
		overlayPanel.lifeProgressBar.value = progressBarValue;
	}

	void OnComboUpdated(float progressBarValue)
	{
		overlayPanel.comboProgress.value = progressBarValue;
	}

	void OnMultiplierUpdated(float multiplier, bool up)
	{
		// For example, 1.5 shows as "x1.5"; up selects the animation direction.
		overlayPanel.comboNumber.text = "x" + multiplier.ToString();
		overlayPanel.comboNumber.GetComponent<ComboMultiplierNumber>().Animate(up);
	}

	void OnWeaponsUpdated()
	{
		// Update the sprite for the secondary weaapon button
		if (GameManager.player.HasSecondaryWeapon())
		{
			overlayPanel.weaponSwapButton.gameObject.SetActive(true);
			overlayPanel.weaponSwapButton.GetComponent<SwapWeaponButton>().SetWeaponIcons();

		}
		else
		{
			overlayPanel.weaponSwapButton.gameObject.SetActive(false);

		}
		
		// Update bullet counter sprite
		overlayPanel.bulletCounter.UpdateWeaponSprite();
	}
	
	void OnBulletsUpdated()
	{
		Weapon currentWeapon = GameManager.player.currentWeapon;

		// Weapons with infinite bullets pass -1 as the total.
		overlayPanel.bulletCounter.UpdateBulletCount(currentWeapon.GetBullets(), currentWeapon.infiniteBullets ? -1 : currentWeapon.totalBullets);
	}
	
	
	void OnReloadingUpdated()
	{
		overlayPanel.bulletCounter.UpdateReloading(GameManager.player.currentWeapon);
	}

	public void OnUpdateTimer(float remainingSeconds)
	{
		overlayPanel.missionTimer.UpdateTimer(remainingSeconds);
	}

	public void OnEnemyKillCountUpdated(int newEnemyKillCount)
	{
		overlayPanel.enemyKillCount.UpdateEnemyKillCount(newEnemyKillCount);
	}

	public void OnActivateObjectiveHud(ObjectiveBase.EObjectiveType objectiveType)
	{
		// Only the timer and kill-count widgets react; other objective types change nothing, and
		// nothing here hides the widgets again.
		switch(objectiveType)
		{
			case ObjectiveBase.EObjectiveType.TIMER:
				overlayPanel.missionTimer.gameObject.SetActive(true);
				break;
			case ObjectiveBase.EObjectiveType.ENEMY_KILLS:
				overlayPanel.enemyKillCount.gameObject.SetActive(true);
				break;
		}
	}

	public void OnWaveStarted(int currentWave)
	{
		waveIntroPanel.AnimateWaveCounter(currentWave);
	}

	public void OnShowTutorial()
	{
		overlayPanel.tutorialPanel.Activate(0);
	}

	public void OnShowFlyoutInformation()
	{
		levelIntroPanel.Activate(0f);
	}
	#endregion

	#region Instantiating HUD objects

	/// <summary>
	/// Instantiates a new health bar from Resources on each call. The scale is reset after
	/// parenting so the panel's scale doesn't distort it.
	/// </summary>
	public static HealthBar CreateHealthBarForCharacter(CharacterBase character)
	{	
		HealthBar healthBar = ((GameObject)GameObject.Instantiate(Resources.Load("Prefabs/GUI/HealthBar"))).GetComponent<HealthBar>();
		healthBar.cachedTransform.parent = MonoSingleton<HUDManager>.Instance.healthBarsPanelTransform;
		healthBar.cachedTransform.localScale = Vector3.one;
		healthBar.SetCharacter(character);

		return healthBar;		
	}
	
	public static PointsLabel CreatePointsLabel(Vector3 worldPosition, int value, Color labelColor)
	{
		// Spawned from the pool named by the prefab, which Init must have created. The layer is
		// copied from the panel so the label renders with the rest of the HUD.
		PointsLabel pointsLabel = PoolManager.Pools[MonoSingleton<HUDManager>.Instance.pointsLabelPrefab.poolName].Spawn(MonoSingleton<HUDManager>.Instance.pointsLabelPrefab.gameObject).GetComponent<PointsLabel>();
		pointsLabel.GetComponent<UILabel>().color = labelColor;
		pointsLabel.gameObject.layer = MonoSingleton<HUDManager>.Instance.healthBarsPanelTransform.gameObject.layer;
		pointsLabel.cachedTransform.parent = MonoSingleton<HUDManager>.Instance.healthBarsPanelTransform;
		pointsLabel.cachedTransform.localScale = Vector3.one;
		pointsLabel.SetInfo(worldPosition, value);
		return pointsLabel;
	}
	#endregion
}
