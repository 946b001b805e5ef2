// Stand-in for the engine's Input: keys and touches fed by the start through Engine.KeyPress/KeyHold/KeyRelease/Swipe.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<(int frame, KeyCode key, bool press)> keyEvents = new List<(int, KeyCode, bool)>();
		static readonly Dictionary<int, Touch> touchFrames = new Dictionary<int, Touch>();
		static int touchesUntil;
		static Touch[] current = new Touch[0];

		/// <summary>
		/// The value is stored but never read here, while in Unity turning it off leaves only one
		/// touch reported.
		/// </summary>
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static Touch[] touches => (Touch[])current.Clone();

		// A key goes down (press) or up that many frames from now.
		internal static void Schedule(KeyCode key, int framesAhead, bool press) => keyEvents.Add((Time.frameCount + framesAhead, key, press));

		internal static void ScheduleSwipe(Vector2 delta)
		{
			int f = System.Math.Max(Time.frameCount, touchesUntil) + 1;
			var p = new Vector2(Screen.width / 2f, Screen.height / 2f);
			touchFrames[f] = new Touch { position = p, phase = TouchPhase.Began };
			for (int i = 1; i <= 3; i++)
			{
				p += delta / 3f;
				touchFrames[f + i] = new Touch { position = p, deltaPosition = delta / 3f, phase = TouchPhase.Moved };
			}
			touchFrames[f + 4] = new Touch { position = p, phase = TouchPhase.Ended };
			touchesUntil = f + 4;
		}

		internal static void NextFrame()
		{
			down.Clear(); up.Clear();
			for (int i = 0; i < keyEvents.Count; i++)
			{
				var e = keyEvents[i];
				if (e.frame > Time.frameCount) continue;
				keyEvents.RemoveAt(i--);
				if (e.press && held.Add(e.key)) down.Add(e.key);
				else if (!e.press && held.Remove(e.key)) up.Add(e.key);
			}
			if (touchFrames.TryGetValue(Time.frameCount, out Touch t))
			{
				touchFrames.Remove(Time.frameCount);
				t.deltaTime = Time.unscaledDeltaTime;
				current = new[] { t };
			}
			else current = new Touch[0];
		}
	}
}
