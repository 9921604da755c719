// Stand-in for Unity's Rect (UnityEngine): a 2D rectangle by position and size.
namespace UnityEngine {
	public struct Rect {
		public float x, y, width, height;

		public Rect(float left, float top, float width, float height) { x = left; y = top; this.width = width; this.height = height; }
	}
}
