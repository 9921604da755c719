using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A timed change to a character's stats, made fresh for every power-up grabbed. Each stat maps to
/// the multiplier it applies.
/// </summary>
public class Buff : ScriptableObject
{
	public string nameStr = string.Empty;
	public Dictionary<CharacterBase.BuffableStats, float> statsToBuffDict = new Dictionary<CharacterBase.BuffableStats, float>();
	public float maxDuration;
	/// <summary>
	/// Counted down by the character wearing the buff, which removes it at zero.
	/// </summary>
	public float remainingDuration;

	public void Initialize(float duration)
	{
		maxDuration = duration;
		ResetDuration();
	}

	public void ResetDuration()
	{
		remainingDuration = maxDuration;
	}
}
