/*
 * Shows and hides one UI panel by playing its tweens forward or in reverse, then finishes after
 * the longest duration plus delay. inTransition makes Show, Hide and Close ignore calls while
 * tweens run, and PanelManager.inTransition is raised for the same span. On finishing it sends
 * Shown or Hidden to the object's components and runs the callback. Close can chain to the
 * showOnClose panel.
 */
using UnityEngine;
using System.Collections;

public class PanelTransition : MonoBehaviour {

	public PanelType panelType;
	public UITweener[] tweens;
	public bool hideOnAwake;

	[HideInInspector]
	public bool isShowing;

	public bool inTransition;

	public PanelType showOnClose = PanelType.None;

	void Awake() {
	}

	// Use this for initialization
	void Start () {

		// isShowing starts from whether the object is active.
		if (gameObject.activeSelf) isShowing = true;	
	}


	public void Show(System.Action onShown) {
	
		if(inTransition)
			return;

		gameObject.SetActive(true);
		isShowing = true;
		inTransition = true;

		if (tweens.Length > 0) {
			PanelManager.instance.inTransition = true;
			float delay = 0;
			foreach (UITweener tween in tweens) {
				// For tweens of 0.3 s + 0.1 s delay and 0.5 s + 0 s, the wait is 0.5 seconds.
				if(tween.duration + tween.delay > delay)
					delay = tween.duration + tween.delay;
				tween.ResetForForward();
				tween.PlayForward();
			}
			StartCoroutine(FinishShow(delay, onShown));
		} else {
			// Without tweens the callback runs before Shown; FinishShow runs it after.
			if(onShown != null)
				onShown();
			inTransition = false;
			SendMessage ("Shown", SendMessageOptions.DontRequireReceiver);
		}
	
	}

	IEnumerator FinishShow(float delay, System.Action onShown) {
	
		yield return new WaitForSeconds(delay);

		inTransition = false;
		PanelManager.instance.inTransition = false;

		SendMessage ("Shown", SendMessageOptions.DontRequireReceiver);
		if(onShown != null)
			onShown();
	}

	public void Close() {

		if(inTransition)
			return;		

		if(showOnClose == PanelType.None) {
			Hide();
		} else {
			Hide(() => {
				PanelManager.instance.ShowPanel(showOnClose);
			});
		}
	}

	public float Hide(System.Action onHidden = null) {

		// Returns 0 when ignored, so HideAllPanels waits nothing for this panel.
		if(inTransition)
			return 0;
		
		inTransition = true;
		
		if (tweens.Length > 0) {
			float delay = 0;
			PanelManager.instance.inTransition = true;
			foreach (UITweener tween in tweens) {	
				if(tween.duration + tween.delay > delay)
					delay = tween.duration + tween.delay;
				tween.ResetForBackward();
				tween.PlayReverse();
			}
			StartCoroutine(FinishHide(delay, onHidden));
			return delay;
		} else {
			inTransition = false;
			isShowing = false;
			gameObject.SetActive(false);
			if(onHidden != null)
				onHidden();
			SendMessage ("Hidden", SendMessageOptions.DontRequireReceiver);
		}
		return 0;
	
	}

	IEnumerator FinishHide(float delay, System.Action onHidden) {
	
		yield return new WaitForSeconds(delay);

		SendMessage ("Hidden", SendMessageOptions.DontRequireReceiver);
		inTransition = false;
		PanelManager.instance.inTransition = false;
		isShowing = false;
		gameObject.SetActive(false);
		if(onHidden != null)
			onHidden();
	}

}
