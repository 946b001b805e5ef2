/*
 * Wraps the ParticleSystem found in Start, so calls made before Start throw. Stop(true) only turns
 * emission off, which leaves the system running and existing particles alive. Stop(false) stops
 * the system itself. The timed Play waits for delay, plays for time seconds, then stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SealParticleControls : MonoBehaviour 
{
	ParticleSystem _ps;

	// Use this for initialization
	void Start () 
	{
		_ps = GetComponent<ParticleSystem>();
	}

	public void Play(float time, float delay = 0)
	{
		StartCoroutine(PlaySealParticlesFor(time, delay));
	}

	public void Play(bool emission = false)
	{
		if (emission)
		{
			_ps.enableEmission = true;
		}

		_ps.Play();
	}

	public void Stop(bool emission = false)
	{
		if (emission)
		{
			_ps.enableEmission = false;
		}
		else 
		{
			_ps.Stop();
		}
	}

	IEnumerator PlaySealParticlesFor(float time, float delay = 0)
	{
		yield return new WaitForSeconds(delay);
		_ps.Play();
		yield return new WaitForSeconds(time);
		_ps.Stop();
	}
}
