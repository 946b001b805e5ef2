/*
 * Holds a splash overlay that is active from Awake. The overlay fades out through an alpha tween
 * and can be hidden directly.
 */
using UnityEngine;

public class Splash : MonoBehaviour {
	public static Splash Instance;
	public TweenAlpha tween;
	
	void Awake() {
		Instance = this;
		tween.gameObject.SetActive(true);
	}
	
	public void FadeSplash() {
		tween.PlayForward();
	}
	
	public void HideSplash() {
		tween.gameObject.SetActive(false);
	}
	
	public void OnComplete() {
		tween.gameObject.SetActive(false);
	}
}
