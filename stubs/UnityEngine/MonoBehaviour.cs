// Stand-in for the engine's Component, Behaviour, MonoBehaviour (coroutines, Invoke) and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform => go == null ? null : go.transform;
		public override string name { get { return go == null ? "" : go.name; } set { if (go != null) go.name = value; } }
		/// <summary>
		/// Tags here are plain strings, so any name can be set or compared; Unity reports an error
		/// when a tag that is not defined in its tag list is set or compared.
		/// </summary>
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string t) => go.tag == t;

		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, null, options);
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		internal bool awoken, onEnableSent, started;
		// Switching it sends OnEnable/OnDisable while the object is active.
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (value && awoken && !onEnableSent && go != null && go.activeInHierarchy) { onEnableSent = true; Engine.Send(this, "OnEnable"); }
				else if (!value && onEnableSent) { onEnableSent = false; Engine.Send(this, "OnDisable"); }
			}
		}
		public bool isActiveAndEnabled => enabledValue && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name); return null; }
			object r = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return Engine.StartCoroutine(this, r as IEnumerator, methodName);
		}
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(co => co.owner == this && co.method == methodName);
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(co => co.owner == this && co.routine == routine);
		public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.StopCoroutines(co => co == routine); }
		public void StopAllCoroutines() => Engine.StopCoroutines(co => co.owner == this);

		// Calls the method after time seconds of game time (it runs even while the object is inactive).
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, time = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() => Engine.invokes.ForEach(i => i.cancelled |= i.owner == this);
		public void CancelInvoke(string methodName) => Engine.invokes.ForEach(i => i.cancelled |= i.owner == this && i.method == methodName);
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	// A running coroutine: a stack of enumerators (nested IEnumerators) and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal int wait, frame; // wait: 0 next frame, 1 seconds, 2 fixed step, 3 end of frame, 4 another coroutine
		internal float until;
		internal Coroutine waitOn;
		internal bool done;
	}
}
