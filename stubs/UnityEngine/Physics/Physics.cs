// Stand-in for Unity's Physics and RaycastHit (UnityEngine): ray and overlap queries against
// sphere (and vertical capsule) colliders, Rigidbody motion, and trigger enter/stay/exit messages each step.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// Trigger pairs overlapping at the last step.
		static HashSet<Pair> touching = new HashSet<Pair>();

		static List<Collider> Colliders() {
			List<Collider> r = new List<Collider>();
			foreach (GameObject go in EngineHost.SceneObjects) {
				if (!go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>()) if (c.enabled) r.Add(c);
			}
			return r;
		}

		// Where a ray (unit direction) first enters the collider; a ray starting inside does not hit it.
		static bool Intersect(Collider c, Vector3 o, Vector3 d, out float t) {
			Vector3 center = c.WorldCenter;
			float r = c.WorldRadius, h = c.WorldSegment;
			t = float.MaxValue;
			if (SegmentDistance(o, center, h) < r) return false;
			if (h > 0f) {
				// The side of the vertical cylinder, then the end spheres.
				float dx = o.x - center.x, dz = o.z - center.z;
				float a = d.x * d.x + d.z * d.z, b = dx * d.x + dz * d.z, cc = dx * dx + dz * dz - r * r;
				if (a > 1e-8f && b * b - a * cc >= 0f) {
					float s = (-b - Mathf.Sqrt(b * b - a * cc)) / a;
					float y = o.y + d.y * s;
					if (s >= 0f && y >= center.y - h && y <= center.y + h) t = s;
				}
			}
			for (int end = -1; end <= 1; end += 2) {
				Vector3 sc = center + new Vector3(0f, end * h, 0f);
				float s;
				if (SphereHit(o, d, sc, r, out s) && s < t) t = s;
				if (h == 0f) break;
			}
			return t != float.MaxValue;
		}

		static bool SphereHit(Vector3 o, Vector3 d, Vector3 center, float r, out float t) {
			Vector3 m = o - center;
			float b = Vector3.Dot(m, d), c = m.sqrMagnitude - r * r, disc = b * b - c;
			t = -b - Mathf.Sqrt(Mathf.Max(0f, disc));
			return disc >= 0f && t >= 0f;
		}

		// Distance from a point to a vertical segment of half-length h around center.
		static float SegmentDistance(Vector3 p, Vector3 center, float h) {
			float dy = Mathf.Max(0f, Mathf.Abs(p.y - center.y) - h);
			float dx = p.x - center.x, dz = p.z - center.z;
			return Mathf.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		static bool Overlap(Collider a, Collider b) {
			Vector3 ca = a.WorldCenter, cb = b.WorldCenter;
			float dy = Mathf.Max(0f, Mathf.Abs(ca.y - cb.y) - a.WorldSegment - b.WorldSegment);
			float dx = ca.x - cb.x, dz = ca.z - cb.z, r = a.WorldRadius + b.WorldRadius;
			return dx * dx + dy * dy + dz * dz < r * r;
		}

		// Every collider the ray enters within distance, in no set order, as in Unity.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) {
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return hits.ToArray();
			foreach (Collider c in Colliders()) {
				float t;
				if (Intersect(c, origin, d, out t) && t <= distance)
					hits.Add(new RaycastHit { point = origin + d * t, distance = t, collider = c });
			}
			return hits.ToArray();
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			List<Collider> r = new List<Collider>();
			foreach (Collider c in Colliders())
				if (SegmentDistance(position, c.WorldCenter, c.WorldSegment) < radius + c.WorldRadius) r.Add(c);
			return r.ToArray();
		}

		// One physics step, run by the frame loop after Update and coroutines: moves the rigidbodies, then sends
		// the trigger messages. As in Unity, a pair reports only when one side is a trigger and one side has a
		// Rigidbody or is a CharacterController; a collider does not touch its own object's or parents' colliders.
		// Rigidbodies come to rest on the ground plane y = 0.
		internal static void InternalStep(float deltaTime) {
			if (deltaTime <= 0f) return; // paused (timeScale 0): physics does not step
			foreach (GameObject go in EngineHost.SceneObjects)
				if (go.activeInHierarchy)
					foreach (Rigidbody rb in go.GetComponents<Rigidbody>()) rb.Step(deltaTime);

			List<Collider> all = Colliders();
			HashSet<Pair> now = new HashSet<Pair>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra == null && rb == null && !(a is CharacterController) && !(b is CharacterController)) continue;
					if (ra != null && ra == rb) continue;
					if (a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)) continue;
					now.Add(new Pair(a, b));
				}
			foreach (Pair p in now) Send(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			// A pair whose collider was destroyed, disabled or deactivated is dropped without a message, as in Unity 4.
			foreach (Pair p in touching) if (!now.Contains(p) && p.a.Live && p.b.Live) Send(p, "OnTriggerExit");
			touching = now;
		}

		static void Send(Pair p, string message) {
			Deliver(p.a, p.b, message);
			if (p.a.Live && p.b.Live) Deliver(p.b, p.a, message);
		}
		// To the collider's object, and to its Rigidbody's object when that is another one.
		static void Deliver(Collider to, Collider other, string message) {
			GameObject go = to.gameObject;
			Rigidbody rb = to.attachedRigidbody;
			go.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			if (rb != null && rb.gameObject != go && rb.gameObject.activeInHierarchy) rb.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}

		// An unordered pair of colliders, compared by reference.
		struct Pair : System.IEquatable<Pair> {
			public readonly Collider a, b;
			public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
			public bool Equals(Pair o) {
				return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
			}
			public override bool Equals(object o) { return o is Pair && Equals((Pair)o); }
			public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
		}
	}
}
