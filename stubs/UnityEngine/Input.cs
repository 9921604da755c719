// Stand-in for Unity's Input (UnityEngine): keys and touches set by the host (EngineHost.PressKey, HoldKey,
// Touch) and applied at the start of each frame.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Only a handful of Unity's key codes, each with the same number Unity gives it.
	/// </summary>
	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>
	/// Carries only fingerId, position and phase; Unity's Touch also has deltaPosition, deltaTime
	/// and tapCount, absent here.
	/// </summary>
	public struct Touch {
		internal int id;
		internal Vector2 pos;
		internal TouchPhase ph;
		public int fingerId { get { return id; } }
		public Vector2 position { get { return pos; } }
		public TouchPhase phase { get { return ph; } }
	}

	public sealed class Input {
		static readonly Dictionary<KeyCode, double> until = new Dictionary<KeyCode, double>();
		static readonly List<KeyValuePair<KeyCode, float>> keyQueue = new List<KeyValuePair<KeyCode, float>>();
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static readonly List<Touch> active = new List<Touch>(), touchQueue = new List<Touch>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static Touch[] touches { get { return active.ToArray(); } }

		internal static void QueueKey(KeyCode key, float seconds) { keyQueue.Add(new KeyValuePair<KeyCode, float>(key, seconds)); }
		internal static void QueueTouch(int fingerId, Vector2 position, TouchPhase phase) { touchQueue.Add(new Touch { id = fingerId, pos = position, ph = phase }); }

		internal static void BeginFrame() {
			double now = EngineHost.realtime;
			HashSet<KeyCode> prev = held, fresh = new HashSet<KeyCode>();
			foreach (KeyValuePair<KeyCode, float> k in keyQueue) { until[k.Key] = now + k.Value; fresh.Add(k.Key); }
			keyQueue.Clear();
			held = new HashSet<KeyCode>();
			foreach (KeyValuePair<KeyCode, double> k in new List<KeyValuePair<KeyCode, double>>(until))
				if (fresh.Contains(k.Key) || now < k.Value - 1e-6) held.Add(k.Key); else until.Remove(k.Key);
			down = new HashSet<KeyCode>(held);
			down.ExceptWith(prev);

			// Ended touches go; the others stand still unless the host moved them. One event per finger a frame.
			active.RemoveAll(t => t.ph == TouchPhase.Ended || t.ph == TouchPhase.Canceled);
			for (int i = 0; i < active.Count; i++) { Touch t = active[i]; t.ph = TouchPhase.Stationary; active[i] = t; }
			HashSet<int> seen = new HashSet<int>();
			foreach (Touch q in touchQueue.ToArray()) {
				if (!seen.Add(q.id)) continue;
				touchQueue.Remove(q);
				int i = active.FindIndex(t => t.id == q.id);
				if (i < 0) active.Add(q); else active[i] = q;
			}
		}

		internal static void Clear() {
			until.Clear(); keyQueue.Clear(); held.Clear(); down.Clear();
			active.Clear(); touchQueue.Clear();
		}
	}
}
