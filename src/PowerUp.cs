using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pickup that buffs the hero for a while. buffedStats and buffValues pair up by index: a stat
/// and the multiplier it gets (2 doubles it).
/// </summary>
public class PowerUp : OptimizedGameObject
{
	public string nameStr = string.Empty;
	public float duration = 10f;
	public CharacterBase.BuffableStats[] buffedStats = new CharacterBase.BuffableStats[0];
	public float[] buffValues = new float[0];
	public float grabAnimationTime = 0.3f;

	private Vector3 startScale;

	void Awake()
	{
		startScale = cachedTransform.localScale;
	}

	public Dictionary<CharacterBase.BuffableStats, float> GetBuffDict()
	{
		Dictionary<CharacterBase.BuffableStats, float> buffDict = new Dictionary<CharacterBase.BuffableStats, float>();
		for (int i = 0; i < buffedStats.Length; i++)
		{
			buffDict[buffedStats[i]] = buffValues[i];
		}
		return buffDict;
	}

	/// <summary>
	/// Shrinks away and then goes back to its pool; it cannot be grabbed twice meanwhile.
	/// </summary>
	public void GrabAnimation()
	{
		GetComponent<Collider>().enabled = false;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", grabAnimationTime, "oncomplete", "FinishGrabAnimation"));
	}

	private void FinishGrabAnimation()
	{
		cachedTransform.localScale = startScale;
		GetComponent<Collider>().enabled = true;
		cachedPoolManaged.Despawn();
	}
}
