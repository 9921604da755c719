// Example host: every "Game NN" scene (00 to 14) as the editor holds it: the level's waves
// (LevelSpawnData) and objective, spawn points, the "Hero Locator", the camera playing the level
// music, the managers and their pools, the input, and the HUD with every panel wired; "Game 00"
// shows the tutorial.
// Objects a player clicks: PauseButton, SwapWeaponButton (HUD); ResumeButton, ReplayButton,
// ExitButton (pause); TutorialContinueButton, SkipButton (tutorial); NextButton, ReplayButton,
// MenuButton, ShareButton, ContinueButton (game over); BuyNowButton, NotNowButton (buy prompt);
// FacebookShareButton, TwitterShareButton, SMSShareButton, CancelButton (share); TweetButton,
// TweetCancelButton (tweet); TweetOkButton (tweet result).
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

static class Level {
	// Level data: level n has 2 + n / 5 waves; wave w brings 1 + n / 4 + w grunts and, from level 4,
	// w riflemen, with a substance pack (first wave), a health pack (second), a power-up (second,
	// from level 2) and a weapon (last, from level 3), w counted from 0. Game 05 is timed: its waves
	// must be cleared within 2 : 05 : 00 of its start, or it is lost; Game 08 is won at 12 kills.
	const int TimedLevel = 5, TimedSeconds = 125, KillsLevel = 8, TargetKills = 12;

	public static void Build() {
		// Substring(5) drops the five characters of "Game ", so "Game 05" gives "05" and then 5. A
		// scene name not of that form makes int.Parse or Substring throw.
		int level = int.Parse(Application.loadedLevelName.Substring(5));
		Services(typeof(UserDataManager), typeof(FacebookService), typeof(GooglePlayService), typeof(AchievementManager),
			typeof(TwitterService), typeof(ReviewAppManager));
		// Sounds are registered before the camera and managers are made.
		Prefabs.RegisterSounds();
		MainCamera("LevelMusic");
		Make("Hero Locator", null);
		Make("GameManager", null, typeof(GameManager));
		Fill(Add<PoolManager>("PoolManager", null));
		Make("BulletManager", null, typeof(BulletManager));
		Make("ScorePickupManager", null, typeof(ScorePickupManager));

		WaveManager waves = Add<WaveManager>("WaveManager", null);
		// Waves runs before the objectives and the HUD, so it depends only on the level number.
		waves.levelSpawnData = Waves(level);
		waves.spawnPoints = new Transform[4];
		for (int i = 0; i < waves.spawnPoints.Length; i++) {
			waves.spawnPoints[i] = Make("SpawnPoint" + (i + 1), null).transform;
			// Four points lie 12 units from the origin at 45°, 135°, 225° and 315°. For i = 0,
			// rotating forward by 45° gives about (8.49, 0, 8.49).
			waves.spawnPoints[i].position = Quaternion.Euler(0f, 45f + 90f * i, 0f) * Vector3.forward * 12f;
		}
		// Only Game 05 and Game 08 get an objective; every other level has none here.
		if (level == TimedLevel) {
			TimeObjective timer = Add<TimeObjective>("TimeObjective", null);
			timer.missionTimerSeconds = TimedSeconds;
			// When the timer objective completes, the game is lost.
			timer.onObjectiveComplete = ObjectiveBase.EObjectiveCompletedResult.LOSE_GAME;
			timer.objectiveActive = true;
		}
		if (level == KillsLevel) {
			EnemiesKilledObjective kills = Add<EnemiesKilledObjective>("EnemiesKilledObjective", null);
			kills.targetKills = TargetKills;
			kills.onObjectiveComplete = ObjectiveBase.EObjectiveCompletedResult.WIN_GAME;
			kills.objectiveActive = true;
		}
		Hud();
	}

