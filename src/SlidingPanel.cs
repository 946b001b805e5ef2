/*
 * Slides a panel in and out with one position tween. It can optionally deactivate the panel once
 * it is hidden. An animated Hide schedules the deactivation, and Show cancels that pending call.
 */
using UnityEngine;

public class SlidingPanel : MonoBehaviour {
	public TweenPosition showTween;
	public bool isShowing;
	public bool disableOnHide;
	
	public void Show(bool instant = false) {
		// Without this, a Hide started just before could still deactivate the panel after it has
		// been shown again.
		CancelInvoke("DisableOnHide");
		gameObject.SetActive(true);
		isShowing = true;
		if(instant) {
			showTween.ResetForBackward();
		}
		else {
			showTween.ResetForForward();
			showTween.PlayForward();
		}
	}
	
	public void Hide(bool instant = false) {
		
		isShowing = false;
		if(instant) {
			showTween.ResetForForward();
			if(disableOnHide) {
				gameObject.SetActive(false);	
			}
		}
		else {
			// An animated hide is ignored while the tween is still enabled, for example while it
			// is mid-show.
			if(showTween.enabled) {
				return;
			}

			showTween.ResetForBackward();
			showTween.PlayReverse();
			if(disableOnHide) {
				Invoke("DisableOnHide", showTween.duration);
			}
		}
	}
	
	void DisableOnHide() {
		gameObject.SetActive(false);
	}
}
