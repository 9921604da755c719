using UnityEngine;

/// <summary>
/// Eases an angle in degrees toward targetValue the short way round (Mathf.SmoothDampAngle), one
/// step per Update. value is not wrapped, so it may leave 0..360; it is only fed to Euler angles.
/// </summary>
public class AngleSDInterpolator {
	public float value;
	public float targetValue;
	public float smoothTime;
	private float velocity;

	public AngleSDInterpolator(float smoothTime) {
		this.smoothTime = smoothTime;
	}

	public void Update() {
		value = Mathf.SmoothDampAngle(value, targetValue, ref velocity, smoothTime);
	}
}
