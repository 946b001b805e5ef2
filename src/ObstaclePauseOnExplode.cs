/*
 * When a collider carrying a BabySeal enters this trigger, time is briefly slowed and the camera
 * shakes for duration seconds.
 */
using UnityEngine;
using TimeTools;

public class ObstaclePauseOnExplode : MonoBehaviour
{
	TimeControls tc;
	public float duration = 0.2f;
	
	void Start ()
	{
		// Reuses or adds a TimeControls, so OnTriggerEnter always has one to call.
		tc = NGUITools.AddMissingComponent<TimeControls>(gameObject);
	}
	
	void OnTriggerEnter(Collider other)
	{
		BabySeal seal = other.gameObject.GetComponent<BabySeal>();
		if(seal != null)
		{
			tc.SlowTime(0.08f, 0.8f);
			CameraShake.instance.ShakeCamera(0.07f, duration);
		}
	}
}
