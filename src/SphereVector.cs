using UnityEngine;

/// <summary>
/// A vector given by length and two angles in degrees. azimuth is the yaw as in
/// DorveroTools.GetAngleXZ (0 is +Z, 90 is +X); elevation lifts it above the ground plane (90 is
/// straight up).
/// </summary>
public struct SphereVector {
	public float radius;
	public float elevation;
	public float azimuth;

	public SphereVector(float radius, float elevation, float azimuth) {
		this.radius = radius;
		this.elevation = elevation;
		this.azimuth = azimuth;
	}

	public static explicit operator Vector3(SphereVector v) {
		float e = v.elevation * Mathf.Deg2Rad;
		float a = v.azimuth * Mathf.Deg2Rad;
		float ground = v.radius * Mathf.Cos(e);
		return new Vector3(ground * Mathf.Sin(a), v.radius * Mathf.Sin(e), ground * Mathf.Cos(a));
	}
}
