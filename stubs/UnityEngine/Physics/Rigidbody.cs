// Stand-in for Unity's Rigidbody (UnityEngine): velocity with gravity and AddForce, moved by Physics.InternalStep;
// it rests on the ground plane y = 0 and does not collide with other bodies.
namespace UnityEngine {
	public enum ForceMode { Acceleration = 5 }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
		Vector3 acceleration;

		// An acceleration acts over the next step; a body that was disabled drops what was queued before or
		// while it was (a pooled object comes back at rest).
		public void AddForce(Vector3 force, ForceMode mode) { acceleration += force; }
		void OnEnable() { acceleration = Vector3.zero; }

		internal void Step(float dt) {
			Vector3 a = acceleration;
			acceleration = Vector3.zero;
			if (dt <= 0f) return;
			if (useGravity) a += Physics.gravity;
			velocity += a * dt;
			Transform t = transform;
			t.position += velocity * dt;
			float bottom = t.position.y;
			foreach (Collider c in GetComponents<Collider>()) if (c.enabled) bottom = Mathf.Min(bottom, c.Bottom);
			if (bottom < 0f) {
				t.position += new Vector3(0f, -bottom, 0f);
				if (velocity.y < 0f) velocity.y = 0f;
			}
		}
	}
}
