// Example host: the "StoryScene" as the editor holds it: the camera playing the story music, and the
// NGUI root with the StoryPanel, its plates (the second with two speech bubbles, the third exploding)
// and the Skip button. The art is blank placeholders.
using UnityEngine;
using static SceneKit;

static class Story {
	public static void Build() {
		MainCamera("StoryMusic");
		GameObject root = Make("UI Root", null, typeof(UIRoot));
		Make("Camera", root, typeof(Camera), typeof(UICamera));
		StoryPanel story = Panel<StoryPanel>(root, true);
		story.panelList = new System.Collections.Generic.List<StoryPlatePanel>();
		for (int i = 1; i <= 4; i++) {
			GameObject go = Make("Plate" + i, story.gameObject, typeof(UIPanel));
			if (i == 2) {
				TextBubbleSplitter bubbles = go.AddComponent<TextBubbleSplitter>();
				bubbles.bubble2 = Add<UITexture>("Bubble2", go);
				bubbles.delayBetweenBubbles = 3f;
			}
			StoryPlatePanel plate = i == 3 ? go.AddComponent<ExplosionStoryPlatePanel>() : go.AddComponent<StoryPlatePanel>();
			go.GetComponent<UIPanel>().alpha = 0f;
			plate.plate = Add<UITexture>("Plate", go).gameObject;
			plate.startPostiion = Make("Start", go).transform;
			plate.endPosition = Make("End", go).transform;
			plate.endPosition.localPosition = new Vector3(-100f, 0f, 0f);
			plate.movementSeconds = plate.scaleSeconds = 8f;
			plate.alphaSeconds = 1f;
			plate.startingScale = Vector3.one;
			plate.endScale = new Vector3(1.2f, 1.2f, 1f);
			story.panelList.Add(plate);
		}
		ExplosionStoryPlatePanel boom = (ExplosionStoryPlatePanel)story.panelList[2];
		boom.explosionEffect = Add<StoryPanelExplosionEffect>("Explosion", boom.gameObject);
		boom.explosionEffect.gameObject.AddComponent<UITexture>().alpha = 0f;
		boom.explosionEffect.delaySeconds = 2f;
		boom.explosionEffect.shakeAmount = 20f;
		Buttons(story, story, "SkipButton:Skip");
	}
}
