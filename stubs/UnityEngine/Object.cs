// Stand-in for the engine's Object and ScriptableObject: names, the "destroyed object is false" rule,
// Destroy (end of frame), Instantiate (deep copy of a GameObject tree), FindObject(s)OfType (active objects).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		public override string ToString() => name + " (" + GetType().Name + ")";
		public int GetInstanceID() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o == null ? destroyed : ReferenceEquals(this, o);
		public override int GetHashCode() => GetInstanceID();

		// Destroyed at the end of the frame, or after t seconds of game time.
		public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj) { }

		public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);

		// An array of that type (as the engine gives), of the components (or GameObjects) on active objects.
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			var a = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(a);
			return a;
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) { var o = (ScriptableObject)Activator.CreateInstance(type, true); o.name = ""; return o; }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}
}
