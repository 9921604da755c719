// Stand-in for Unity's Camera (UnityEngine): no rendering; Camera.main by the MainCamera tag and a pinhole
// (or orthographic) projection between the world, the viewport and the Screen.width x Screen.height screen.
using System.Collections.Generic;

namespace UnityEngine {
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject go in EngineHost.SceneObjects)
					if (go.activeInHierarchy && go.CompareTag("MainCamera"))
						foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
				return null;
			}
		}
		public static Camera[] allCameras {
			get {
				List<Camera> r = new List<Camera>();
				foreach (GameObject go in EngineHost.SceneObjects)
					if (go.activeInHierarchy) foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) r.Add(c);
				return r.ToArray();
			}
		}

		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
		public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); } }

		// Half the view's height at distance 1 (perspective) or in world units (orthographic).
		float HalfHeight { get { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		// Viewport x, y in 0..1 across the view; z is the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position) {
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			float scale = orthographic ? 1f : local.z;
			if (scale == 0f) scale = 1e-6f;
			float hh = HalfHeight;
			return new Vector3(0.5f + local.x / (scale * hh * aspect) * 0.5f, 0.5f + local.y / (scale * hh) * 0.5f, local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position) {
			float scale = orthographic ? 1f : position.z, hh = HalfHeight;
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * scale * hh * aspect, (position.y - 0.5f) * 2f * scale * hh, position.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Vector3 ViewportToScreenPoint(Vector3 position) {
			Rect p = pixelRect;
			return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 position) {
			Rect p = pixelRect;
			return new Vector3((position.x - p.x) / p.width, (position.y - p.y) / p.height, position.z);
		}
		public Ray ViewportPointToRay(Vector3 position) {
			Vector3 start = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(start, orthographic ? transform.forward : start - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}
}
