// Stand-in for the engine's particle components: they keep their state (playing, emission, start
// colour, force) and emit nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool enableEmission = true;
		bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class ParticleAnimator : Component
	{
		public Vector3 force;
	}
}
