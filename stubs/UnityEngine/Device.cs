// Stand-in for the engine's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI) and Handheld movies.
// Each call is printed (class, method, arguments); getters answer from Engine.deviceSettings by method or
// field name, else a Java object stand-in for object results, "" for strings and the default for the rest.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args) : this(className) { Print("new " + className, args); }
		internal AndroidJavaObject(string className, bool quiet) : this(className) { }
		AndroidJavaObject(string className) { this.className = className; }

		static string Arg(object a) => a is string s ? "\"" + s + "\"" : a is AndroidJavaObject j ? "<" + j.className + ">" : a == null ? "null" : Convert.ToString(a, CultureInfo.InvariantCulture);
		static void Print(string what, object[] args)
		{
			Console.Out.WriteLine("[Android] " + what + (args == null ? "" : "(" + string.Join(", ", Array.ConvertAll(args, Arg)) + ")"));
		}

		static T Answer<T>(string name)
		{
			Type t = typeof(T);
			if (Engine.deviceSettings.TryGetValue(name, out string v))
			{
				if (t == typeof(string)) return (T)(object)v;
				if (t == typeof(bool)) return (T)(object)(v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase));
				if (t.IsPrimitive) return (T)Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
			}
			if (typeof(AndroidJavaObject).IsAssignableFrom(t)) return (T)(object)new AndroidJavaObject(name, true);
			if (t == typeof(string)) return (T)(object)"";
			return default(T);
		}

		public void Call(string methodName, params object[] args) => Print(className + "." + methodName, args);
		public T Call<T>(string methodName, params object[] args) { Print(className + "." + methodName, args); return Answer<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) => Print(className + "." + methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) { Print(className + "." + methodName, args); return Answer<T>(methodName); }
		public T Get<T>(string fieldName) { Print(className + "." + fieldName, null); return Answer<T>(fieldName); }
		public T GetStatic<T>(string fieldName) { Print(className + "." + fieldName, null); return Answer<T>(fieldName); }
		/// <summary>
		/// This does nothing, while in Unity Dispose releases the reference to the Java object.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { Console.Out.WriteLine("[Android] AndroidJNI.AttachCurrentThread()"); return 0; }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class Handheld
	{
		/// <summary>
		/// This only prints and returns true, while Unity plays the movie full screen on the device
		/// and pauses the game while it runs.
		/// </summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Console.Out.WriteLine("[Handheld] PlayFullScreenMovie " + path + " (" + controlMode + ")");
			return true;
		}
	}
}
