using UnityEngine;

/// <summary>
/// Sends a burst from the particle system laid over the character's body (fire smoke, supercharge
/// glow). Emit(1) gives particlesPerEmit particles, Emit(10) ten times as many.
/// </summary>
public class EmitFromSkinnedMesh : MonoBehaviour
{
	public ParticleSystem particles;
	public int particlesPerEmit = 10;

	void Awake()
	{
		if (particles == null)
		{
			particles = GetComponentInChildren<ParticleSystem>();
		}
	}

	public void Emit(float amount)
	{
		if (particles != null)
		{
			particles.Emit((int)(particlesPerEmit * amount));
		}
	}
}
