// Stand-in for the engine's Camera: an orthographic view of the x/y plane (camera rotation
// ignored) mapping world points to the viewport and to the screen.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (Object o in FindObjectsOfType(typeof(Camera))) {
					Camera c = o as Camera;
					if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		public Rect pixelRect {
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		public float aspect {
			get {
				Rect r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(0.5f + (p.x - c.x) / (2f * orthographicSize * aspect), 0.5f + (p.y - c.y) / (2f * orthographicSize), p.z - c.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2f * orthographicSize, c.z + v.z);
		}
	}
}
