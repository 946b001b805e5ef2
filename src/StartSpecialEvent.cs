using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartSpecialEvent : MonoBehaviour {

    // Serialized fields as they are set in Unity
    // SpecialEvents 
	[SerializeField]
	private TweenPosition _specialEventTween;
	public SealState eventTag;

    // Get the tween for this event
	void Start () {
		// An eventTag not listed here leaves the tween from the Inspector.
		switch(eventTag) {
			case SealState.Addison:
				_specialEventTween = EventManager.instance.addison.tween;
				break;
			case SealState.Crad:
				_specialEventTween = EventManager.instance.crad.tween;
				break;
			case SealState.October:
				_specialEventTween = EventManager.instance.october.tween;
				break;
		}
	}

    // Start the special event
	private void HitBySeal(BabySeal seal) {
		seal.GetSealParticles().StopAll ();
		seal.transform.position = this.transform.position;
		CameraFollow.instance.SnapCamera();
		if(seal.GetCurrentSealState() == SealState.Default || seal.GetCurrentSealState() == SealState.EventWindDown){
			if((int) eventTag < 10) {
				return;
			}
			EventManager.instance.AnnounceEventStart(eventTag);
			_specialEventTween.PlayForward();
			_specialEventTween.gameObject.SetActive(true);
			switch(eventTag) {
				case SealState.October:
					// Started by name so it can be stopped by name; the coroutines take no
					// parameters.
					StartCoroutine("StartOctoberEvent");
					ChallengeRecorder.instance.HitCharacter(ObstacleType.October);
					break;
				case SealState.Addison:
					StartCoroutine("StartAddisonEvent");
					ChallengeRecorder.instance.HitCharacter(ObstacleType.Addison);
					break;
				case SealState.Crad:
					StartCoroutine("StartCradEvent");
					ChallengeRecorder.instance.HitCharacter(ObstacleType.Crad);
					break;
			}
			// Freezes game time, so the coroutines below must wait on real time or single frames.
			Time.timeScale = 0;
			seal.sprite.enabled = false;
		}
	}

    // End the special event after a  duration
	public void EndSpecialEvent (float duration = 2.3f) {
		// Restarts the countdown, so repeated calls do not run two endings.
		StopCoroutine("EndSpecialEventByTime");
		StartCoroutine("EndSpecialEventByTime", duration);
	}

    // End Special Event over time
	private IEnumerator EndSpecialEventByTime (float duration) {
		float endTime = duration + Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < endTime) {
			if(BabySealControls.instance.isPaused) {
				// While paused each frame's real time is added, so the end moves later by as
				// long as the game is paused.
				endTime += Time.unscaledDeltaTime;
			}
			// Resume is called every frame during the last 0.75 seconds.
			if(Time.realtimeSinceStartup > endTime - 0.75f) {
				BabySealControls.instance.ResumeFromTutorial();
			}
			yield return 0;
		}
		_specialEventTween.PlayReverse();
		float noControlsTime = Time.realtimeSinceStartup + 0.75f;
		while(Time.realtimeSinceStartup < noControlsTime) {
			yield return 0;
		}
        // Switch over to the default seal
		if(BabySeal.instance.GetCurrentSealState() != SealState.GayBot) {
			BabySeal.instance.SwitchSealState(SealState.Default);
		}
		EventManager.instance.AnnounceEventEnd(eventTag);
	}

    // Start the crad event
	private IEnumerator StartCradEvent () {
		// Waits one frame first, so the tutorial dialog has time to open before its check.
		yield return null;
		// Wait for the dialog to close
		while (Dialog.instance.tutorialPanel.activeSelf) {
			yield return null;
		}
		// Start the crad event
		EventManager.instance.crad.StartEvent();
		yield return 0;
	}

    // Start the addision event
	private IEnumerator StartAddisonEvent () {
		yield return null;
        // Wait for the dialog to close
		while (Dialog.instance.tutorialPanel.activeSelf) {
			yield return null;
		}
		// Start the addison event
		EventManager.instance.addison.StartEvent();
		yield return 0;
	}

    // Start the october event
	private IEnumerator StartOctoberEvent () {
        // Wait for the dialog to close
		yield return null;
		while (Dialog.instance.tutorialPanel.activeSelf) {
			yield return null;
		}
		EventManager.instance.october.StartEvent();
		yield return 0;
	}
}
