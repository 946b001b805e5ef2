// Stand-in for the engine's AudioSource: keeps what it is told (clip, volume, pitch, loop, mute,
// time) and whether it plays; a non-looping clip counts as playing for its length. No sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public float time;
		bool playing;
		float startedAt;

		public bool isPlaying {
			get {
				if (!playing || loop || clip == null) return playing;
				float left = pitch < 0f ? time : clip.length - time;
				return (Time.realtimeSinceStartup - startedAt) * System.MathF.Abs(pitch) < left;
			}
		}

		public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; }
		public void Stop() { playing = false; time = 0f; }
	}
}
