/*
 * Flips a UISprite through named frames (prefix plus frame name) on real time rather than scaled
 * time, so it keeps animating while the game is paused. Each Play call starts its own coroutine,
 * and Stop ends every coroutine on the component. OnEnable can auto-play and shows the first
 * frame.
 */
using UnityEngine;
using System.Collections;

public class AnimateNoTimescaling : MonoBehaviour {

	public UISprite sprite;
	public string prefix;
	public string[] frames;
	public float frameRate;
	public bool looping;
	public bool animateOnStart;
	public bool stopDuringTutorial;
	private bool playing = false;

	// Use this for initialization
	void Start () {
		if(!sprite) {
			sprite = GetComponent<UISprite>();
		}
	}
	
	void OnEnable() {
		if(animateOnStart) {
			this.Play();
		}
		if (sprite) {
			sprite.spriteName = prefix + frames[0];
		}
	}
	
	public void Play(int startFrame = 0, System.Action OnComplete = null) {
		StartCoroutine(AnimateIndependent(startFrame, OnComplete));
	}

	public void SetToFrame(int f) {
		sprite.spriteName = prefix + frames[f];
	}
	
	public void SetToFrame(string f) {
		sprite.spriteName = prefix + f;
	}
	
	public void Stop() {
		StopAllCoroutines();
	}

	IEnumerator AnimateIndependent(int startFrame, System.Action OnComplete) {
		// Example: frameRate 10 gives 0.1 s per frame; a frameRate of 0 gives an infinite
		// duration, so no frame is ever shown.
		float duration = 1f/frameRate;
		for(int i = startFrame; i < frames.Length; ++i) {
			float nextFrameTime = Time.realtimeSinceStartup + duration;
			// Also holds while the tutorial panel is active and stopDuringTutorial is set; &&
			// binds tighter than ||.
			while (Time.realtimeSinceStartup < nextFrameTime || Dialog.instance.tutorialPanel.activeSelf && stopDuringTutorial)
				yield return 0;
			sprite.spriteName = prefix + frames[i];
			// OnComplete runs only for non-looping playback, right after the last frame is shown.
			if (looping == false && i == frames.Length - 1) {
				if (OnComplete != null)
					OnComplete();
			}
			if (looping == true && i == frames.Length - 1) {
				// The loop's ++i follows, so a looping cycle restarts at startFrame.
				i = startFrame - 1;
			}
		}
	}

}
