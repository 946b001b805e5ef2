/*
 * Runs a full-screen wipe overlay and a snow particle effect. The wipe is a position tween that
 * slides in to cover the screen and plays in reverse to uncover it. `WipeScreen` starts a sequence
 * coroutine and a timeout coroutine by name, and whichever finishes first stops the other. Each
 * frame, while snow is showing, `Update` pushes the seal's horizontal speed into the snow
 * particles as a sideways wind.
 */
using UnityEngine;
using System.Collections;

public class ScreenWipe : MonoBehaviour {
	public static ScreenWipe Instance;
	public TweenPosition tween;
	public UITexture tex;
	
	public GameObject snowObject;
	public GameObject slowObject;
	
	bool forward = false;
	
	WeatherType currentWeather;
	
	ParticleAnimator animator;
	
	void Awake () {
		Instance = this;
	}
	
	void Start () {
		// The texture's width is read once here, so the tween's start point lies one texture width
		// along x.
		tween.from = new Vector3(tex.width, 0, 0);
		tex = null;
		// Update writes the snow wind through this animator, so snowObject must carry a
		// ParticleAnimator.
		animator = snowObject.GetComponent<ParticleAnimator>();
		
		DisplayWeather();
	}
	
	void Update() {
		
		// The speed is clamped to 0..20, divided by 10 and negated, so a speed of 15 gives a force
		// of (-1.5, 0, 0). The wind never goes past -2, and it drops to zero while the camera is
		// hanging.
		if(currentWeather == WeatherType.Snow || currentWeather == WeatherType.NightSnow) {
			if(CameraFollow.instance.IsHanging()) {
				animator.force = new Vector3(0, 0, 0);
			}
			else {
				float newForce = BabySeal.instance.GetXSpeed();
				newForce = Mathf.Clamp(newForce, 0, 20);
				animator.force = new Vector3(-newForce/10, 0, 0);
			}
			return;	
		}
	}
	
	IEnumerator Intro() {
		
		SoundManager.instance.TurnSoundOn(false);
		BlockScreen();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForSeconds(1f);
		
		SoundManager.instance.TurnSoundOn(true);
		
		RevealScreen();
	}
	
	/// <summary>
	/// Both coroutines are started by string so that each one can stop the other with StopCoroutine
	/// by name.
	/// </summary>
	public void WipeScreen() {
		StartCoroutine("ScreenWipeSequence");
		StartCoroutine("ScreenWipeTimeout");
	}
	
	/// <summary>
	/// Acts as a safety net: if the camera has not focused within 6 seconds, the sequence is
	/// stopped and the overlay is snapped to its start and uncovered anyway.
	/// </summary>
	IEnumerator ScreenWipeTimeout() {
		yield return new WaitForSeconds(6f);
		
		StopCoroutine("ScreenWipeSequence");
		
		tween.transform.localPosition = tween.from;
		tween.ResetForBackward();
		tween.PlayReverse();
		
		yield return new WaitForSeconds(tween.duration);
		tween.gameObject.SetActive(false);
		StopAllCoroutines();
		yield break;
	}
	
	/// <summary>
	/// Covers the screen and holds it for 2 seconds. It then polls every 0.25 s until the camera is
	/// focused, cancels the timeout, and uncovers the screen.
	/// </summary>
	IEnumerator ScreenWipeSequence() {
		
		tween.gameObject.SetActive(true);
		tween.ResetForForward();
		tween.PlayForward();
		
		yield return new WaitForSeconds(tween.duration);
		yield return new WaitForSeconds(2f);
		
		while(!CameraFollow.instance.CameraIsFocused()) {
			yield return new WaitForSeconds(0.25f);
		}
		
		StopCoroutine("ScreenWipeTimeout");
		
		tween.ResetForBackward();
		tween.PlayReverse();
		
		yield return new WaitForSeconds(tween.duration);
		tween.gameObject.SetActive(false);
		
		yield break;
	}
	
	/// <summary>
	/// Leaves the overlay active and reset without playing, so the screen stays covered until
	/// RevealScreen runs.
	/// </summary>
	public void BlockScreen() {
		tween.gameObject.SetActive(true);
		tween.ResetForBackward();
	}
	
	public void RevealScreen() {
		StartCoroutine(ScreenRevealSequence());
	}
	
	IEnumerator ScreenRevealSequence() {
		
		tween.gameObject.SetActive(true);
		tween.ResetForBackward();
		tween.PlayReverse();
		
		yield return new WaitForSeconds(tween.duration);
		tween.gameObject.SetActive(false);
		
		yield break;
	}
	
	
	/// <summary>
	/// The weather is always set to Snow here, so the snow object is always switched on.
	/// </summary>
	public void DisplayWeather() {
		currentWeather = WeatherType.Snow;
		
		snowObject.SetActive(currentWeather == WeatherType.Snow);
	}
	
	public void Slowdown(bool shouldEnable) {
		slowObject.SetActive(shouldEnable);
	}	
}
