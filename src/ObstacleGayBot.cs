/*
 * When the seal hits the bot, it attaches the seal to the bot and records a missile ride. It then
 * either shakes the camera and stops time briefly, if the tutorial was already viewed, or waits
 * until the tutorial panel closes, and finally starts the seal's bot sequence.
 */
using UnityEngine;
using System.Collections;
using TimeTools;

public class ObstacleGayBot : MonoBehaviour
{	
		
	TimeTools.TimeControls _tc;
	
	// Use this for initialization
	void Start () 
	{
		_tc = NGUITools.AddMissingComponent<TimeTools.TimeControls>(gameObject);
	}
	
	void HitBySeal(BabySeal seal)
	{
		StartCoroutine(GaybotSequence());
	}
	
	IEnumerator GaybotSequence()
	{
		BabySeal.instance.ActivateGayBot(transform);
		ChallengeRecorder.instance.RideMissile();
		
		bool viewed = PlayerInventory.instance.HasViewedTutorial(TutorialTrigger.Gaybot);
		
		if(viewed)
		{
			CameraShake.instance.ShakeCamera(.07f,0.2f);
			_tc.StopTime(0.2f);
		}
		else
		{		
			yield return new WaitForEndOfFrame();
			while(Dialog.instance.tutorialPanel.activeSelf) {
				yield return null;
			}
		}
		BabySeal.instance.StartGaybotSequence();
		yield return null;
	}
}
