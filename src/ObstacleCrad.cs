/*
 * Runs the Crad obstacle event as a run, hold and throw cycle. A seal hit spawns coins, waits for
 * the tutorial panel to close, then plays a hold clip that shows the seal sprite. During frames 0
 * to 20 a tap reads the slider power and switches to an interrupt clip. Either clip's ReleaseSeal
 * callback launches the seal with a speed set by that power and ends the special event, and
 * FinishedThrow restarts the run.
 */
using UnityEngine;
using System.Collections;

public class ObstacleCrad : MonoBehaviour 
{
	public static ObstacleCrad crad;
		
	public Transform sealLaunchPoint;
	
	public EventAnimation runningAnimation;
	public EventAnimation mainBodyAnimation;
	public EventAnimation armAnimation;
	public UISprite seal;
	
	StartSpecialEvent eventStarter;
	
	private bool _interrupted = false;
	
	/// <summary>
	/// Gates InterruptAnimation and SetCradPower, so taps outside the hold window do nothing.
	/// </summary>
	bool allowInteraction;
	
	private float _power;
	
	void Start()
	{
		crad = this;
		eventStarter = GetComponent<StartSpecialEvent>();
	}
	
	void OnEnable()
	{
		EventManager.onEventEnd += Reset;
	}
	
	void OnDisable()
	{
		EventManager.onEventEnd -= Reset;
	}	
	
	void Reset(SealState state)
	{
		GetComponent<Obstacle>().isHolding = false;
		allowInteraction = false;
		_power = 0.0f;
	}
	
	void ObstacleInit()
	{
		Reset(SealState.Crad);		
		StartRun();
	}
	
	void HitBySeal(BabySeal seal)
	{		
		CoinManager.instance.SpawnEventCoins(sealLaunchPoint.position);
		StartCoroutine(HoldDelay());
		BabySealControls.instance.SetCurrentCradObstacle(this);
	}
	
	public void StartRun()
	{
		mainBodyAnimation.Stop();		
		armAnimation.Stop();
		
		runningAnimation.gameObject.SetActive(true);
		mainBodyAnimation.gameObject.SetActive(false);
		armAnimation.gameObject.SetActive(false);
		
		seal.enabled = false;
		
		runningAnimation.StartAnimationWithFrames(GameConstants.ANIMATION_CradRun,null,null,true );		
	}
	
	IEnumerator HoldDelay()
	{
		yield return null;
		while(Dialog.instance.tutorialPanel.activeSelf)
		{
			yield return null;
		}
		StartHold();
	}
	
	public void StartHold()
	{	
		runningAnimation.Stop();
		
		runningAnimation.gameObject.SetActive(false);
		mainBodyAnimation.gameObject.SetActive(true);
		armAnimation.gameObject.SetActive(true);
		
		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_CradArgh);
		
		seal.enabled = true;
		
		// The held sprite borrows the baby seal's current atlas.
		seal.atlas = BabySeal.instance.sprite.atlas;
		
		GetComponent<Obstacle>().isHolding = true;
		
		mainBodyAnimation.AddAction(RegisterForTaps,0);
		mainBodyAnimation.AddAction(UnregisterForTaps,20);
		
		mainBodyAnimation.StartAnimationWithFrameInfo(GameConstants.ANIMATION_CradEvent,seal,ReleaseSeal,FinishedThrow);

		armAnimation.StartAnimationWithFrames(GameConstants.ANIMATION_CradArm);
	}
	
	public void ReleaseSeal()
	{		
		BabySeal.instance.sprite.enabled = true;
		
		BabySeal.instance.transform.position = sealLaunchPoint.position;
		// Speed runs from 15 at zero power to 42 at full power; a power of 0.5 gives 28.5 along
		// the normalized (2,1) direction.
		BabySeal.instance.rigidBody.velocity = new Vector3(2.0f,1.0f,0.0f).normalized *(GetCradPower() * 27.0f + 15.0f);
		BabySeal.instance.maxSpeedBonus = 15.0f;
		
		Time.timeScale = 1.0f;
		
		// A power under 0.05 clears the stored Crad tutorial pref and the has_stopped key.
		if (GetCradPower() < .05f)
		{
			PlayerPrefs.DeleteKey(GameConstants.tutorials[TutorialTrigger.Crad].pref);
			PlayerPrefs.DeleteKey("has_stopped");
		}
		
		
		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_CradThrowGrunt);
	
		BabySealControls.instance.ResumeFromTutorial();
		eventStarter.EndSpecialEvent();
		_interrupted = false;
	}
	
	public void FinishedThrow()
	{
		StartRun ();
	}

	public void RegisterForTaps()
	{
		EventManager.instance.crad.gauge.SetActive(true);
		BabySealControls.instance.ShowStopTutorial();
		allowInteraction = true;
	}
	
	public void UnregisterForTaps()
	{
		BabySealControls.instance.ResumeFromTutorial();
		allowInteraction = false;
	}
	
	public void InterruptAnimation()
	{
		if (!allowInteraction)
			return;
		
		// Closing the tap window first makes any repeated call return early; the interrupt clip
		// then replaces the hold clip with the same callbacks.
		UnregisterForTaps();
		mainBodyAnimation.Stop();
		armAnimation.Stop();
		mainBodyAnimation.StartAnimationWithFrameInfo(GameConstants.ANIMATION_CradInterrupt,seal,ReleaseSeal,FinishedThrow);
		armAnimation.StartAnimationWithFrames(GameConstants.ANIMATION_CradArm);	
	}
	
	public void SetCradPower()
	{
		if (!allowInteraction)
			return;
		
		_power = EventManager.instance.crad.GetSliderPower();
		// This runs while allowInteraction is still true, so the interrupt clip plays; it closes
		// the window itself, so the next UnregisterForTaps only repeats the resume and the flag
		// reset.
		InterruptAnimation();
		UnregisterForTaps();		
		EventManager.instance.crad.EndEvent();
	}
	
	public float GetCradPower()
	{
		// Clamping keeps launch speed within 15 to 42 whatever value the slider returns.
		return Mathf.Clamp(_power,0.0f,1.0f);
	}
}
