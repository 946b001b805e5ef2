using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays a strip of ground segments ahead of the seal and takes back the ones it has left behind.
/// Segments are placed in this object's local space, end to end from startX. The main ground
/// manager also hands every new segment to the obstacle managers, which place their obstacles in
/// the same local space (they must share this object's position and scale), and tells the
/// safe-drop managers where there is land to drop onto. Other managers only repeat scenery.
/// </summary>
public class BackgroundManager : MonoBehaviour
{
	public static List<BackgroundManager> instances = new List<BackgroundManager>();

	public bool isMainGroundManager;

	public GameObject landPrefab;
	public float landLength = 1024f;

	/// <summary>
	/// Optional: a segment without ground (tagged Water or Hole, so the ground collider that
	/// follows the seal switches off above it). Left empty, the strip is land only.
	/// </summary>
	public GameObject waterPrefab;
	public float waterLength = 512f;
	/// <summary>
	/// Chance, 0 to 1, that a segment after land is water. Water never follows water.
	/// </summary>
	public float waterChance = 0f;

	/// <summary>
	/// The strip is all land up to here, so the launch area is never open water.
	/// </summary>
	public float safeStartLength = 2048f;

	/// <summary>
	/// Segments that start before this get no obstacles, so nothing is dropped beside the walrus.
	/// </summary>
	public float obstacleFreeLength = 1000f;

	public float startX = 0f;
	public float segmentY = 0f;

	/// <summary>
	/// Local units of ground kept laid ahead of the seal. Obstacles further than 10 world units
	/// ahead are put away by their managers, so this must stay under that once scaled.
	/// </summary>
	public float lookAhead = 1600f;

	/// <summary>
	/// Segments whose end is this far behind the seal are put away for reuse.
	/// </summary>
	public float keepBehind = 1200f;

	private class Segment
	{
		public GameObject segmentObject;
		public bool isLand;
		public float startX;
		public float length;
	}

	private List<Segment> laid = new List<Segment>();
	private List<GameObject> landPool = new List<GameObject>();
	private List<GameObject> waterPool = new List<GameObject>();
	private float nextX;
	/// <summary>
	/// The kind of the segment to be laid at nextX is chosen one segment early, so a drop near the
	/// end of the newest segment can already be judged against the ground that will follow it.
	/// </summary>
	private bool nextIsLand = true;

	void Awake()
	{
		if (!instances.Contains(this))
		{
			instances.Add(this);
		}
		nextX = startX;
	}

	void OnDestroy()
	{
		instances.Remove(this);
	}

	/// <summary>
	/// Takes the whole strip up for a new run. The new one is laid on the next Update, after the
	/// obstacle managers have cleared their own pools for the run (BabySeal.EndRun resets them
	/// after this).
	/// </summary>
	public void Init()
	{
		foreach (Segment s in laid)
		{
			PutAway(s);
		}
		laid.Clear();
		nextX = startX;
		nextIsLand = true;
	}

	void Update()
	{
		float sealX = startX;
		if (BabySeal.instance != null)
		{
			sealX = transform.InverseTransformPoint(BabySeal.instance.transform.position).x;
		}

		// The strip always reaches lookAhead past the start, wherever the seal rests.
		while (nextX < Mathf.Max(sealX, startX) + lookAhead)
		{
			LaySegment();
		}

		while (laid.Count > 0 && laid[0].startX + laid[0].length < sealX - keepBehind)
		{
			PutAway(laid[0]);
			laid.RemoveAt(0);
		}
	}

	void LaySegment()
	{
		Segment s = new Segment();
		s.isLand = nextIsLand;
		s.startX = nextX;
		// Never shorter than one unit, so the laying loop always moves on.
		s.length = Mathf.Max(1f, s.isLand ? landLength : waterLength);
		s.segmentObject = TakeFromPool(s.isLand);
		s.segmentObject.transform.localPosition = new Vector3(s.startX, segmentY, 0f);
		s.segmentObject.SetActive(true);
		laid.Add(s);
		nextX += s.length;

		nextIsLand = waterPrefab == null || !s.isLand || nextX < startX + safeStartLength
			|| Random.value >= waterChance;

		if (isMainGroundManager && s.startX >= startX + obstacleFreeLength)
		{
			foreach (ObstacleManager om in ObstacleManager.instances)
			{
				// A manager that has not started yet has no ground manager to ask about drops.
				if (om.gameObject.activeInHierarchy)
				{
					om.ProcessObstacles(s.isLand, s.startX, s.length);
				}
			}
		}
	}

	GameObject TakeFromPool(bool isLand)
	{
		List<GameObject> pool = isLand ? landPool : waterPool;
		if (pool.Count > 0)
		{
			GameObject reused = pool[pool.Count - 1];
			pool.RemoveAt(pool.Count - 1);
			return reused;
		}

		GameObject made = (GameObject)Instantiate(isLand ? landPrefab : waterPrefab);
		made.name += laid.Count + landPool.Count + waterPool.Count;
		made.transform.parent = transform;
		made.transform.localScale = Vector3.one;
		return made;
	}

	void PutAway(Segment s)
	{
		s.segmentObject.SetActive(false);
		(s.isLand ? landPool : waterPool).Add(s.segmentObject);
	}

	/// <summary>
	/// Whether an obstacle of the given width may be dropped at x. Managers that don't use safe
	/// drops may place anywhere; the others only where land lies under the whole span, so nothing
	/// lands in the water or off the end of the laid ground.
	/// </summary>
	public bool IsSafeDropZone(float x, float width, bool usesSafeDrop)
	{
		if (!usesSafeDrop)
			return true;

		float from = x;
		float to = x + width;
		foreach (Segment s in laid)
		{
			if (s.startX + s.length <= from || s.startX >= to)
				continue;

			if (!s.isLand)
				return false;
		}

		// Past the laid ground only the segment already chosen to come next can carry the drop.
		float groundEnd = nextIsLand ? nextX + landLength : nextX;
		return laid.Count > 0 && from >= laid[0].startX && to <= groundEnd;
	}
}
