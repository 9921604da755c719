// Stand-in for Unity's Vector3 (UnityEngine): a 3D float vector with Unity's operators and helpers.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector3 {
		public const float kEpsilon = 1e-5f;
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

		public float this[int i] {
			get { switch (i) { case 0: return x; case 1: return y; case 2: return z; default: throw new IndexOutOfRangeException("Invalid Vector3 index!"); } }
			set { switch (i) { case 0: x = value; break; case 1: y = value; break; case 2: z = value; break; default: throw new IndexOutOfRangeException("Invalid Vector3 index!"); } }
		}

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { return Normalize(this); } }
		public void Normalize() { this = Normalize(this); }
		public void Set(float newX, float newY, float newZ) { x = newX; y = newY; z = newZ; }
		public void Scale(Vector3 scale) { x *= scale.x; y *= scale.y; z *= scale.z; }

		public static Vector3 Normalize(Vector3 v) {
			float m = v.magnitude;
			return m > kEpsilon ? v / m : zero;
		}
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float SqrMagnitude(Vector3 v) { return v.sqrMagnitude; }
		public static float Magnitude(Vector3 v) { return v.magnitude; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z)); }
		public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z)); }
		public static Vector3 Lerp(Vector3 from, Vector3 to, float t) { t = Mathf.Clamp01(t); return from + (to - from) * t; }
		public static Vector3 ClampMagnitude(Vector3 v, float maxLength) { return v.sqrMagnitude > maxLength * maxLength ? v.normalized * maxLength : v; }
		public static Vector3 Project(Vector3 v, Vector3 onNormal) {
			float d = Dot(onNormal, onNormal);
			return d < Mathf.Epsilon ? zero : onNormal * (Dot(v, onNormal) / d);
		}
		public static Vector3 ProjectOnPlane(Vector3 v, Vector3 planeNormal) { return v - Project(v, planeNormal); }
		public static Vector3 Reflect(Vector3 direction, Vector3 normal) { return direction - 2f * Dot(normal, direction) * normal; }
		public static float Angle(Vector3 from, Vector3 to) {
			return Mathf.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f)) * Mathf.Rad2Deg;
		}
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0f ? target : current + d / m * maxDistanceDelta;
		}
		// Turns current toward target by at most maxRadiansDelta, changing its length by at most maxMagnitudeDelta.
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta) {
			float cm = current.magnitude, tm = target.magnitude;
			if (cm < kEpsilon || tm < kEpsilon) return MoveTowards(current, target, maxMagnitudeDelta);
			float angle = Angle(current, target) * Mathf.Deg2Rad;
			float len = Mathf.MoveTowards(cm, tm, maxMagnitudeDelta);
			if (angle < kEpsilon) return target.normalized * len;
			Vector3 axis = Cross(current, target);
			if (axis.sqrMagnitude < kEpsilon) axis = Cross(current, Mathf.Abs(current.y) < 0.9f * cm ? up : right);
			return Quaternion.AngleAxis(Mathf.Min(angle, maxRadiansDelta) * Mathf.Rad2Deg, axis) * current.normalized * len;
		}
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, Mathf.Infinity, Time.deltaTime);
		}
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed) {
			return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
		}
		// The spring of Mathf.SmoothDamp on the whole vector; maxSpeed limits the length of the step.
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed, float deltaTime) {
			smoothTime = Mathf.Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			Vector3 change = ClampMagnitude(current - target, maxSpeed * smoothTime);
			Vector3 goal = target;
			target = current - change;
			Vector3 temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			Vector3 output = target + (change + temp) * decay;
			if (Dot(goal - current, output - goal) > 0f) {
				output = goal;
				currentVelocity = zero;
			}
			return output;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return SqrMagnitude(a - b) < 9.99999944E-11f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector3 && x.Equals(((Vector3)other).x) && y.Equals(((Vector3)other).y) && z.Equals(((Vector3)other).z); }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
		public string ToString(string format) { return "(" + x.ToString(format, CultureInfo.InvariantCulture) + ", " + y.ToString(format, CultureInfo.InvariantCulture) + ", " + z.ToString(format, CultureInfo.InvariantCulture) + ")"; }
	}
}
