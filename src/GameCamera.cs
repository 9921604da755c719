using UnityEngine;

/// <summary>
/// The main camera of every scene. Inside a level (a scene with a WaveManager) it looks down on the
/// player from the level's yaw, after a fly-over that swings round and closes in; in the menus and
/// the loader it stays put and only fades. The fade is a black overlay: 0 clear, 1 black.
/// </summary>
public class GameCamera : OptimizedGameObject
{
	/// <summary>
	/// Extra yaw added to angle during the fly-over, 0 once it ends. The touch sticks add it, so up
	/// on a stick is always up on the screen.
	/// </summary>
	public static float cameraTargetXZAngle;

	/// <summary>
	/// The level's camera yaw (LevelSpawnData.cameraAngle); the hero adds it to every stick angle.
	/// </summary>
	public float angle = 45f;
	public float pitch = 55f;
	public float distance = 18f;
	public float smoothTime = 0.3f;
	public float flyOverDuration = 5f;
	public float flyOverAngle = 180f;
	public float flyOverDistance = 40f;
	[System.NonSerialized]
	public float fade;

	private float defaultSmoothTime;
	private bool followPlayer;
	private float flyOverTime;
	private Vector3 velocity;
	private float fadeTarget;
	private float fadeSpeed;

	void Awake()
	{
		defaultSmoothTime = smoothTime;
		cameraTargetXZAngle = 0f;
	}

	void Start()
	{
		// The music playing on the camera takes the stored volume.
		AudioManager.ApplyMusicVolume();

		// GameManager.player would create the hero, so only a level may follow it.
		WaveManager waveManager = GameManager.waveManager;
		followPlayer = waveManager != null;
		if (followPlayer)
		{
			angle = waveManager.levelSpawnData.cameraAngle;
			cameraTargetXZAngle = flyOverAngle;
		}
	}

	void Update()
	{
		float step = fadeSpeed * Time.deltaTime;
		fade = Mathf.Abs(fadeTarget - fade) <= step ? fadeTarget : fade + Mathf.Sign(fadeTarget - fade) * step;
	}

	void LateUpdate()
	{
		if (!followPlayer)
		{
			return;
		}
		flyOverTime += Time.deltaTime;
		float t = flyOverDuration > 0f ? Mathf.SmoothStep(0f, 1f, flyOverTime / flyOverDuration) : 1f;
		cameraTargetXZAngle = Mathf.Lerp(flyOverAngle, 0f, t);

		Quaternion rotation = Quaternion.Euler(pitch, angle + cameraTargetXZAngle, 0f);
		Vector3 desiredPosition = GameManager.player.cachedTransform.position - rotation * Vector3.forward * Mathf.Lerp(flyOverDistance, distance, t);
		if (t < 1f)
		{
			cachedTransform.position = desiredPosition;
		}
		else
		{
			Vector3 position = cachedTransform.position;
			position.x = Mathf.SmoothDamp(position.x, desiredPosition.x, ref velocity.x, smoothTime);
			position.y = Mathf.SmoothDamp(position.y, desiredPosition.y, ref velocity.y, smoothTime);
			position.z = Mathf.SmoothDamp(position.z, desiredPosition.z, ref velocity.z, smoothTime);
			cachedTransform.position = position;
		}
		cachedTransform.rotation = rotation;
	}

	public void SetSmoothTime(float newSmoothTime)
	{
		smoothTime = newSmoothTime;
	}

	public void ResetSmoothTime()
	{
		smoothTime = defaultSmoothTime;
	}

	#region Fade
	/// <summary>
	/// Sets the overlay at once, e.g. SetFade(1) starts black.
	/// </summary>
	public void SetFade(float value)
	{
		fade = fadeTarget = Mathf.Clamp01(value);
	}

	public void FadeIn(float duration)
	{
		StartFade(0f, duration);
	}

	public void FadeOut(float duration)
	{
		StartFade(1f, duration);
	}

	private void StartFade(float target, float duration)
	{
		fadeTarget = target;
		fadeSpeed = 1f / Mathf.Max(duration, 0.001f);
	}
	#endregion
}
