using UnityEngine;

public class Explosion : MonoBehaviour 
{
	/// <summary>
	/// Play starts every piece in the same call, so every field and array entry must be assigned; a
	/// null entry throws and the pieces after it never play.
	/// </summary>
	public ParticleSystem Main;
	public ParticleSystem[] Ring;
	public SparkParticles Sparks;
	public ParticleSystem Flash;
	public ParticleSystem[] Debris;
	
	// Call this when you need the explosion to play
	public void Play()
	{
		// Main is the primary particle system
		Main.Play();
		// Ring is a cascade of particle spheres
		for (int i = 0; i < Ring.Length; i++)
			Ring[i].Play();
		// Sparks is our custom spark particle structure
		Sparks.Play();
		// Flash is a bright, quick burst of light
		Flash.Play();
		// Array of particle systems that are made as chunks, or darker debris
		for (int i = 0; i < Debris.Length; i++)
			Debris[i].Play();
	}
}
