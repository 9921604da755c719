// Stand-in for Unity's immediate-mode GUI and Gizmos (UnityEngine): nothing is drawn; GUI.Button is true when the
// host has clicked the button with that text (EngineHost.ClickGUI; a line break typed as a space), and Gizmos do nothing.
namespace UnityEngine {
	public class GUI {
		// The text of the button the host clicked for this frame; cleared once a button takes the click.
		internal static string clickedText;
		public static Color color = Color.white;
		public static bool enabled = true;
		public static int depth;

		public static bool Button(Rect position, string text) {
			if (!enabled || clickedText == null || clickedText != text.Replace('\n', ' ')) return false;
			clickedText = null;
			return true;
		}
		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
	}

	public class Gizmos {
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawRay(Ray r) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
