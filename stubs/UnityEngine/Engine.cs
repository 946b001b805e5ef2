// Stand-in for the engine's player loop (driven by the start program): time, input, activation (Awake, OnEnable,
// OnDisable, Start), the frame's messages in the engine's order, coroutines, Invoke, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		// Set by Application.Quit: the start should stop.
		public static bool quitRequested;
		// Answers for the device stand-ins' getters (AndroidJavaObject Call/Get...), by method or field name.
		public static Dictionary<string, string> deviceSettings = new Dictionary<string, string>();
		// True between BeginLoad and EndLoad: Awake/OnEnable wait, as while a scene is being read.
		public static bool loading { get; private set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static double lastFrame = -1;
		static float fixedTimeLeft;

		internal class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; public bool cancelled; }

		// scene building
		// Start building a scene: objects and components made now get their inspector values before Awake.
		public static void BeginLoad() => loading = true;
		// The scene is built: Awake then OnEnable for every active object, in creation order; Start comes with the first frame.
		public static void EndLoad()
		{
			loading = false;
			Time.levelLoadTime = Time.time;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && go.activeInHierarchy) Activate(go);
		}
		// Makes a GameObject tree an asset (a prefab): never live, never updated, only copied by Instantiate.
		// Build it between BeginLoad and EndLoad (or under an inactive root) so that its scripts are not woken.
		public static GameObject MakePrefab(GameObject go)
		{
			go.isAsset = true;
			foreach (Transform ch in go.transform.children) MakePrefab(ch.gameObject);
			return go;
		}

		// input fed by the start
		// The key is down for the next frame, up the frame after.
		public static void KeyPress(KeyCode key) { Input.Schedule(key, 1, true); Input.Schedule(key, 2, false); }
		public static void KeyHold(KeyCode key) => Input.Schedule(key, 1, true);
		public static void KeyRelease(KeyCode key) => Input.Schedule(key, 1, false);
		// A touch that begins, moves by delta over three frames, and ends.
		public static void Swipe(Vector2 delta) => Input.ScheduleSwipe(delta);
		// The app goes to the background (true) or comes back (false): OnApplicationPause to every active script.
		public static void ApplicationPause(bool paused)
		{
			if (paused) PlayerPrefs.Save();
			SendAll("OnApplicationPause", paused, true);
		}

		// the loop
		// Runs frames at about 60 a second for that much wall-clock time (or until Application.Quit).
		public static void RunFor(float seconds)
		{
			double end = Time.clock.Elapsed.TotalSeconds + seconds;
			do Frame(); while (!quitRequested && Time.clock.Elapsed.TotalSeconds < end);
		}

		// One frame, paced to the wall clock (at most 60 a second; a long gap counts as at most maximumDeltaTime).
		public static void Frame()
		{
			double now = Time.clock.Elapsed.TotalSeconds;
			if (lastFrame >= 0 && now - lastFrame < 1.0 / 60) { Thread.Sleep(TimeSpan.FromSeconds(lastFrame + 1.0 / 60 - now)); now = Time.clock.Elapsed.TotalSeconds; }
			float dt = lastFrame < 0 ? 1f / 60 : (float)Math.Min(now - lastFrame, Time.maximumDeltaTime);
			lastFrame = now;
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			float scaled = dt * Time.timeScale;
			Time.time += scaled;
			Input.NextFrame();

			RunStarts();
			fixedTimeLeft += scaled;
			while (fixedTimeLeft >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedTimeLeft -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				try { Physics.Simulate(Time.fixedDeltaTime); } catch (Exception e) { Debug.LogException(e); }
				Resume(2);
				RunStarts();
			}
			Time.deltaTime = scaled;
			RunStarts();
			Each("Update");
			Resume(0);
			RunInvokes();
			Each("LateUpdate");
			Resume(3);
			EndOfFrame();
		}

		static void RunStarts() => Each("Start");

		// Start to the woken scripts that have not had it, or the message to those that have; active and enabled ones only.
		static void Each(string message)
		{
			bool start = message == "Start";
			for (int i = 0, n = behaviours.Count; i < n; i++)
			{
				Behaviour b = behaviours[i];
				if (b.destroyed || !b.awoken || b.started == start || !b.isActiveAndEnabled) continue;
				b.started = true;
				Send(b, message);
			}
		}

		internal static void SendAll(string message, object value, bool hasArg)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (b.awoken && !b.destroyed && b.go.activeInHierarchy) Send(b, message, value, hasArg);
		}

		static void EndOfFrame()
		{
			for (int i = 0; i < doomed.Count; i++)
				if (doomed[i].Value <= Time.time) { Object o = doomed[i].Key; doomed.RemoveAt(i--); DestroyNow(o); }
			coroutines.RemoveAll(c => c.done);
			behaviours.RemoveAll(b => b.destroyed || b.go.isAsset);
			objects.RemoveAll(g => g.destroyed || g.isAsset);
		}

		// activation
		internal static Component NewComponent(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			if (c is Behaviour b) behaviours.Add(b);
			return c;
		}

		internal static void Wake(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (b.enabled && !b.onEnableSent && !b.destroyed && b.go.activeInHierarchy) { b.onEnableSent = true; Send(b, "OnEnable"); }
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && !b.destroyed && go.activeInHierarchy) Wake(b);
			foreach (Transform ch in go.transform.children.ToArray())
				if (go.activeInHierarchy && ch.gameObject.activeSelf) Activate(ch.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is Behaviour b && b.onEnableSent) { b.onEnableSent = false; Send(b, "OnDisable"); }
				if (c is MonoBehaviour m) StopCoroutines(co => co.owner == m);
			}
			foreach (Transform ch in go.transform.children.ToArray())
				if (ch.gameObject.activeSelf) Deactivate(ch.gameObject);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was && !now) Deactivate(go);
			else if (!was && now && !loading) Activate(go);
		}

		// messages by reflection
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		// The script's method of that name (private ones too, base classes searched): with one parameter
		// when an argument is given and such a method exists, otherwise without parameters.
		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			if (methods.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
			MethodInfo one = null, none = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && none == null) none = m;
					if (n == 1 && one == null) one = m;
				}
			found = withArg && one != null ? one : none;
			methods[(type, name, withArg)] = found;
			return found;
		}

		// Calls the message on the target; an exception is logged and the caller goes on. False when there is no such method.
		internal static bool Send(Component target, string name, object value = null, bool hasArg = false)
		{
			MethodInfo m = FindMethod(target.GetType(), name, hasArg);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
				if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, name);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogError("Failed to call " + name + " on " + target.GetType().Name + ": " + e.Message); }
			return true;
		}

		// coroutines and Invoke
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (!owner.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
			var co = new Coroutine { owner = owner, routine = routine, method = method };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines) if (!co.done && which(co)) co.done = true;
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; break; }
				if (co.done) break;
				if (!more) { co.stack.Pop(); if (co.stack.Count == 0) co.done = true; continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.frame = Time.frameCount;
				co.waitOn = y as Coroutine;
				if (co.waitOn != null) { if (co.waitOn.done) continue; co.wait = 4; }
				else if (y is WaitForSeconds w) { co.wait = 1; co.until = Time.time + w.seconds; }
				else co.wait = y is WaitForFixedUpdate ? 2 : y is WaitForEndOfFrame ? 3 : 0;
				return;
			}
		}

		// phase 0: after Update (null, WaitForSeconds, coroutine); 2: after a fixed step; 3: end of frame.
		static void Resume(int phase)
		{
			for (int i = 0, n = coroutines.Count; i < n; i++)
			{
				Coroutine co = coroutines[i];
				if (co.done) continue;
				bool go;
				switch (co.wait)
				{
					case 0: go = phase == 0 && co.frame < Time.frameCount; break;
					case 1: go = phase == 0 && co.frame < Time.frameCount && Time.time >= co.until; break;
					case 4: go = phase == 0 && co.waitOn.done; break;
					default: go = phase == co.wait; break;
				}
				if (go) Step(co);
			}
		}

		static void RunInvokes()
		{
			for (int i = 0, n = invokes.Count; i < n; i++)
			{
				Invocation inv = invokes[i];
				if (inv.cancelled || Time.time < inv.time) continue;
				if (Object.IsNull(inv.owner)) { inv.cancelled = true; continue; }
				if (inv.repeat > 0f) inv.time += inv.repeat; else inv.cancelled = true;
				if (!Send(inv.owner, inv.method)) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
			}
			invokes.RemoveAll(i => i.cancelled);
		}

		// Destroy
		internal static void ScheduleDestroy(Object o, float t) => doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				if (g.activeInHierarchy) Deactivate(g);
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				DestroyTree(g);
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (o is Component c) DestroyComponent(c);
			else o.destroyed = true;
		}

		static void DestroyTree(GameObject g)
		{
			foreach (Transform ch in g.transform.children.ToArray()) DestroyTree(ch.gameObject);
			foreach (Component c in g.components.ToArray()) DestroyComponent(c);
			g.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b)
			{
				if (b.onEnableSent) { b.onEnableSent = false; Send(b, "OnDisable"); }
				if (b.awoken) Send(b, "OnDestroy");
			}
			if (c is MonoBehaviour m) { StopCoroutines(co => co.owner == m); invokes.ForEach(i => i.cancelled |= i.owner == m); }
			c.destroyed = true;
			if (!(c is Transform)) c.go.components.Remove(c);
		}

		// Instantiate
		static readonly Assembly stubs = typeof(Engine).Assembly;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, map[original] = copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var sources = new List<Component>();
			GameObject root = CloneObject(src, map, sources);
			foreach (Component c in sources) CopyFields(c, map[c], map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position ?? src.transform.position;
			root.transform.localRotation = rotation ?? src.transform.rotation;
			if (!loading && root.activeInHierarchy) Activate(root);
			return (Object)map[original];
		}

		static GameObject CloneObject(GameObject src, Dictionary<object, object> map, List<Component> sources)
		{
			var g = new GameObject(src.name) { tag = src.tag, activeSelfValue = src.activeSelfValue };
			Transform s = src.transform, t = g.transform;
			map[src] = g;
			map[s] = t;
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = NewComponent(g, c.GetType());
				if (c is Behaviour b) ((Behaviour)n).enabledValue = b.enabledValue;
				map[c] = n;
				sources.Add(c);
			}
			foreach (Transform ch in s.children) CloneObject(ch.gameObject, map, sources).transform.SetParent(t, false);
			return g;
		}

		// Copies what the engine would serialize: for game scripts public and [SerializeField] fields, for the
		// stand-ins every field; references into the copied tree point at the copies.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (t.Assembly != stubs && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (CopyValue(f.GetValue(src), map, out object v)) f.SetValue(dst, v);
				}
		}

		static bool CopyValue(object v, Dictionary<object, object> map, out object r)
		{
			r = v;
			if (v == null || v is string || v.GetType().IsValueType) return true;
			if (map.TryGetValue(v, out object mapped)) { r = mapped; return true; }
			if (v is Object) return true;
			Type t = v.GetType();
			if (v is Array a && a.Rank == 1)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = r = na;
				for (int i = 0; i < a.Length; i++) if (CopyValue(a.GetValue(i), map, out object e)) na.SetValue(e, i);
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				map[v] = r = nl;
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map, out object ne) ? ne : null);
				return true;
			}
			if (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System"))
			{
				object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				map[v] = r = n;
				CopyFields(v, n, map);
				return true;
			}
			r = null;
			return false;
		}
	}
}
