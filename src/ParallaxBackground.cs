using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A background layer that moves by a fraction of the camera's movement: factor 0 stays put in the
/// world, factor 1 moves with the camera as if it were infinitely far away. With a wrap width the
/// layer tiles, jumping back by one tile whenever the camera has left it that far behind.
/// </summary>
public class ParallaxBackground : MonoBehaviour
{
	public static List<ParallaxBackground> instances = new List<ParallaxBackground>();

	/// <summary>
	/// The camera to follow; the following camera (CameraFollow) when left empty.
	/// </summary>
	public Transform target;

	public float factorX = 0.5f;
	public float factorY = 0.5f;

	/// <summary>
	/// World width of one repeat of the layer's art; 0 for a layer that never repeats.
	/// </summary>
	public float wrapWidth;

	private Vector3 startPosition;
	private Vector3 targetStartPosition;
	private float wrapOffset;

	void Awake()
	{
		if (!instances.Contains(this))
		{
			instances.Add(this);
		}
		startPosition = transform.position;
	}

	void OnDestroy()
	{
		instances.Remove(this);
	}

	void Start()
	{
		if (target == null)
		{
			target = CameraFollow.instance.transform;
		}
		targetStartPosition = target.position;
	}

	/// <summary>
	/// Back to the start for a new run: the layer returns to where the scene put it and forgets
	/// the tiles it has skipped.
	/// </summary>
	public void Init()
	{
		wrapOffset = 0f;
		transform.position = startPosition;
	}

	void LateUpdate()
	{
		if (target == null)
			return;

		Vector3 moved = target.position - targetStartPosition;
		float x = startPosition.x + moved.x * factorX + wrapOffset;
		float y = startPosition.y + moved.y * factorY;

		if (wrapWidth > 0f)
		{
			// The camera outruns the layer by (1 - factor) of its movement; each full tile it
			// gains moves the layer one tile on, so the art always covers the view. Example: wrap
			// 10, camera 25 ahead of the layer gives two tiles on, leaving it 5 ahead.
			int tiles = Mathf.FloorToInt((target.position.x - x) / wrapWidth);
			if (tiles != 0)
			{
				wrapOffset += tiles * wrapWidth;
				x += tiles * wrapWidth;
			}
		}

		transform.position = new Vector3(x, y, transform.position.z);
	}
}
