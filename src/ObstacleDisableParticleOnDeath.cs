/*
 * Stops every listed particle system when a seal hits, whatever the seal's speed or state.
 */
using UnityEngine;

public class ObstacleDisableParticleOnDeath : MonoBehaviour
{
	public ParticleSystem[] disableParticles;

	private void HitBySeal(BabySeal seal)
	{
		foreach (ParticleSystem particleSystem in this.disableParticles)
		{
			particleSystem.Stop();
		}
	}
}
