// Stand-in for the engine's PlayerPrefs: int, float and string values kept in the file PlayerPrefs.filePath,
// read on first use and written by Save (and on Application.Quit). One value a line: type, key and value
// separated by tabs, with backslash, tab and line breaks escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		public static string filePath = Path.Combine(Application.persistentDataPath, "playerprefs.txt");
		static Dictionary<string, object> data;
		static string loadedFrom;
		static readonly object sync = new object();

		static Dictionary<string, object> Data
		{
			get
			{
				// Unity's PlayerPrefs has no file path to set; here, changing filePath makes the
				// next access drop every value held in memory, whether saved or not, and read the
				// new file instead.
				if (data != null && loadedFrom == filePath) return data;
				data = new Dictionary<string, object>();
				loadedFrom = filePath;
				if (File.Exists(filePath))
					foreach (string line in File.ReadAllLines(filePath))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string v = Unescape(p[2]);
						data[Unescape(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
							: p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return data;
			}
		}

		static object Get(string key) { lock (sync) return Data.TryGetValue(key, out object v) ? v : null; }
		static void Set(string key, object value) { lock (sync) Data[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) => Get(key) is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key) is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key) is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static bool HasKey(string key) { lock (sync) return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (sync) Data.Remove(key); }
		public static void DeleteAll() { lock (sync) Data.Clear(); }

		public static void Save()
		{
			lock (sync)
			{
				var sb = new StringBuilder();
				foreach (var kv in Data)
				{
					string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
					string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
					sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
				}
				string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
				Directory.CreateDirectory(dir);
				File.WriteAllText(filePath, sb.ToString());
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
