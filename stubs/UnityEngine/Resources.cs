// Stand-in for the engine's Resources and the texture and audio clip assets. The start registers prefabs,
// atlases and other assets by path; a texture or audio clip that nobody registered comes back as a blank
// placeholder of that name (audio placeholders last half a second), as art and sound are missing here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class AudioClip : Object
	{
		internal AudioClip(string name, float length) { this.name = name; this.length = length; }
		public float length { get; private set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly List<string> order = new List<string>();
		static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();

		// Makes the asset loadable at that path (a GameObject becomes a prefab: see Engine.MakePrefab).
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go) Engine.MakePrefab(go);
			if (!assets.ContainsKey(path)) order.Add(path);
			assets[path] = asset;
		}

		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type type)
		{
			if (assets.TryGetValue(path, out Object a) && type.IsInstanceOfType(a)) return a;
			bool texture = type.IsAssignableFrom(typeof(Texture2D)), audio = type == typeof(AudioClip);
			if (!texture && !audio) return null;
			if (!placeholders.TryGetValue((path, type), out Object p))
			{
				string name = path.Substring(path.LastIndexOf('/') + 1);
				placeholders[(path, type)] = p = texture ? new Texture2D(2, 2) { name = name } : (Object)new AudioClip(name, 0.5f);
			}
			return p;
		}

		// Every registered asset of that type at the path or under it ("path/...").
		public static Object[] LoadAll(string path, Type type)
		{
			var found = new List<Object>();
			foreach (string key in order)
				if ((path == "" || key == path || key.StartsWith(path.TrimEnd('/') + "/")) && type.IsInstanceOfType(assets[key])) found.Add(assets[key]);
			return found.ToArray();
		}
	}
}
