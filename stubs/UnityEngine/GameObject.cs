// Stand-in for the engine's GameObject: name, tag, activation, components and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true, isAsset;
		/// <summary>
		/// Any string is accepted here, while Unity only accepts tags that are defined in the
		/// project, throws for others, and also reports an undefined tag in CompareTag.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			var t = new Transform(); t.gameObject = this; this.components.Add(t);
			Engine.objects.Add(this);
			foreach (Type c in components) AddComponent(c);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfValue;
		internal bool chainActive => activeSelfValue && (transform.parent == null || transform.parent.gameObject.chainActive);
		public bool activeInHierarchy => !isAsset && !destroyed && chainActive;
		public bool CompareTag(string t) => tag == t;

		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			Engine.ActiveChanged(this, was);
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			Component c = Engine.NewComponent(this, type);
			if (activeInHierarchy && !Engine.loading && c is Behaviour b) Engine.Wake(b);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { foreach (Component c in components) if (c is T t) return t; return default(T); }

		void Collect<T>(List<T> into, bool includeInactive, bool first)
		{
			if (!includeInactive && !chainActive) return;
			foreach (Component c in components) if (c is T t) { into.Add(t); if (first) return; }
			foreach (Transform ch in transform.children) { ch.gameObject.Collect(into, includeInactive, first); if (first && into.Count > 0) return; }
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(l, includeInactive, false); return l.ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(l, includeInactive, true); return l.Count > 0 ? l[0] : default(T); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.chainActive) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}

		// Calls the method on every MonoBehaviour of this object (disabled ones too); nothing when inactive.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) found |= Engine.Send(c, methodName, value, value != null);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		// An active object by name, or by path from a root ("Root/Child").
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in Engine.objects)
					if (go.activeInHierarchy && go.transform.parent == null && go.name == parts[0])
					{
						Transform t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (GameObject go in Engine.objects) if (go.activeInHierarchy && go.name == name) return go;
			return null;
		}
	}
}
