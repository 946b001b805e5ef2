// Stand-in for the engine's AnimationCurve: keys with tangents, evaluated by cubic Hermite interpolation
// (flat outside the keys).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		/// <summary>
		/// Unity's Keyframe also has inWeight, outWeight and weightedMode; this stub keeps only
		/// time, value and the two tangents, so every segment is an unweighted Hermite curve.
		/// </summary>
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys) => this.keys = keys;
		public Keyframe[] keys
		{
			get { return (Keyframe[])m_Keys.Clone(); }
			set { m_Keys = (Keyframe[])(value ?? new Keyframe[0]).Clone(); Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); }
		}
		public int length => m_Keys.Length;

		public float Evaluate(float t)
		{
			if (m_Keys.Length == 0) return 0f;
			if (t <= m_Keys[0].time) return m_Keys[0].value;
			for (int i = 1; i < m_Keys.Length; i++)
			{
				Keyframe a = m_Keys[i - 1], b = m_Keys[i];
				if (t > b.time) continue;
				float dt = b.time - a.time;
				if (dt <= 0f) return b.value;
				if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
				float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
				return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
					+ (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
			}
			return m_Keys[m_Keys.Length - 1].value;
		}
	}
}
