// Example host: the "Twitter Test" scene, the TwitterSNS plugin's test screen: a camera, the object whose
// OnGUI buttons call TwitterSNS, and the listener that logs each event TwitterSNSAgent raises.
using UnityEngine;
using static SceneKit;

static class Twitter {
	public static void Build() {
		Make("Main Camera", null, typeof(Camera), typeof(AudioListener)).tag = "MainCamera";
		Make("TwitterSNSTest", null, typeof(TwitterSNSTest));
		Make("TwitterSNSListener", null, typeof(TwitterSNSListener));
	}
}
