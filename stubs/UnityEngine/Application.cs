// Stand-in for the engine's Application, Screen, Resolution and Debug (which writes to standard output).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string version { get; set; } = "1.0";
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-data");

		// Sends OnApplicationQuit to every active script, saves PlayerPrefs and sets Engine.quitRequested.
		public static void Quit()
		{
			if (Engine.quitRequested) return;
			Engine.quitRequested = true;
			Engine.SendAll("OnApplicationQuit", null, false);
			PlayerPrefs.Save();
		}
		/// <summary>
		/// This only prints the address, while Unity hands it to the system to open in a browser or
		/// in the app that handles it.
		/// </summary>
		public static void OpenURL(string url) => Console.Out.WriteLine("[Application] OpenURL " + url);
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
		public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		/// <summary>
		/// The resolution is built from the settable width and height with a fixed 60Hz, while in
		/// Unity it is the display's own mode, which can differ from the window size.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message);
		public static void Log(object message, Object context) => Log(message);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogException(Exception e) => LogError(e);
	}
}
