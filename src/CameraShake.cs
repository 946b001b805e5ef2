/*
 * Jitters the main camera vertically by a random offset in [-shakeAmt, shakeAmt] every 0.05 s for
 * dur seconds, then resets its local position to zero.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public static CameraShake instance;
	public Camera _mainCamera;
	private float _shakeAmount = 0.7f;
	private float _duration = 1.0f;

	void Awake () {
		instance = this;
	}

	public void ShakeCamera(float shakeAmt, float dur)
	{
		_shakeAmount = shakeAmt;
		_duration = dur;
		InvokeRepeating ("BeginShake", 0, 0.05f);
		Invoke ("StopShake", _duration);
	}

	void BeginShake () {
		Vector3 camPos = _mainCamera.transform.position;

		float offsetY = Random.value * _shakeAmount * 2 - _shakeAmount;

		// Each jitter adds to the already moved position, so the offsets build on one another
		// rather than centring on a fixed base.
		camPos.y += offsetY;

		_mainCamera.transform.position = camPos;
	}

	void StopShake()
	{
		CancelInvoke("BeginShake");
		_mainCamera.transform.localPosition = Vector3.zero;
	}
}
