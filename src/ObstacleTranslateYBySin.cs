/*
 * Bobs the object vertically around the y it had when enabled. It keeps the current x and forces z
 * to 0.
 */
using UnityEngine;

public class ObstacleTranslateYBySin : MonoBehaviour
{
	private Vector3 _startPosition;

	public float amplitude = 0.65f;

	public float frequency = 2f;

	private void OnEnable()
	{
		this._startPosition = base.gameObject.transform.position;
	}

	private void Update()
	{
		// With amplitude 0.65 and frequency 2, y swings ±0.65 with a period of about 3.14 s. The
		// time since level load gives every bobbing object the same phase.
		base.transform.position = new Vector3(base.transform.position.x, this._startPosition.y + Mathf.Sin(Time.timeSinceLevelLoad * this.frequency) * this.amplitude, 0f);
	}
}
