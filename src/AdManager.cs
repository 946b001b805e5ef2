/*
 * Counts failed attempts reported through OnFailed and, once at least two have piled up and the
 * Yerdy connection event has fired, shows one available Yerdy message and resets the count. Start
 * marks the first play in PlayerPrefs and subscribes to the connection event; OnDestroy
 * unsubscribes it.
 */
using UnityEngine;
using System.Collections;

public class AdManager : MonoBehaviour {

	private int failedAttemptsSinceAd;
	private bool canShowPullMessage;

	private int failsBeforeAd = 10;
	private int failsBeforeAdDefault = 10;
	private int failsBeforeAdFirstTime = 15;
	private string firstPlayKey = "FrsTplay";

	void Start() {
		if (!PlayerPrefs.HasKey(firstPlayKey)) {
			PlayerPrefs.SetInt(firstPlayKey, 1);
			failsBeforeAd = failsBeforeAdFirstTime;
		}
		YerdyCallbacks.YerdyConnected += YerdyConnected;
	}

	void YerdyConnected() {
		canShowPullMessage = true;
	}

	void OnDestroy() {
		YerdyCallbacks.YerdyConnected -= YerdyConnected;
	}

	void OnFailed() {
		failedAttemptsSinceAd++;
		Debug.Log("AdManager - OnFailed, failed attempts: " + failedAttemptsSinceAd);
		
		if(failedAttemptsSinceAd >= 2 && canShowPullMessage && Yerdy.IsMessageAvailable()) {
			failedAttemptsSinceAd = 0;
			// Cleared after each shown message, so the next message must wait for another
			// connection event.
			canShowPullMessage = false;
			Yerdy.ShouldShowAnotherMessageAfterUserCancel = false;
			Yerdy.ShowMessage();
		}
	}
	
	IEnumerator BackupHideLoad() {
		yield return new WaitForSeconds(3);

	}

}
