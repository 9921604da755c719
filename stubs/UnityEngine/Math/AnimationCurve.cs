// Stand-in for Unity's Keyframe and AnimationCurve (UnityEngine): keys with tangents, evaluated as Hermite segments.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Keyframe {
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) {
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve {
		// Kept sorted by time; never changed in place, so curves shared by copies stay safe.
		Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys) {
			List<Keyframe> list = new List<Keyframe>(keys);
			// A stable sort: keys with equal times keep their order.
			for (int i = 1; i < list.Count; i++)
				for (int j = i; j > 0 && list[j].time < list[j - 1].time; j--) { Keyframe k = list[j]; list[j] = list[j - 1]; list[j - 1] = k; }
			m_Keys = list.ToArray();
		}

		// Outside the keys the curve holds the first or last value.
		public float Evaluate(float time) {
			int n = m_Keys.Length;
			if (n == 0) return 0f;
			if (n == 1) return m_Keys[0].value;
			float start = m_Keys[0].time, end = m_Keys[n - 1].time;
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
	}
}
