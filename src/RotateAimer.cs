/*
 * Rotates the aimer around z so that its angle shows the current launch power.
 */
using UnityEngine;

public class RotateAimer : MonoBehaviour 
{
	private float _startTime;

	public bool _active;
	
	public float minDegrees = 15.0f;
	public float maxDegrees = 70.0f;
	public float speed = 1;

    private float _sinValue;
    private float _rotation;

	private float currentPower;

	// Use this for initialization
	void Start () 
	{
		SetStartTime();
	}

	// Update is called once per frame
	void Update () 
	{		
	}
	
	public void SetStartTime()
	{
		_startTime = Time.realtimeSinceStartup;
	}

	public void RotateAimerSetActive(bool b = true)
	{
		_active = b;
	}
	public void SetPowerLevel(float power)
	{
		currentPower = power;
		// Maps the minimum power to 0 and the maximum to 1. For example, halfway gives 0.5 and a
		// rotation of -90 degrees. Values outside the range rotate past either end, and equal
		// bounds divide by zero.
		float powerFraction = (currentPower - GameConstants.minAddisonPower) / (GameConstants.maxAddisonPower - GameConstants.minAddisonPower);
		this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, powerFraction * -180));
	}
}
