// Stand-in for Unity's Collider, SphereCollider, BoxCollider and CharacterController (UnityEngine):
// every collider is a sphere, or a vertical capsule for the CharacterController; the ground is the plane y = 0.
namespace UnityEngine {
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		internal override bool IsEnabled { get { return enabled; } }

		// The Rigidbody on this object or the nearest parent.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual float LocalRadius { get { return 0.5f; } }
		internal virtual float LocalHalfHeight { get { return 0f; } }
		internal float Scale { get { Vector3 s = transform.lossyScale; return Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); } }
		internal Vector3 WorldCenter { get { return transform.TransformPoint(LocalCenter); } }
		internal float WorldRadius { get { return LocalRadius * Scale; } }
		// Half the length of the capsule's inner segment (0 for a sphere).
		internal float WorldSegment { get { return Mathf.Max(0f, LocalHalfHeight * Scale - WorldRadius); } }
		internal float Bottom { get { return WorldCenter.y - WorldSegment - WorldRadius; } }
		internal bool Live { get { return this != null && enabled && gameObject.activeInHierarchy; } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			float t;
			Vector3 normal;
			if (!Physics.Intersect(this, ray.origin, ray.direction, out t, out normal) || t > distance) return false;
			hitInfo = new RaycastHit { point = ray.GetPoint(t), normal = normal, distance = t, collider = this };
			return true;
		}
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		public Vector3 center;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override float LocalRadius { get { return radius; } }
	}

	// A box counts as the sphere around half its largest side.
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		public Vector3 center;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override float LocalRadius { get { return Mathf.Max(size.x, size.y, size.z) * 0.5f; } }
	}

	// Moves on the ground plane; it is not stopped by other colliders.
	public class CharacterController : Collider {
		public float radius = 0.5f;
		public float height = 2f;
		public Vector3 center;
		public float slopeLimit = 45f;
		public float stepOffset = 0.3f;
		bool grounded;
		Vector3 lastVelocity;
		float fallSpeed;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override float LocalRadius { get { return radius; } }
		internal override float LocalHalfHeight { get { return height * 0.5f; } }

		public bool isGrounded { get { return grounded; } }
		public Vector3 velocity { get { return lastVelocity; } }

		public CollisionFlags Move(Vector3 motion) {
			Transform t = transform;
			Vector3 start = t.position;
			t.position = start + motion;
			float bottom = Bottom;
			if (bottom < 0f) t.position += new Vector3(0f, -bottom, 0f);
			grounded = Bottom <= 0.001f;
			float dt = Time.deltaTime;
			lastVelocity = dt > 0f ? (t.position - start) / dt : Vector3.zero;
			return grounded ? CollisionFlags.Below : CollisionFlags.None;
		}

		// Moves at speed (its y ignored) for this frame, with gravity.
		public bool SimpleMove(Vector3 speed) {
			float dt = Time.deltaTime;
			fallSpeed = grounded ? 0f : fallSpeed + Physics.gravity.y * dt;
			Move(new Vector3(speed.x, fallSpeed, speed.z) * dt);
			if (grounded) fallSpeed = 0f;
			return grounded;
		}
	}
}
