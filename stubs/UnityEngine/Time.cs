// Stand-in for the engine's Time: advanced by Engine.Frame, paced to the wall clock.
using System;
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		internal static readonly Stopwatch clock = Stopwatch.StartNew();
		internal static float levelLoadTime;
		static float scale = 1f;

		// Scaled seconds of the last frame (fixedDeltaTime inside FixedUpdate).
		public static float deltaTime { get; internal set; } = 1f / 60;
		public static float unscaledDeltaTime { get; internal set; } = 1f / 60;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		// The longest frame time counts: a longer gap between frames counts as this much.
		public static float maximumDeltaTime { get; set; } = 1f / 3;
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad => time - levelLoadTime;
		public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
		public static int frameCount { get; internal set; }
	}
}
