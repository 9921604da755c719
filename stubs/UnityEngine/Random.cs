// Stand-in for Unity's Random (UnityEngine): a seeded generator, so every run is repeatable.
namespace UnityEngine {
	public sealed class Random {
		static System.Random rng = new System.Random(0);

		public static int seed { set { rng = new System.Random(value); } }
		public static float value { get { return (float)rng.NextDouble(); } }
		// A float from min to max.
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		// The maximum excluded (for max < min: max excluded, min included).
		public static int Range(int min, int max) {
			if (max > min) return rng.Next(min, max);
			return max < min ? max + 1 + rng.Next(min - max) : min;
		}
	}
}
