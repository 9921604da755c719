// Stand-in for Unity's Application (UnityEngine): scene loading through the host's registry (EngineHost),
// OpenURL and Quit logged.
namespace UnityEngine {
	public sealed class Application {
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate { get; set; } = -1;

		// Carried out at the end of the current frame.
		public static void LoadLevel(string name) { EngineHost.QueueLoad(name); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return EngineHost.QueueLoadAsync(levelName); }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void Quit() {
			Debug.Log("Application.Quit");
			EngineHost.SendToScripts("OnApplicationQuit");
			PlayerPrefs.Save();
		}
	}
}
