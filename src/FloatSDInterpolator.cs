using UnityEngine;

/// <summary>
/// Eases value toward targetValue with Mathf.SmoothDamp, one step per Update (game time).
/// </summary>
public class FloatSDInterpolator {
	public float value;
	public float targetValue;
	public float smoothTime;
	private float velocity;

	public FloatSDInterpolator(float smoothTime) {
		this.smoothTime = smoothTime;
	}

	/// <summary>
	/// A smooth time of 0 jumps to the target at once.
	/// </summary>
	public void SetTargetValue(float target, float smoothTime) {
		targetValue = target;
		this.smoothTime = smoothTime;
		if (smoothTime <= 0f) {
			value = target;
			velocity = 0f;
		}
	}

	public void Update() {
		value = Mathf.SmoothDamp(value, targetValue, ref velocity, smoothTime);
	}
}
