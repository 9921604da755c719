/*
 * Switches the hero's power-up and pickup visuals on and off. Start hides or silences every
 * effect. Each Activate method has a matching Deactivate, except health, which is a one-shot
 * particle burst. Setting animate in the inspector replays the health effect once on the next
 * frame.
 */
using UnityEngine;
using System.Collections;

public class HeroEffects : MonoBehaviour
{
	public GameObject speedTrailEffect = null;
	public ParticleSystem speedPowerupParticles = null;

	public ParticleSystem healthParticleSystem = null;
	public ParticleSystem doubleDamageParticleSystem = null;

	public GameObject substanceGlowObject = null;
	public GameObject glowingEyes = null;

	public bool animate = false;

	void Start()
	{
		speedTrailEffect.SetActive( false );
		// Turning off emission stops new particles but lets the ones already emitted live out
		// their lifetime.
		speedPowerupParticles.enableEmission = false;
		doubleDamageParticleSystem.enableEmission = false;
		healthParticleSystem.Stop();
		glowingEyes.SetActive( false );
		substanceGlowObject.SetActive( false );
	}

	void Update()
	{
		if( animate )
		{
			ActivateHealthEffects();
			animate = false;
		}
	}

	public void ActivateSubstanceEffects()
	{
		substanceGlowObject.SetActive( true );
		glowingEyes.SetActive( true );
	}

	public void ActivateSpeedPowerupEffects()
	{
		speedTrailEffect.gameObject.SetActive( true );
		speedPowerupParticles.enableEmission = true;
	}

	public void ActivateDoubleDamageEffects()
	{
		doubleDamageParticleSystem.enableEmission = true;
	}

	public void ActivateHealthEffects()
	{
		// Stopping first restarts the burst from its beginning when a second health pack is taken
		// while it is still playing.
		healthParticleSystem.Stop();
		healthParticleSystem.Play();
	}

	public void DeactivateSpeedPowerupEffects()
	{
		speedPowerupParticles.enableEmission = false;
		// The trail is unparented so its trail stays in the world while it fades. After 1 second
		// the coroutine reattaches it at the hero's origin and hides it, unless a new speed
		// power-up has started meanwhile.
		StartCoroutine( reparentTrails( speedTrailEffect, 1.0f ) );
		// The coroutine's first step is its wait, so detaching the trail after StartCoroutine
		// still happens before the reattach.
		speedTrailEffect.transform.parent = null;
	}

	public void DeactivateSubstanceEffects()
	{
		substanceGlowObject.SetActive( false );
		glowingEyes.SetActive( false );
	}

	public void DeactivateDoubleDamageEffects()
	{
		doubleDamageParticleSystem.enableEmission = false;
	}

	private IEnumerator reparentTrails( GameObject trail, float time )
	{
		yield return new WaitForSeconds( time );
		trail.transform.parent = transform;
		trail.transform.localPosition = Vector3.zero;
		trail.SetActive( speedPowerupParticles.enableEmission );
	}
}
