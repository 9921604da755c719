// Stand-in for Unity's Collider, SphereCollider and CharacterController (UnityEngine): every collider is a
// sphere, or a vertical capsule for the CharacterController; the ground is the plane y = 0.
namespace UnityEngine {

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
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
		internal override float LocalRadius { get { return radius; } }
	}

	// Moves on the ground plane; it is not stopped by other colliders. Unity's default size: radius 0.5, height 2.
	public class CharacterController : Collider {
		public Vector3 center;
		bool grounded;
		float fallSpeed;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override float LocalHalfHeight { get { return 1f; } }

		void Move(Vector3 motion) {
			Transform t = transform;
			t.position += motion;
			float bottom = Bottom;
			if (bottom < 0f) t.position += new Vector3(0f, -bottom, 0f);
			grounded = Bottom <= 0.001f;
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
