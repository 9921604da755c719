// Stand-in for Unity's immediate-mode GUI and Gizmos (UnityEngine): nothing is drawn; GUI.Button is true when the
// host has clicked the button with that text (EngineHost.ClickGUI; a line break typed as a space), and Gizmos do nothing.
namespace UnityEngine {
	public class GUI {
		// The text of the button the host clicked for this frame; cleared once a button takes the click.
		internal static string clickedText;

		public static bool Button(Rect position, string text) {
			if (clickedText == null || clickedText != text.Replace('\n', ' ')) return false;
			clickedText = null;
			return true;
		}
	}

	public class Gizmos {
		public static Color color = Color.white;
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
