// Example host: the mission and room pickers of the "Main Menu" scene, and the additional content's S3 request.
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

static class MissionRooms {
	public static void Build(GameObject root, GUIManager gui) {
		// Three missions, one a page (three pages and dots); the five rooms of a mission on one page.
		MissionSelectPanel missions = Selector(Panel<MissionSelectPanel>(root, false), 3, 1, MissionButton);
		missions.textureList = new List<Texture> { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		Buttons(missions, gui, "BackButton:ShowMainMenu");
		gui.missionSelectPanel = missions;

		LevelSelectPanel levels = Selector(Panel<LevelSelectPanel>(root, false), 5, 5, LevelButton);
		Buttons(levels, gui, "BackButton:ShowMissionSelect");
		gui.levelSelectPanel = levels;

		Make("AmazonS3Service", null, typeof(AmazonS3Service));
	}

	// A paged picker with count buttons, perPage on a page, built from its button prefab.
	static T Selector<T>(T panel, int count, int perPage, System.Func<GameObject> button) where T : LevelSelectorPanelBase {
		panel.scrollViewPanel = Make("ScrollView", panel.gameObject, typeof(UIPanel), typeof(UICenterOnChild)).GetComponent<UIPanel>();
		panel.levelButtonPrefab = EngineHost.BuildPrefab(button);
		panel.pageDotPrefab = EngineHost.BuildPrefab(() => Make("PageDot", null, typeof(UISprite), typeof(UIToggle)));
		panel.maxButtons = count;
		panel.maxButtonsPerLine = perPage;
		return Fill(panel);
	}

	static GameObject MissionButton() {
		return Fill(Add<MissionButton>("MissionButton", null)).gameObject;
	}

	static GameObject LevelButton() {
		return Fill(Add<LevelButton>("LevelButton", null)).gameObject;
	}
}