	static LevelSpawnData Waves(int level) {
		LevelSpawnData data = ScriptableObject.CreateInstance<LevelSpawnData>();
		// The grunt and rifleman prefabs are built once and shared by every wave. Pickups are
		// built again for each wave that gets one.
		GameObject grunt = EngineHost.BuildPrefab(Prefabs.Grunt), rifleman = EngineHost.BuildPrefab(Prefabs.Rifleman);
		// Integer division: levels 0–4 get 2 waves, 5–9 get 3 and 10–14 get 4.
		int count = 2 + level / 5;
		for (int w = 0; w < count; w++) {
			LevelSpawnData.WaveSpawnData wave = new LevelSpawnData.WaveSpawnData { name = "Wave " + (w + 1) };
			// Example for level 7 (3 waves): grunts are 1 + 1 + w, so 2, 3 and 4; riflemen are w,
			// so 0, 1 and 2.
			Element(wave, grunt, 1 + level / 4 + w);
			if (level >= 4)
				Element(wave, rifleman, w);
			// Level 3 has 2 waves, so its last wave is w = 1. That wave then gets the health pack,
			// the power-up and the weapon together.
			if (w == 0)
				Element(wave, EngineHost.BuildPrefab(Prefabs.SubstancePack), 1);
			if (w == 1)
				Element(wave, EngineHost.BuildPrefab(Prefabs.HealthPack), 1);
			if (w == 1 && level >= 2)
				Element(wave, EngineHost.BuildPrefab(() => level % 2 == 0 ? Prefabs.PowerUp("MovementSpeed", CharacterBase.BuffableStats.MOVEMENT_SPEED, 1.5f)
					: Prefabs.PowerUp("WeaponDamage", CharacterBase.BuffableStats.WEAPON_DAMAGE, 2f)), 1);
			if (w == count - 1 && level >= 3)
				Element(wave, EngineHost.BuildPrefab(() => Prefabs.WeaponPickup(level >= 10 ? Prefabs.GrenadeLauncher : Prefabs.Rifle)), 1);
			data.waveSpawnData.Add(wave);
		}
		return data;
	}

	static void Element(LevelSpawnData.WaveSpawnData wave, GameObject prefab, int count) {
		// Counts of 0 or less add nothing. This is what keeps riflemen out of wave 0, where w is
		// 0.
		if (count > 0)
			wave.waveElements.Add(new LevelSpawnData.WaveElement { prefab = prefab.GetComponent<PoolManaged>(), count = count });
	}

