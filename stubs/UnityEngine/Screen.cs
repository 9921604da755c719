// Stand-in for Unity's Screen (UnityEngine): a fixed 1280x720 landscape screen.
namespace UnityEngine {
	public sealed class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}
