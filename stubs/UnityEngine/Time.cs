// Stand-in for Unity's Time (UnityEngine): counted by the frame loop (EngineHost.Step), never the wall clock.
namespace UnityEngine {
	public sealed class Time {
		static float _timeScale = 1f;
		public static float time { get { return (float)EngineHost.time; } }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)EngineHost.realtime; } }
		public static int frameCount { get; internal set; }
		public static float timeScale { get { return _timeScale; } set { _timeScale = value < 0f ? 0f : value; } }
	}
}