	static void Hud() {
		GameObject root = Make("UI Root", null, typeof(UIRoot), typeof(HUDManager));
		Make("Camera", root, typeof(Camera), typeof(UICamera));
		HUDManager hud = root.GetComponent<HUDManager>();
		hud.healthBarsPanelTransform = Make("HealthBars", root, typeof(UIPanel)).transform;
		// The health bar prefab is loaded by path. If nothing is registered there, the
		// GetComponent call fails on null.
		hud.healthBarPrefab = ((GameObject)Resources.Load("Prefabs/GUI/HealthBar")).GetComponent<PoolManaged>();
		hud.pointsLabelPrefab = EngineHost.BuildPrefab(Prefabs.PointsLabel).GetComponent<PoolManaged>();

		// The overlay: sticks, score, bars, combo, weapons, objectives and the tutorial.
		GameOverlayPanel overlay = hud.overlayPanel = Panel<GameOverlayPanel>(root, true);
		// The pause button gets a collider before its UIButton. NGUI's UICamera finds widgets
		// through colliders.
		hud.pauseButton = overlay.pauseButton = Collide(Buttons(overlay, hud, "PauseButton:Pause")).AddComponent<UIButton>();
		// Stick bases are 200 square and the knobs 80. The same four sprites are handed to
		// DualAnalogSricks further down.
		overlay.leftAnalogStickBase = Stick("LeftAnalogStickBase", overlay, 200);
		overlay.leftAnalogStick = Stick("LeftAnalogStick", overlay, 80);
		overlay.rightAnalogStickBase = Stick("RightAnalogStickBase", overlay, 200);
		overlay.rightAnalogStick = Stick("RightAnalogStick", overlay, 80);
		overlay.lifeProgressBar = Prefabs.Bar(Add<UIProgressBar>("LifeProgressBar", overlay.gameObject));
		overlay.substanceProgressBar = Prefabs.Bar(Add<UIProgressBar>("SubstanceProgressBar", overlay.gameObject));
		// The substance bar starts empty.
		overlay.substanceProgressBar.value = 0f;
		overlay.comboProgress = Prefabs.Bar(Add<UIProgressBar>("ComboProgress", overlay.gameObject));
		overlay.comboNumber = Make("ComboNumber", overlay.gameObject, typeof(UILabel), typeof(ComboMultiplierNumber)).GetComponent<UILabel>();
		GameObject swap = Buttons(overlay, hud, "SwapWeaponButton:SendSwapWeaponsMessage");
		overlay.weaponSwapButton = swap.AddComponent<UIButton>();
		// The two named fields are passed to Fill here and assigned by hand just after. They end
		// up as the same sprites as weaponSprite1 and weaponSprite2.
		SwapWeaponButton icons = Fill(swap.AddComponent<SwapWeaponButton>(), "selectedWeapon", "secondaryWeapon");
		icons.selectedWeapon = icons.weaponSprite1;
		icons.secondaryWeapon = icons.weaponSprite2;
		Wire(swap, icons, "Swap");
		// The swap button starts hidden.
		swap.SetActive(false);
		TutorialPanel tutorial = Panel<TutorialPanel>(overlay.gameObject, false);
		overlay.tutorialPanel = tutorial;
		tutorial.screenList = new List<UIWidget>();
		// The tutorial has three screens, TutorialScreen1 to TutorialScreen3.
		for (int i = 1; i <= 3; i++)
			tutorial.screenList.Add(Add<UITexture>("TutorialScreen" + i, tutorial.gameObject));
		tutorial.buttonLabel = Add<UILabel>("Label", Buttons(tutorial, tutorial, "SkipButton:SkipTutorial", "TutorialContinueButton:ContinueTutorial"));
		// The button text is looked up by key in the current language.
		tutorial.buttonLabel.text = Language.Get("TUTORIAL_NEXT");
		Fill(overlay);
		// These objects are reached through fields this method never sets, so the lines must stay
		// after Fill(overlay). The timer and kill count are hidden here for every level, Game 05
		// and Game 08 included.
		overlay.missionTimer.gameObject.SetActive(false);
		overlay.enemyKillCount.gameObject.SetActive(false);
		overlay.bulletCounter.reloadingLabel.gameObject.SetActive(false);
		overlay.bulletCounter.reloadingProgressBar.gameObject.SetActive(false);
		OffScreenIndicatorManager indicators = Add<OffScreenIndicatorManager>("OffScreenIndicators", overlay.gameObject);
		indicators.offScreenIndicatorList = new List<OffScreenIndicator>();
		// Three off-screen indicators, each a sprite with its indicator component.
		for (int i = 1; i <= 3; i++)
			indicators.offScreenIndicatorList.Add(Make("OffScreenIndicator" + i, indicators.gameObject, typeof(UISprite), typeof(OffScreenIndicator)).GetComponent<OffScreenIndicator>());

		PowerupSectionPanel powerups = Add<PowerupSectionPanel>("PowerupSectionPanel", root);
		powerups.grid = Add<UIGrid>("Grid", powerups.gameObject);
		// The four power-up icons are built hidden by PowerUpIcon.
		powerups.movementSpeedPowerup = PowerUpIcon("MovementSpeedPowerup", powerups);
		powerups.doubleDamagePowerup = PowerUpIcon("DoubleDamagePowerup", powerups);
		powerups.rateOfFirePowerup = PowerUpIcon("RateOfFirePowerup", powerups);
		powerups.bulletSpeedPowerup = PowerUpIcon("BulletSpeedPowerup", powerups);

		// The level intro and the wave intro, each counting its waves with toggles.
		LevelIntroPanel intro = hud.levelIntroPanel = Panel<LevelIntroPanel>(root, false);
		intro.waveCounter = Make("WaveCounter", intro.gameObject, typeof(UIGrid), typeof(LevelIntroWaveCounter)).GetComponent<LevelIntroWaveCounter>();
		intro.waveCounter.levelIntroWaveCounterToggle = EngineHost.BuildPrefab(Prefabs.IntroWaveToggle);
		Fill(intro);
		// waveCountLabel is read after Fill(intro), so the wave counter shares the panel's label;
		// moving this line above Fill would change what it copies.
		intro.waveCounter.waveCounterLabel = intro.waveCountLabel;
		WaveIntroPanel waveIntro = hud.waveIntroPanel = Panel<WaveIntroPanel>(root, false);
		waveIntro.waveCounter = Make("WaveCounter", waveIntro.gameObject, typeof(UIGrid), typeof(WaveCounter)).GetComponent<WaveCounter>();
		waveIntro.waveCounter.waveCounterToggle = EngineHost.BuildPrefab(Prefabs.WaveToggle);
		Fill(waveIntro);

		PausePanel pause = Fill(Panel<PausePanel>(root, false));
		hud.pausePanel = pause;
		Buttons(pause, hud, "ResumeButton:Continue", "ReplayButton:Replay", "ExitButton:Exit");
		hud.backgroundTransparencyPanel = Make("BackgroundTransparencyPanel", root, typeof(UIPanel), typeof(GUIPanelBase)).GetComponent<GUIPanelBase>();
		// The transparency panel starts hidden.
		hud.backgroundTransparencyPanel.gameObject.SetActive(false);

		// Game over: the won and the lost group, the buy prompt and the sharing panels.
		GameOverPanel over = hud.gameOverPanel = Panel<GameOverPanel>(root, false);
		over.missionAccomplishedGroup = Make("MissionAccomplishedGroup", over.gameObject);
		// The won group's buttons call methods on the game over panel, not on the HUD.
		Buttons(over.missionAccomplishedGroup.transform, over, "NextButton:Next", "ReplayButton:Replay", "MenuButton:Menu", "ShareButton:Share");
		over.starProgressBar = Add<UIProgressBar>("StarProgressBar", over.missionAccomplishedGroup);
		over.scoreValueAccomplishedLabel = Add<UILabel>("ScoreValueAccomplishedLabel", over.missionAccomplishedGroup);
		over.highScoreAccomplishedValueLabel = Add<UILabel>("HighScoreAccomplishedValueLabel", over.missionAccomplishedGroup);
		over.missionFailedGroup = Make("MissionFailedGroup", over.gameObject);
		over.scoreValueFailedLabel = Add<UILabel>("ScoreValueFailedLabel", over.missionFailedGroup);
		over.highScoreFailedValueLabel = Add<UILabel>("HighScoreFailedValueLabel", over.missionFailedGroup);
		over.continueSubstanceCountLabel = Add<UILabel>("ContinueSubstanceCountLabel", over.missionFailedGroup);
		GameObject cont = Buttons(over.missionFailedGroup.transform, over, "ReplayButton:Replay", "MenuButton:Menu", "ShareButton:Share", "ContinueButton:Continue");
		// The continue button also gets a collider, and its label is a child of it.
		over.continueButton = Collide(cont).AddComponent<UIButton>();
		over.continueLabel = Add<UILabel>("Label", cont);
		ConfirmationDialoguePanel buy = over.buyNowConfirmationPanel = Fill(Panel<ConfirmationDialoguePanel>(root, false));
		Buttons(buy, over, "BuyNowButton:ShowBuyURL", "NotNowButton:HideBuyNowPanel");
		ShareScorePanel share = Panel<ShareScorePanel>(root, false);
		over.shareScorePanel = share;
		Buttons(share, share, "FacebookShareButton:ShareFacebook", "TwitterShareButton:ShareTwitter", "SMSShareButton:ShareSMS", "CancelButton:Cancel");
		TwitterPanel tweet = Panel<TwitterPanel>(root, false);
		share.twitterPanel = tweet;
		tweet.tweetInput = Add<UIInput>("TweetInput", tweet.gameObject);
		tweet.tweetInput.label = Add<UILabel>("Label", tweet.tweetInput.gameObject);
		Buttons(tweet, tweet, "TweetButton:ShowTwitterProcessing", "TweetCancelButton:Hide");
		TwitterProcessingPanel processing = Panel<TwitterProcessingPanel>(root, false);
		// One processing panel serves both the tweet panel and the share panel.
		tweet.twitterProcessingPanel = share.twitterProcessingPanel = processing;
		processing.okButton = Buttons(processing, processing, "TweetOkButton:Hide").AddComponent<UIButton>();
		// The processing panel times out after 10 seconds.
		processing.timeoutSeconds = 10f;
		Fill(processing);
		// Fill(over) comes after every field set by hand above. continueDisabledImage is only
		// reached after it.
		Fill(over);
		over.continueDisabledImage.gameObject.SetActive(false);

		// Touches that hit no widget drive the sticks; the arrows and WASD move too.
		GameObject input = Make("InputManager", root, typeof(InputManager), typeof(Keyboard), typeof(DualAnalogSricks));
		DualAnalogSricks sticks = input.GetComponent<DualAnalogSricks>();
		sticks.leftStickBaseWidget = overlay.leftAnalogStickBase;
		sticks.leftStickWidget = overlay.leftAnalogStick;
		sticks.rightStickBaseWidget = overlay.rightAnalogStickBase;
		sticks.rightStickWidget = overlay.rightAnalogStick;
		// Keyboard is listed before the sticks in the input methods.
		input.GetComponent<InputManager>().inputMethods = new InputMethod[] { input.GetComponent<Keyboard>(), sticks };
		// The HUD is filled last, after all its panels and buttons exist.
		Fill(hud);
	}

	static GameObject Collide(GameObject button) {
		// The collider is not a trigger and keeps its default size.
		button.AddComponent<SphereCollider>();
		return button;
	}

	static UISprite Stick(string name, Component parent, int size) {
		UISprite sprite = Add<UISprite>(name, parent.gameObject);
		// Width and height are equal, so every stick sprite is square.
		sprite.width = sprite.height = size;
		return sprite;
	}

	static GameObject PowerUpIcon(string name, Component parent) {
		// Each power-up icon is filled, then hidden until shown.
		GameObject icon = Fill(Add<PowerUpHUD>(name, parent.gameObject)).gameObject;
		icon.SetActive(false);
		return icon;
	}
}
