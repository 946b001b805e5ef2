using UnityEngine;

/// <summary>
/// The sparks of an explosion: a set of particle systems (sparks and their trails) that start
/// together. As with Explosion, every entry must be assigned.
/// </summary>
public class SparkParticles : MonoBehaviour
{
	public ParticleSystem[] sparks;

	public void Play()
	{
		for (int i = 0; i < sparks.Length; i++)
			sparks[i].Play();
	}
}
