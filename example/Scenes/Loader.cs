// Example host: the "Loader" scene as the editor holds it: the fading camera, the NGUI root with the
// loading panel and its progress bar, the ad dialogue, the Loader, and the ad services it calls.
using UnityEngine;
using static SceneKit;

static class LoaderScene {
	public static void Build() {
		Services(typeof(AdColonyService), typeof(ChartboostService));
		Make("Main Camera", null, typeof(Camera), typeof(AudioListener), typeof(GameCamera)).tag = "MainCamera";
		GameObject root = Make("UI Root", null, typeof(UIRoot));
		Make("Camera", root, typeof(Camera), typeof(UICamera));
		Loader loader = Add<Loader>("Loader", root);
		loader.loadingPanel = Make("LoadingPanel", root, typeof(UIPanel), typeof(GUIPanelBase)).GetComponent<GUIPanelBase>();
		loader.progressBar = Add<UIProgressBar>("ProgressBar", loader.loadingPanel.gameObject);
		// The spinning buffer icon: an eighth of a turn each eighth of a second.
		BufferIconRotation icon = Make("BufferIcon", loader.loadingPanel.gameObject, typeof(UISprite), typeof(BufferIconRotation)).GetComponent<BufferIconRotation>();
		icon.angleDelta = -45f;
		icon.timeStep = 0.125f;
		loader.confirmationDialoguePanel = Fill(Panel<ConfirmationDialoguePanel>(root, false));
		Buttons(loader.confirmationDialoguePanel, loader.confirmationDialoguePanel, "AcceptButton:Accept", "RejectButton:Reject");
	}
}
