using UnityEngine;

/// <summary>
/// A pooled label that shows the points won at a point of the world, floats up while it fades and
/// then goes back to its pool.
/// </summary>
public class PointsLabel : OptimizedGameObject
{
	public float floatSeconds = 1f;
	public float floatDistance = 40f;

	UILabel label;
	Vector2 startPosition;
	float timer;
	bool floating;

	void Awake()
	{
		label = GetComponent<UILabel>();
	}

	public void SetInfo(Vector3 worldPosition, int value)
	{
		label.text = value.ToString();
		label.alpha = 1f;

		// Placed as HealthBar does: the screen point with the screen centre as origin, in NGUI units.
		Vector2 screenPoint = (Vector2) GameManager.gameCamera.cachedCamera.WorldToScreenPoint(worldPosition) - new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
		startPosition = Vector2.Scale(screenPoint, DorveroTools.NGUIScreenSizeAdjustment);
		cachedTransform.localPosition = startPosition;

		timer = 0f;
		floating = true;
	}

	void Update()
	{
		// Only a label given its points floats; the pool's idle copies stay put.
		if (!floating)
			return;

		timer += Time.deltaTime;
		float progress = Mathf.Clamp01(timer / floatSeconds);
		cachedTransform.localPosition = startPosition + Vector2.up * floatDistance * progress;
		label.alpha = 1f - progress;

		if (progress >= 1f)
		{
			floating = false;
			cachedPoolManaged.Despawn();
		}
	}
}
