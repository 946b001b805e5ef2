/*
 * Event object that only activates itself on start. The aimer and gauge switch on and off
 * together, EndEvent turns off all three, and SetPower passes the power straight to the aimer.
 */
using UnityEngine;

public class AddisonSpecialEvent : MonoBehaviour, ISpecialEvent {

	public TweenPosition tween;	
	public RotateAimer rotateAimer;
	public GameObject gauge;

	public void StartEvent () {
		gameObject.SetActive(true);
	}

	public void InitAimer() {
		rotateAimer.RotateAimerSetActive(true);
		gauge.SetActive(true);
	}

	public void DisableAimer() {
		rotateAimer.RotateAimerSetActive(false);
		gauge.SetActive(false);
	}
	
	public void EndEvent() {
		rotateAimer.RotateAimerSetActive(false);
		gameObject.SetActive(false);
		gauge.SetActive(false);
	}
	
	public void SetPower(float power) {
		rotateAimer.SetPowerLevel(power);
	}

}
