// Stand-in for Unity's Resources (UnityEngine): assets and prefabs from the host's registry (EngineHost);
// null for an unknown path.
namespace UnityEngine {
	public sealed class Resources {
		public static Object Load(string path) { return EngineHost.LoadAsset(path); }
	}
}
