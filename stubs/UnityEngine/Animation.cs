// Stand-in for the engine's legacy Animation: named states with their speed and whether they play;
// nothing is animated.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	[System.Serializable]
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public bool enabled;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip });
		}

		public bool Play()
		{
			AnimationState s = states.Find(x => x.clip == clip) ?? (states.Count > 0 ? states[0] : null);
			return s != null && Play(s.name);
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState other in states) other.enabled = false;
			s.enabled = true;
			s.time = 0f;
			return true;
		}

		/// <summary>
		/// This switches at once with no fade, while Unity blends into the new state over the fade
		/// length.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }

		public void Stop()
		{
			foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; }
		}

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}
}
