// Stand-in for Unity's Rigidbody (UnityEngine): velocity with gravity, drag and AddForce, moved by Physics.InternalStep;
// it rests on the ground plane y = 0 and does not collide with other bodies.
namespace UnityEngine {
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		Vector3 acceleration;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		// Force and Acceleration act over the next step; Impulse and VelocityChange change the velocity at once.
		public void AddForce(Vector3 force, ForceMode mode) {
			switch (mode) {
				case ForceMode.Force: acceleration += force / mass; break;
				case ForceMode.Acceleration: acceleration += force; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}

		internal void Step(float dt) {
			Vector3 a = acceleration;
			acceleration = Vector3.zero;
			if (isKinematic || dt <= 0f) return;
			if (useGravity) a += Physics.gravity;
			velocity += a * dt;
			velocity *= Mathf.Clamp01(1f - drag * dt);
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
