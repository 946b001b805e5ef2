// Stand-in for the engine's Transform: the hierarchy (parent, children, Find) and local/world position, rotation, scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps local position, rotation and scale, and derives world values by walking up the
	/// parents. SetParent records the world pose, moves this transform between the two parents'
	/// child lists, and restores that pose when worldPositionStays is set, leaving a zero parent
	/// scale axis undivided. It then passes go and its earlier activeInHierarchy to
	/// Engine.ActiveChanged.
	/// </summary>
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform() { }

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if (ReferenceEquals(p, _parent)) return;
			bool was = go.activeInHierarchy;
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			Engine.ActiveChanged(go, was);
		}
		static float Div(float a, float b) => b == 0f ? a : a / b;

		// A descendant by name or path ("A/B"), inactive ones included.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);

		Vector3 ToParent(Vector3 p) { return localPosition + localRotation * Vector3.Scale(localScale, p); }
		Vector3 FromParent(Vector3 p)
		{
			Vector3 q = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
		}
		public Vector3 TransformPoint(Vector3 p) { p = ToParent(p); return _parent == null ? p : _parent.TransformPoint(p); }
		public Vector3 InverseTransformPoint(Vector3 p) => FromParent(_parent == null ? p : _parent.InverseTransformPoint(p));

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

		public void Translate(Vector3 v, Space relativeTo = Space.Self) => position += relativeTo == Space.World ? v : rotation * v;
		public void Translate(float x, float y, float z, Space relativeTo = Space.Self) => Translate(new Vector3(x, y, z), relativeTo);
	}
}
