// Stand-in for the engine's 3D physics, reduced to the x/y plane: rigidbodies, box colliders
// (axis-aligned, rotation ignored), physic materials, raycasts, and a fixed step that integrates
// the bodies, pushes them out of solid boxes with bounce and friction, and sends OnTriggerEnter and
// OnCollisionEnter once per new overlap.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[System.Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public enum PhysicMaterialCombine { Average = 0, Multiply = 1, Minimum = 2, Maximum = 3 }

	public class PhysicMaterial : Object
	{
		public float bounciness;
		public float dynamicFriction = 0.6f;
		public float staticFriction = 0.6f;
		public PhysicMaterialCombine bounceCombine;
		public PhysicMaterialCombine frictionCombine;

		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }

		internal static readonly PhysicMaterial Default = new PhysicMaterial("Default");

		internal static float Combine(float a, float b, PhysicMaterialCombine ma, PhysicMaterialCombine mb)
		{
			// The stronger mode wins: Average < Minimum < Multiply < Maximum.
			int[] rank = { 0, 2, 1, 3 };
			PhysicMaterialCombine m = rank[(int)ma] >= rank[(int)mb] ? ma : mb;
			switch (m) {
			case PhysicMaterialCombine.Multiply: return a * b;
			case PhysicMaterialCombine.Minimum: return Mathf.Min(a, b);
			case PhysicMaterialCombine.Maximum: return Mathf.Max(a, b);
			default: return (a + b) * 0.5f;
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public float maxAngularVelocity = 7f;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		// Force and Acceleration pushes gathered until the next step, as accelerations.
		Vector3 pendingAcceleration;
		Vector3 pendingAngularAcceleration;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			switch (mode) {
			case ForceMode.Force: pendingAcceleration += force / mass; break;
			case ForceMode.Acceleration: pendingAcceleration += force; break;
			case ForceMode.Impulse: velocity += force / mass; break;
			default: velocity += force; break;
			}
		}

		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			AddForce(new Vector3(x, y, z), mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			switch (mode) {
			// Unity divides the torque by the body's inertia tensor, axis by axis; this stub
			// divides all three parts by the one value from Inertia, which is taken about z.
			case ForceMode.Force: pendingAngularAcceleration += torque / Inertia(); break;
			case ForceMode.Acceleration: pendingAngularAcceleration += torque; break;
			case ForceMode.Impulse: angularVelocity += torque / Inertia(); break;
			default: angularVelocity += torque; break;
			}
		}

		// Moment of inertia about z from the first solid box (m (w^2 + h^2) / 12), or the mass.
		float Inertia()
		{
			float[] min = new float[2], max = new float[2];
			foreach (Collider c in Physics.Attached(this)) {
				if (!c.isTrigger && c.WorldBox(min, max)) {
					float w = max[0] - min[0], h = max[1] - min[1];
					float i = mass * (w * w + h * h) / 12f;
					if (i > 0f) return i;
				}
			}
			return mass;
		}

		internal void Integrate(float dt)
		{
			if (useGravity) velocity += Physics.gravity * dt;
			velocity += pendingAcceleration * dt;
			angularVelocity += pendingAngularAcceleration * dt;
			pendingAcceleration = Vector3.zero;
			pendingAngularAcceleration = Vector3.zero;
			velocity *= System.MathF.Max(0f, 1f - drag * dt);
			angularVelocity *= System.MathF.Max(0f, 1f - angularDrag * dt);
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			ApplyConstraints();
			// Only the z part of angularVelocity ever turns the transform here; x and y spin stay
			// in the field but never rotate the object, unlike Unity, which rotates the body about
			// all three axes.
			if (angularVelocity.z != 0f) {
				Vector3 e = transform.rotation.eulerAngles;
				transform.rotation = Quaternion.Euler(new Vector3(e.x, e.y, e.z + angularVelocity.z * dt * 180f / System.MathF.PI));
			}
		}

		internal void ApplyConstraints()
		{
			Vector3 v = velocity, w = angularVelocity;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
			velocity = v;
			angularVelocity = w;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial sharedMaterial;
		bool hasOwnMaterial;

		// As in the engine, reading material gives this collider its own copy of the shared one.
		public PhysicMaterial material {
			get {
				if (!hasOwnMaterial) {
					PhysicMaterial s = sharedMaterial ?? PhysicMaterial.Default;
					PhysicMaterial m = new PhysicMaterial(s.name + " (Instance)");
					m.bounciness = s.bounciness;
					m.dynamicFriction = s.dynamicFriction;
					m.staticFriction = s.staticFriction;
					m.bounceCombine = s.bounceCombine;
					m.frictionCombine = s.frictionCombine;
					sharedMaterial = m;
					hasOwnMaterial = true;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; hasOwnMaterial = true; }
		}

		// The body this collider moves with: on its own object or the nearest parent.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		internal virtual bool WorldBox(float[] min, float[] max) { return false; }

		internal PhysicMaterial Mat { get { return sharedMaterial ?? PhysicMaterial.Default; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// World box in x/y from the position and the scales down the hierarchy (rotation ignored).
		internal override bool WorldBox(float[] min, float[] max)
		{
			float sx = 1f, sy = 1f;
			for (Transform t = transform; t != null; t = t.parent) { sx *= t.localScale.x; sy *= t.localScale.y; }
			Vector3 p = transform.position;
			float cx = p.x + center.x * sx, cy = p.y + center.y * sy;
			float hx = System.MathF.Abs(size.x * sx) * 0.5f, hy = System.MathF.Abs(size.y * sy) * 0.5f;
			min[0] = cx - hx; max[0] = cx + hx;
			min[1] = cy - hy; max[1] = cy + hy;
			return true;
		}
	}

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public Vector3 relativeVelocity;
		// The other body's object, or the other collider's when it has no body.
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		// Approach speeds below this come to rest on the surface instead of bouncing.
		public static float bounceThreshold = 2f;
		const float Slop = 5e-4f;

		class Box { public Collider c; public Rigidbody body; public float[] min = new float[2], max = new float[2]; }

		struct Pair : System.IEquatable<Pair>
		{
			public Collider a, b;
			public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
			public bool Equals(Pair o) { return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a)); }
			public override bool Equals(object o) { return o is Pair && Equals((Pair)o); }
			public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
		}

		static HashSet<Pair> touching = new HashSet<Pair>();

		static bool Live(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

		internal static List<Collider> Attached(Rigidbody rb)
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in rb.GetComponentsInChildren<Collider>())
				if (Live(c) && c.attachedRigidbody == rb) list.Add(c);
			return list;
		}

		static List<Box> Boxes()
		{
			List<Box> boxes = new List<Box>();
			foreach (Object found in Object.FindObjectsOfType(typeof(Collider))) {
				Collider c = found as Collider;
				Box b = new Box { c = c };
				if (Live(c) && c.WorldBox(b.min, b.max)) {
					b.body = c.attachedRigidbody;
					boxes.Add(b);
				}
			}
			return boxes;
		}

		static float Overlap(Box a, Box b, int axis)
		{
			return Mathf.Min(a.max[axis], b.max[axis]) - Mathf.Max(a.min[axis], b.min[axis]);
		}

		static void Shift(List<Box> own, int axis, float d)
		{
			foreach (Box b in own) { b.min[axis] += d; b.max[axis] += d; }
		}

		/// <summary>
		/// One fixed step: integrate each non-kinematic body, move it along x then along y, pushing
		/// it out of solid boxes entered on that axis, then find trigger overlaps; finally send
		/// OnTriggerEnter/OnCollisionEnter for each pair that was not overlapping the step before.
		/// </summary>
		internal static void Simulate(float dt)
		{
			List<Box> boxes = Boxes();
			HashSet<Pair> now = new HashSet<Pair>();
			List<System.Action> messages = new List<System.Action>();
			foreach (Object found in Object.FindObjectsOfType(typeof(Rigidbody))) {
				Rigidbody rb = found as Rigidbody;
				if (rb == null || !rb.gameObject.activeInHierarchy) continue;
				List<Box> own = boxes.FindAll(b => b.body == rb);
				if (!rb.isKinematic) {
					rb.Integrate(dt);
					Vector3 start = rb.transform.position;
					float[] moved = new float[2];
					for (int axis = 0; axis < 2; axis++) {
						float d = At(rb.velocity, axis) * dt;
						Shift(own, axis, d);
						moved[axis] += d;
						foreach (Box o in boxes) {
							if (o.body == rb || o.c.isTrigger) continue;
							foreach (Box c in own) {
								if (c.c.isTrigger) continue;
								float ox = Overlap(c, o, 0), oy = Overlap(c, o, 1);
								if (ox <= Slop || oy <= Slop) continue;
								// Which axis to push along: the one this pass moved on when the boxes
								// did not overlap on it before the move; a box already sunk in on both
								// axes goes out along the shallower one (in the y pass).
								float before = Mathf.Min(c.max[axis] - d, o.max[axis]) - Mathf.Max(c.min[axis] - d, o.min[axis]);
								int push = axis;
								float dir = d > 0f ? -1f : 1f;
								if (before > Slop || d == 0f) {
									if (axis == 0) continue;
									push = ox < oy ? 0 : 1;
									dir = (c.min[push] + c.max[push]) < (o.min[push] + o.max[push]) ? -1f : 1f;
								}
								float pen = dir < 0f ? c.max[push] - o.min[push] : o.max[push] - c.min[push];
								Shift(own, push, dir * pen);
								moved[push] += dir * pen;
								Vector3 v0 = rb.velocity;
								// Respond changes only this body's velocity, and the box it hits
								// is neither pushed nor slowed even when it belongs to another
								// moving body, so two bodies never trade momentum by mass as they
								// do in Unity.
								Respond(rb, c.c, o.c, push, dir);
								Pair p = new Pair(c.c, o.c);
								if (now.Add(p) && !touching.Contains(p)) QueueCollision(messages, c.c, rb, o.c, o.body, v0);
							}
						}
					}
					rb.ApplyConstraints();
					rb.transform.position = new Vector3(start.x + moved[0], start.y + moved[1], start.z + rb.velocity.z * dt);
				}
				foreach (Box c in own) {
					foreach (Box o in boxes) {
						if (o.body == rb || !(c.c.isTrigger || o.c.isTrigger)) continue;
						if (Overlap(c, o, 0) <= 0f || Overlap(c, o, 1) <= 0f) continue;
						Pair p = new Pair(c.c, o.c);
						if (now.Add(p) && !touching.Contains(p)) QueueTrigger(messages, c.c, o.c);
					}
				}
			}
			// A pair that stopped overlapping is simply left out of the new set, so no
			// OnTriggerExit, OnCollisionExit, OnTriggerStay or OnCollisionStay message is ever
			// sent, unlike Unity, which sends them.
			touching = now;
			foreach (System.Action m in messages) m();
		}

		static float At(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
		static Vector3 With(Vector3 v, int axis, float f)
		{
			if (axis == 0) v.x = f; else if (axis == 1) v.y = f; else v.z = f;
			return v;
		}

		// Bounce the normal speed by the combined bounciness and take friction off the speed along
		// the surface; slow approaches stop on the surface.
		static void Respond(Rigidbody rb, Collider c, Collider o, int axis, float dir)
		{
			Vector3 v = rb.velocity;
			float vn = At(v, axis) * dir;
			if (vn >= 0f) return;
			PhysicMaterial a = c.Mat, b = o.Mat;
			float e = PhysicMaterial.Combine(a.bounciness, b.bounciness, a.bounceCombine, b.bounceCombine);
			float newVn = -vn > bounceThreshold ? -vn * e : 0f;
			float dvn = newVn - vn;
			v = With(v, axis, newVn * dir);
			int t = 1 - axis;
			float vt = At(v, t);
			float mud = PhysicMaterial.Combine(a.dynamicFriction, b.dynamicFriction, a.frictionCombine, b.frictionCombine);
			float mus = PhysicMaterial.Combine(a.staticFriction, b.staticFriction, a.frictionCombine, b.frictionCombine);
			if (System.MathF.Abs(vt) <= mus * dvn) vt = 0f;
			else vt -= System.MathF.Sign(vt) * System.MathF.Min(System.MathF.Abs(vt), mud * dvn);
			rb.velocity = With(v, t, vt);
		}

		static void Send(Collider c, string msg, object arg)
		{
			GameObject go = c.gameObject;
			go.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = c.attachedRigidbody;
			if (rb != null && rb.gameObject != go) rb.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
		}

		static void QueueTrigger(List<System.Action> messages, Collider c, Collider o)
		{
			messages.Add(() => { if (c != null && o != null) { Send(c, "OnTriggerEnter", o); Send(o, "OnTriggerEnter", c); } });
		}

		static void QueueCollision(List<System.Action> messages, Collider c, Rigidbody rb, Collider o, Rigidbody ob, Vector3 v)
		{
			Vector3 ov = ob != null ? ob.velocity : Vector3.zero;
			Collision toC = new Collision { collider = o, rigidbody = ob, relativeVelocity = ov - v };
			Collision toO = new Collision { collider = c, rigidbody = rb, relativeVelocity = v - ov };
			messages.Add(() => { if (c != null && o != null) { Send(c, "OnCollisionEnter", toC); Send(o, "OnCollisionEnter", toO); } });
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
		}

		/// <summary>
		/// Nearest box hit by the ray in x/y (slab test); triggers count, boxes holding the origin do
		/// not.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			bool found = false;
			foreach (Box b in Boxes()) {
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int hitAxis = -1;
				for (int axis = 0; axis < 2; axis++) {
					float o = At(origin, axis), d = At(dir, axis);
					if (System.MathF.Abs(d) < 1e-8f) {
						if (o < b.min[axis] || o > b.max[axis]) exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (b.min[axis] - o) / d, t2 = (b.max[axis] - o) / d;
					if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
					if (t1 > enter) { enter = t1; hitAxis = axis; }
					exit = System.MathF.Min(exit, t2);
				}
				if (hitAxis < 0 || enter > exit || enter <= 0f || enter > maxDistance) continue;
				if (found && enter >= hitInfo.distance) continue;
				found = true;
				Vector3 n = With(Vector3.zero, hitAxis, At(dir, hitAxis) > 0f ? -1f : 1f);
				hitInfo = new RaycastHit { point = origin + dir * enter, normal = n, distance = enter, collider = b.c };
			}
			return found;
		}
	}
}
