/*
 * Enables this object's TweenPosition, cached in Start, when StartSpecialEvent is called.
 */
using UnityEngine;

public class AnimateOnFinished : MonoBehaviour {

	private TweenPosition _tweenPosition;

	void Start () {
		_tweenPosition = GetComponent<TweenPosition>();
	}
	
	public void StartSpecialEvent() {
		_tweenPosition.enabled = true;
	}

}
