// Stand-in for Unity's Keyframe and AnimationCurve (UnityEngine): keys with tangents, evaluated as Hermite segments.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Keyframe {
		public float time, value, inTangent, outTangent;
		public int tangentMode;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) {
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; tangentMode = 0;
		}
	}

	[Serializable]
	public class AnimationCurve {
		// Kept sorted by time; replaced, never changed in place, so curves shared by copies stay safe.
		Keyframe[] m_Keys = new Keyframe[0];
		public WrapMode preWrapMode = WrapMode.ClampForever;
		public WrapMode postWrapMode = WrapMode.ClampForever;

		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys {
			get { return (Keyframe[])m_Keys.Clone(); }
			set {
				List<Keyframe> list = new List<Keyframe>(value ?? new Keyframe[0]);
				// A stable sort: keys with equal times keep their order.
				for (int i = 1; i < list.Count; i++)
					for (int j = i; j > 0 && list[j].time < list[j - 1].time; j--) { Keyframe k = list[j]; list[j] = list[j - 1]; list[j - 1] = k; }
				m_Keys = list.ToArray();
			}
		}
		public int length { get { return m_Keys.Length; } }
		public Keyframe this[int index] { get { return m_Keys[index]; } }

		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
		// Returns the new key's index, or -1 when a key already sits at that time.
		public int AddKey(Keyframe key) {
			int i = 0;
			while (i < m_Keys.Length && m_Keys[i].time < key.time) i++;
			if (i < m_Keys.Length && m_Keys[i].time == key.time) return -1;
			List<Keyframe> list = new List<Keyframe>(m_Keys);
			list.Insert(i, key);
			m_Keys = list.ToArray();
			return i;
		}
		public int MoveKey(int index, Keyframe key) { RemoveKey(index); return AddKey(key); }
		public void RemoveKey(int index) { List<Keyframe> list = new List<Keyframe>(m_Keys); list.RemoveAt(index); m_Keys = list.ToArray(); }

		public float Evaluate(float time) {
			int n = m_Keys.Length;
			if (n == 0) return 0f;
			if (n == 1) return m_Keys[0].value;
			float start = m_Keys[0].time, end = m_Keys[n - 1].time, span = end - start;
			if (span > 0f && (time < start || time > end)) {
				WrapMode mode = time < start ? preWrapMode : postWrapMode;
				if (mode == WrapMode.Loop) time = start + Mathf.Repeat(time - start, span);
				else if (mode == WrapMode.PingPong) time = start + Mathf.PingPong(time - start, span);
			}
			if (time <= start) return m_Keys[0].value;
			if (time >= end) return m_Keys[n - 1].value;
			int i = 1;
			while (m_Keys[i].time < time) i++;
			Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
			float dt = k1.time - k0.time;
			if (dt <= 0f) return k1.value;
			// An infinite tangent holds the value (a step).
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
			float t = (time - k0.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * k0.value + (t3 - 2f * t2 + t) * k0.outTangent * dt
				+ (-2f * t3 + 3f * t2) * k1.value + (t3 - t2) * k1.inTangent * dt;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			float slope = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}
	}
}
