using UnityEngine;

/// <summary>
/// Small shared helpers: angles between points, and the screen measured in NGUI units (the HUD's
/// UIRoot decides how many NGUI units one screen pixel is).
/// </summary>
public static class DorveroTools {
	/// <summary>
	/// Yaw in degrees from one point toward another on the ground plane: 0 is +Z, 90 is +X, so
	/// Quaternion.Euler(0, angle, 0) turns forward toward the other point. The result is in -180..180.
	/// </summary>
	public static float GetAngleXZ(Vector3 from, Vector3 to) {
		return Mathf.Atan2(to.x - from.x, to.z - from.z) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// The same in 2D for the sticks: 0 up, 90 right, -90 left, 180 down.
	/// </summary>
	public static float GetAngle(Vector2 from, Vector2 to) {
		return Mathf.Atan2(to.x - from.x, to.y - from.y) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// NGUI units per screen pixel, the same on both axes. 1 when the HUD has no UIRoot.
	/// </summary>
	public static Vector2 NGUIScreenSizeAdjustment {
		get {
			UIRoot root = HUDManager.UIRootComponent;
			float adjustment = root != null ? (float)root.activeHeight / Screen.height : 1f;
			return new Vector2(adjustment, adjustment);
		}
	}

	/// <summary>
	/// The whole screen in NGUI units.
	/// </summary>
	public static Vector2 NGUIScreenSize {
		get { return Vector2.Scale(new Vector2(Screen.width, Screen.height), NGUIScreenSizeAdjustment); }
	}

	/// <summary>
	/// Half the screen in NGUI units: subtracting it moves a point from the bottom-left corner to the
	/// screen centre.
	/// </summary>
	public static Vector2 halfScreen {
		get { return NGUIScreenSize * 0.5f; }
	}
}
