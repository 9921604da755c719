// Example host: the "Scripts Test" scene, for the game's small scripts that no scene of the game holds: a
// patrol zone, the GameManagerBase, the debug console object, an object kept across loads and a sound as
// AudioManager.PlaySFXAtPoint leaves it. The labels under the last two show in `show` while they live.
using UnityEngine;
using static SceneKit;

static class Scripts {
	public static void Build() {
		Make("Main Camera", null, typeof(Camera), typeof(AudioListener)).tag = "MainCamera";
		Make("GameManagerBase", null, typeof(GameManagerBase));
		Make("DebugConsole", null, typeof(DebugConsoleObject));
		GameObject zone = Make("PatrolZone", null, typeof(PatrolZone));
		foreach (string n in new[] { "Waypoint 2", "Waypoint 10", "Waypoint 1" })
			Make(n, zone, typeof(PatrolWaypoint));
		Add<UILabel>("Kept Label", Make("Kept", null, typeof(DontDestroyOnLoad))).text = "kept across loads";
		// Playing from the start, as playOnAwake has it, for its clip's 2 seconds.
		AudioSource sound = Add<AudioSource>("SFX Placeholder", null);
		sound.clip = new AudioClip("Placeholder", 2f);
		sound.Play();
		sound.gameObject.AddComponent<DestroyAfterPlayback>().playbackStarted = true;
		Add<UILabel>("Sound Label", sound.gameObject).text = "playing";
	}
}
