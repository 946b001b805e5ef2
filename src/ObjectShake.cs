/*
 * Wobbles the object around its starting local position in FixedUpdate, using sine and cosine
 * offsets whose speeds are re-randomized each step within ten percent of speed. Shake enables it,
 * optionally for a set duration, and StopShake restores the position and disables it.
 */
using UnityEngine;

public class ObjectShake : MonoBehaviour 
{
	public float speed;
	public float range;
	
	Vector3 position;
	
	public bool timed;
	public float secondsLeft;
	
	// Use this for initialization
	void Start () 
	{
		position = transform.localPosition;
	}
	
	public void Shake(float duration = 0.0f)
	{
		// A duration of zero or less shakes until StopShake is called.
		timed = duration > 0.0f;
		secondsLeft = duration;
		enabled = true;
	}
	
	public void StopShake()
	{
		transform.localPosition = position;
		enabled = false;
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		if (!timed || secondsLeft > 0.0f)
		{
			float tempSpeed = Random.Range(speed * .9f, speed * 1.1f);
			float x = range * Mathf.Sin(Time.time * tempSpeed);
			tempSpeed = Random.Range(speed * .9f, speed * 1.1f);
			float y = range * Mathf.Cos(Time.time * tempSpeed);

			transform.localPosition = new Vector3(position.x + x, position.y + y, 0);
			
			if (timed)
				secondsLeft -= Time.fixedDeltaTime;
		}
		else
		{			
			StopShake();
		}
	}
}
