// Stand-in for the Unity player and editor (UnityEngine): what the engine does around the game. The host's
// scene, prefab and asset registries, the frame loop, lifecycle messages, deferred Destroy, scene loading,
// host input and a reset between tests. Frame order: input, Start, Update, coroutines and Invokes, physics,
// LateUpdate, OnGUI, then the end of the frame (Destroy, scene load).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		internal class Invocation { internal MonoBehaviour target; internal string method; internal double due; internal int frame; }

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static double time, realtime;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, GameObject> builtPrefabs = new Dictionary<string, GameObject>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static int suppress, prefabDepth;
		static string pendingLevel, prefsPath;

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; builtPrefabs.Remove(path); }
		public static void RegisterAsset(string path, Object asset) { assets[path] = asset; }

		// Objects made inside build() are a prefab asset: outside the scene, never sent messages.
		public static GameObject BuildPrefab(Func<GameObject> build) {
			prefabDepth++;
			try { return build(); } finally { prefabDepth--; }
		}

		public static void LoadScene(string name) { DoLoad(name); }

		public static string PrefsPath {
			get {
				if (prefsPath != null) return prefsPath;
				string env = Environment.GetEnvironmentVariable("GAME_PREFS_FILE");
				return string.IsNullOrEmpty(env) ? "game.prefs" : env;
			}
			set { prefsPath = value; PlayerPrefs.Unload(); }
		}

		internal static IEnumerable<GameObject> SceneObjects { get { return scene.FindAll(g => !g.destroyed); } }

		// The web as this machine gives it: when set (a file:// folder or a loopback URL, ending in /), a request for
		// http(s)://HOST/PATH goes to WebRoot + HOST/PATH. From the GAME_WEB_ROOT variable when not set; null: the internet.
		public static string WebRoot = Environment.GetEnvironmentVariable("GAME_WEB_ROOT");

		public static void PressKey(KeyCode key) { Input.QueueKey(key, 0f); }
		public static void HoldKey(KeyCode key, float seconds) { Input.QueueKey(key, seconds); }
		public static void Touch(int fingerId, float x, float y, TouchPhase phase) { Input.QueueTouch(fingerId, new Vector2(x, y), phase); }
		public static void ClickGUI(string text) { GUI.clickedText = text.Replace('\n', ' '); }

		public static void Run(float seconds) {
			double end = realtime + seconds - 1e-6;
			while (realtime < end) Step(1f / 30f);
		}

		public static void Step(float deltaTime = 1f / 30f) {
			WWW.AwaitPending(deltaTime);
			Time.frameCount++;
			// Unity caps Time.deltaTime at Time.maximumDeltaTime. Here a long Step passes its full
			// length, times timeScale, straight into deltaTime and game time.
			Time.deltaTime = deltaTime * Time.timeScale;
			time += Time.deltaTime;
			realtime += deltaTime;
			Input.BeginFrame();
			foreach (Component c in Snapshot())
				if (Live(c) && c.awoken && !c.started) { c.started = true; Messages.Call(c, "Start"); }
			Pass("Update", false);
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) c.done = true;
				else if (c.Ready) c.Advance();
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Invocation i in invokes.ToArray()) {
				if (!invokes.Contains(i) || Time.frameCount <= i.frame || time < i.due - 1e-6) continue;
				invokes.Remove(i);
				if (!i.target.destroyed && !Messages.Call(i.target, i.method))
					Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
			// Physics runs once a frame here, after Update and coroutines, and steps by the scaled
			// frame delta. Unity runs its fixed-timestep physics loop before Update, and that loop
			// can take several steps in a frame or none.
			Physics.InternalStep(Time.deltaTime);
			Pass("LateUpdate", false);
			// OnGUI is called once a frame here. Unity calls it several times a frame, once for
			// each GUI event such as layout, repaint and input.
			Pass("OnGUI", true);
			GUI.clickedText = null;
			EndOfFrame();
		}

		static List<Component> Snapshot() {
			List<Component> r = new List<Component>();
			foreach (GameObject g in scene.ToArray()) if (!g.destroyed && g.activeInHierarchy) r.AddRange(g.components);
			return r;
		}
		static bool Live(Component c) { return !c.destroyed && !c.go.destroyed && c.go.activeInHierarchy && c.IsEnabled; }
		static void Pass(string message, bool scriptsOnly) {
			foreach (Component c in Snapshot())
				if (c.started && Live(c) && (!scriptsOnly || c is MonoBehaviour)) Messages.Call(c, message);
		}
		internal static void SendToScripts(string message) {
			foreach (Component c in Snapshot()) if (c is MonoBehaviour && c.awoken && !c.destroyed) Messages.Call(c, message);
		}

		static void EndOfFrame() {
			for (bool any = true; any; ) {
				any = false;
				foreach (KeyValuePair<Object, double> d in pendingDestroy.ToArray())
					if (time >= d.Value - 1e-6) { pendingDestroy.Remove(d); DestroyNow(d.Key); any = true; }
			}
			foreach (AsyncOperation op in loads.ToArray()) {
				// Load progress climbs a fixed 0.3 a frame, so a scene activates on the third end
				// of frame after queuing (0.3, 0.6, then 0.9). In Unity, progress follows the real
				// loading work, though it also holds at 0.9 until allowSceneActivation is set.
				op.progress = Math.Min(0.9f, op.progress + 0.3f);
				if (op.progress >= 0.9f && op.allowSceneActivation) {
					loads.Remove(op);
					DoLoad(op.level);
					op.progress = 1f;
					op.isDone = true;
				}
			}
			if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; DoLoad(l); }
		}

		// Scenes.
		internal static bool HasScene(string name) {
			if (name != null && scenes.ContainsKey(name)) return true;
			Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return false;
		}
		internal static void QueueLoad(string name) { if (HasScene(name)) pendingLevel = name; }
		internal static AsyncOperation QueueLoadAsync(string name) {
			AsyncOperation op = new AsyncOperation { level = name };
			if (HasScene(name)) loads.Add(op); else { op.isDone = true; op.progress = 1f; }
			return op;
		}
		static void DoLoad(string name) {
			if (!HasScene(name)) return;
			foreach (GameObject g in scene.ToArray())
				if (!g.destroyed && g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
			Application.loadedLevelName = name;
			suppress++;
			try { scenes[name](); } catch (Exception e) { Debug.LogError(e.ToString()); } finally { EndSuppress(); }
		}

		internal static Object LoadAsset(string path) {
			GameObject p;
			if (builtPrefabs.TryGetValue(path, out p) && p != null) return p;
			Func<GameObject> build;
			if (prefabs.TryGetValue(path, out build)) return builtPrefabs[path] = BuildPrefab(build);
			Object a;
			return assets.TryGetValue(path, out a) ? a : null;
		}

		// Lifecycle.
		internal static void RegisterObject(GameObject g) { if (prefabDepth > 0) g.isPrefab = true; else scene.Add(g); }
		internal static void BeginSuppress() { suppress++; }
		internal static void EndSuppress() {
			if (--suppress > 0) return;
			Component[] list = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (Component c in list) if (!c.destroyed && !c.go.destroyed && c.go.activeInHierarchy) Wake(c);
		}
		internal static void ComponentAdded(Component c) {
			if (c.go.isPrefab) return;
			if (suppress > 0) pendingAwake.Add(c);
			else if (c.go.activeInHierarchy) Wake(c);
		}
		static void Wake(Component c) {
			if (!c.awoken) { c.awoken = true; Messages.Call(c, "Awake"); }
			if (c.IsEnabled && !c.enableSent && !c.destroyed && c.go.activeInHierarchy) { c.enableSent = true; Messages.Call(c, "OnEnable"); }
		}
		static void Disable(Component c) {
			if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
			if (c.enableSent) { c.enableSent = false; Messages.Call(c, "OnDisable"); }
		}
		internal static void HierarchyActiveChanged(GameObject g, bool nowActive) {
			if (g.isPrefab) return;
			if (nowActive) Walk(g, c => { if (suppress > 0) pendingAwake.Add(c); else if (c.go.activeInHierarchy) Wake(c); });
			else Walk(g, Disable);
		}
		internal static void EnabledChanged(Behaviour b) {
			if (b.go == null || b.go.isPrefab || !b.awoken || !b.go.activeInHierarchy) return;
			if (b.enabled && !b.enableSent) { b.enableSent = true; Messages.Call(b, "OnEnable"); }
			else if (!b.enabled && b.enableSent) { b.enableSent = false; Messages.Call(b, "OnDisable"); }
		}
		static void Walk(GameObject g, Action<Component> f) {
			foreach (Component c in g.components.ToArray()) if (!(c is Transform)) f(c);
			foreach (Transform t in g.transform.children.ToArray()) if (t.gameObject.activeSelfFlag) Walk(t.gameObject, f);
		}
		internal static void StopCoroutines(MonoBehaviour b) { foreach (Coroutine c in coroutines) if (c.owner == (object)b) c.done = true; }

		internal static void QueueDestroy(Object obj, float delay) { pendingDestroy.Add(new KeyValuePair<Object, double>(obj, time + delay)); }
		internal static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			if (obj is GameObject) {
				GameObject g = (GameObject)obj;
				List<GameObject> all = new List<GameObject>();
				Tree(g, all);
				foreach (GameObject x in all) foreach (Component c in x.components.ToArray()) End(c);
				foreach (GameObject x in all) { x.destroyed = true; scene.Remove(x); }
				g.transform.DetachSilently();
			} else {
				Component c = (Component)obj;
				End(c);
				c.go.components.Remove(c);
			}
		}
		static void Tree(GameObject g, List<GameObject> all) {
			all.Add(g);
			foreach (Transform t in g.transform.children) Tree(t.gameObject, all);
		}
		static void End(Component c) {
			if (c.destroyed) return;
			Disable(c);
			if (c.awoken) Messages.Call(c, "OnDestroy");
			c.destroyed = true;
			invokes.RemoveAll(i => i.target == (object)c);
		}

		// Clears everything the engine holds, without messages; registries stay.
		public static void Reset() {
			foreach (GameObject g in scene) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			scene.Clear();
			builtPrefabs.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingAwake.Clear();
			pendingDestroy.Clear();
			loads.Clear();
			pendingLevel = null;
			suppress = prefabDepth = 0;
			time = realtime = 0;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			Input.Clear();
			PlayerPrefs.ClearMemory();
			AssetBundle.loaded.Clear();
			Language.EndSession();
			Application.loadedLevelName = "";
			Application.targetFrameRate = -1;
			Random.seed = 0;
			GUI.clickedText = null;
		}
	}

	// Message methods by name: looked up on the object's own type, then up its base types, private included.
	internal static class Messages {
		static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo Find(Type type, string name, bool hasArg = false) {
			var key = (type, name, hasArg);
			MethodInfo m;
			if (cache.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
				&& t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(Flags)) {
					int n = mi.GetParameters().Length;
					if (mi.Name != name || n > 1 || mi.IsGenericMethodDefinition) continue;
					if (m == null || n == (hasArg ? 1 : 0)) m = mi;
				}
			return cache[key] = m;
		}

		// Calls the method when there is one; an IEnumerator from a script runs as a coroutine.
		internal static bool Call(object target, string name, object arg = null, bool hasArg = false) {
			MethodInfo m = Find(target.GetType(), name, hasArg);
			if (m == null) return false;
			IEnumerator e = Run(target, m, arg, hasArg) as IEnumerator;
			if (e != null && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine(e);
			return true;
		}

		static object Run(object target, MethodInfo m, object arg, bool hasArg) {
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1) {
				if (!hasArg && !ps[0].HasDefaultValue) {
					Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + ": it requires 1 parameter.");
					return null;
				}
				args = new[] { hasArg ? Convert(arg, ps[0].ParameterType) : ps[0].DefaultValue };
			}
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.ToString());
			} catch (Exception e) {
				Debug.LogError(e.ToString());
			}
			return null;
		}

		static object Convert(object arg, Type type) {
			if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(arg) || !(arg is IConvertible)) return arg;
			if (type.IsEnum) return Enum.ToObject(type, arg);
			if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal)) return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
			return arg;
		}
	}
}
