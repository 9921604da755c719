// Stand-in for Unity's Quaternion (UnityEngine): rotations with Unity's Euler order (Z, then X, then Y) and left-handed axes.
using System.Globalization;

namespace UnityEngine {
	public struct Quaternion {
		public const float kEpsilon = 1e-6f;
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
		public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static Quaternion Inverse(Quaternion q) {
			float n = Dot(q, q);
			return n > 0f ? new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n) : identity;
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			axis = axis.normalized;
			float h = angle * Mathf.Deg2Rad * 0.5f, s = Mathf.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(h));
		}
		public static Quaternion Euler(float x, float y, float z) {
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}
		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public Vector3 eulerAngles {
			get {
				float m02 = 2f * (x * z + w * y), m12 = 2f * (y * z - w * x), m22 = 1f - 2f * (x * x + y * y);
				float m10 = 2f * (x * y + w * z), m11 = 1f - 2f * (x * x + z * z);
				float m00 = 1f - 2f * (y * y + z * z), m20 = 2f * (x * z - w * y);
				float sx = Mathf.Clamp(-m12, -1f, 1f);
				float ex = Mathf.Atan2(sx, Mathf.Sqrt(m02 * m02 + m22 * m22)), ey, ez;
				if (m02 * m02 + m22 * m22 > 1e-12f) { // cos(pitch) not 0
					ey = Mathf.Atan2(m02, m22);
					ez = Mathf.Atan2(m10, m11);
				} else {
					ey = Mathf.Atan2(-m20, m00);
					ez = 0f;
				}
				return new Vector3(Mathf.Repeat(ex * Mathf.Rad2Deg, 360f), Mathf.Repeat(ey * Mathf.Rad2Deg, 360f), Mathf.Repeat(ez * Mathf.Rad2Deg, 360f));
			}
		}

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
		// The rotation whose forward (+Z) is `forward` and whose up leans toward `upwards`.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			Vector3 f = forward.normalized;
			// For a zero-length forward vector, Unity also logs a "Look rotation viewing vector is
			// zero" message. This stub returns identity without logging.
			if (f == Vector3.zero) return identity;
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-10f) return FromToRotation(Vector3.forward, f);
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}
		// Columns of the rotation matrix to a quaternion.
		static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f) {
			float trace = r.x + u.y + f.z;
			Quaternion q;
			if (trace > 0f) {
				float s = Mathf.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			} else if (r.x > u.y && r.x > f.z) {
				float s = Mathf.Sqrt(1f + r.x - u.y - f.z) * 2f;
				q = new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			} else if (u.y > f.z) {
				float s = Mathf.Sqrt(1f + u.y - r.x - f.z) * 2f;
				q = new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			} else {
				float s = Mathf.Sqrt(1f + f.z - r.x - u.y) * 2f;
				q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, 0.25f * s, (r.y - u.x) / s);
			}
			return Normalize(q);
		}
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) {
			Vector3 a = fromDirection.normalized, b = toDirection.normalized;
			float d = Vector3.Dot(a, b);
			if (d < -0.999999f) {
				Vector3 axis = Vector3.Cross(Vector3.right, a);
				if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(Vector3.up, a);
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(a, b);
			return Normalize(new Quaternion(c.x, c.y, c.z, 1f + d));
		}

		static Quaternion Normalize(Quaternion q) {
			float m = Mathf.Sqrt(Dot(q, q));
			return m < kEpsilon ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public override bool Equals(object other) { return other is Quaternion && this == (Quaternion)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2 ^ w.GetHashCode() >> 1; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}
}
