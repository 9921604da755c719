// Stand-in for Unity's Camera (UnityEngine): no rendering; Camera.main by the MainCamera tag and a pinhole
// projection of the world onto the Screen.width x Screen.height screen.
namespace UnityEngine {
	public class Camera : Behaviour {
		// Unity's default vertical field of view.
		const float fieldOfView = 60f;

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject go in EngineHost.SceneObjects)
					if (go.activeInHierarchy && go.CompareTag("MainCamera"))
						foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
				return null;
			}
		}

		// Screen x, y in pixels from the bottom left; z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			float scale = local.z;
			if (scale == 0f) scale = 1e-6f;
			float hh = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
			return new Vector3((0.5f + local.x / (scale * hh * aspect) * 0.5f) * Screen.width, (0.5f + local.y / (scale * hh) * 0.5f) * Screen.height, local.z);
		}
	}
}
