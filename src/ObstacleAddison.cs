/*
 * Runs the Addison obstacle event. ObstacleInit resets state and loops the run animation; a seal
 * hit spawns coins, waits for the tutorial panel to close, then plays a three-layer spin. Between
 * frames 2 and 23 of the spin, swipes raise a clamped power level, and the ReleaseSeal callback
 * launches the seal at that power and ends the special event. Reset also runs on every event end
 * while enabled, and FinishedSpin returns the obstacle to running.
 */
using UnityEngine;
using System.Collections;

public class ObstacleAddison : MonoBehaviour 
{	
	/// <summary>
	/// Set in Start, so it refers to the most recently started instance.
	/// </summary>
	public static ObstacleAddison addison;
	
	public Transform sealLaunchPoint;
	
	public EventAnimation runningAnimation;
	public EventAnimation mainBodyAnimation;
	public EventAnimation frontAnimation;
	public EventAnimation backAnimation;
	public UISprite seal;
	
	/// <summary>
	/// True only inside the spin's swipe window; the starting and ending X setters return early
	/// without it, while AddSwipeMagnitude does not check it.
	/// </summary>
	public bool allowInteraction;
	
	
	private float _addisonAngle;
	private float _addisonStartingX;
	/// <summary>
	/// Clamped to the range 0 to numberOfAddisonSwipes and mapped linearly onto launch power by
	/// GetAddisonPower.
	/// </summary>
	private float _addisonPowerLevel;
	
	StartSpecialEvent eventStarter;
		
	void Start()
	{
		addison = this;
		eventStarter = GetComponent<StartSpecialEvent>();	
	}

	void OnEnable()
	{
		// Pairing this with the removal in OnDisable keeps Reset registered only while the
		// component is enabled.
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
		_addisonAngle = 0.0f;
		_addisonStartingX = 0.0f;
		_addisonPowerLevel = 0.0f;
	}
	
	void ObstacleInit()
	{
		Reset(SealState.Addison);
		StartRun();
	}

	void HitBySeal(BabySeal seal)
	{		
		CoinManager.instance.SpawnEventCoins(sealLaunchPoint.position);
		StartCoroutine(HoldDelay());
		BabySealControls.instance.SetCurrentAddisonObstacle(this);
	}
	
	public void StartRun()
	{
		mainBodyAnimation.Stop();		
		frontAnimation.Stop();
		backAnimation.Stop();
		
		runningAnimation.gameObject.SetActive(true);
		
		mainBodyAnimation.gameObject.SetActive(false);
		frontAnimation.gameObject.SetActive(false);
		backAnimation.gameObject.SetActive(false);
		
		seal.enabled = false;
				
		runningAnimation.StartAnimationWithFrames(GameConstants.ANIMATION_AddisonRun,null,null,true );
		
	}
	
	IEnumerator HoldDelay()
	{
		// Skips one frame before polling, then keeps waiting while the tutorial panel is active,
		// so the spin starts only once it is closed.
		yield return null;
		while(Dialog.instance.tutorialPanel.activeSelf)
		{
			yield return null;
		}
		
		StartSpin();
	}
	
	public void StartSpin()
	{
		runningAnimation.Stop();
		
		runningAnimation.gameObject.SetActive(false);
		mainBodyAnimation.gameObject.SetActive(true);
		frontAnimation.gameObject.SetActive(true);
		backAnimation.gameObject.SetActive(true);
		
		GetComponent<Obstacle>().isHolding = true;
		
		InitSpinUI();		
		
		// Swipe input opens at frame 2 of the spin and closes at frame 23.
		mainBodyAnimation.AddAction(RegisterForSwipes,2);
		mainBodyAnimation.AddAction(UnregisterForSwipes,23);
			
		
		// Only the body layer is given the ReleaseSeal and FinishedSpin callbacks; the front and
		// back layers play the same frames without them.
		mainBodyAnimation.StartAnimationWithFrames(GameConstants.ANIMATION_AddisonSpin,ReleaseSeal,FinishedSpin);		
		
		frontAnimation.StartAnimationWithFrames(GameConstants.ANIMATION_AddisonSpin);	
		
		backAnimation.StartAnimationWithFrames(GameConstants.ANIMATION_AddisonSpin);		
	}
	
	public void ReleaseSeal()
	{
		BabySeal.instance.transform.position = sealLaunchPoint.position;
		BabySeal.instance.sprite.enabled = true;
		// The normalized (2,1) direction points about 26.6 degrees above horizontal, and the speed
		// is the current Addison power.
		BabySeal.instance.rigidBody.velocity = new Vector3(2.0f,1.0f,0.0f).normalized * GetAddisonPower();
		BabySeal.instance.maxSpeedBonus = 10.0f;
		
		// A launch within 0.05 of the minimum power clears the stored Addison tutorial pref and
		// the has_swiped key.
		if (GetAddisonPower() < GameConstants.minAddisonPower + .05f)
		{
			PlayerPrefs.DeleteKey(GameConstants.tutorials[TutorialTrigger.Addison].pref);
			PlayerPrefs.DeleteKey("has_swiped");
		}
		
		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_AddisonWoo);
		
		// Time scale is forced back to normal before control returns to the player.
		Time.timeScale = 1.0f;
				
		BabySealControls.instance.ResumeFromTutorial();
		eventStarter.EndSpecialEvent();
	}
	
	public void FinishedSpin()
	{
		// Zeroing the level keeps a later read from reusing this spin's power.
		_addisonPowerLevel = 0.0f;		
		StartRun();
	}


	public void RegisterForSwipes()
	{
		EventManager.instance.addison.InitAimer();
		BabySealControls.instance.ShowSwipeTutorial();
		allowInteraction = true;
	}
	
	public void UnregisterForSwipes()
	{
		EventManager.instance.addison.DisableAimer();
		BabySealControls.instance.ResumeFromTutorial();
		allowInteraction = false;
	}
	
	public void InitSpinUI()
	{
		_addisonPowerLevel = 0.0f;
		EventManager.instance.addison.SetPower(GetAddisonPower());
	}
	
	public float GetAddisonPower()
	{
		// For example, with a minimum of 10, a maximum of 40 and 3 swipes, a level of 1.5 gives 10
		// + 1.5 * 30 / 3 = 25; level 0 gives the minimum and a full level gives the maximum.
		return GameConstants.minAddisonPower + _addisonPowerLevel * (GameConstants.maxAddisonPower-GameConstants.minAddisonPower)/GameConstants.numberOfAddisonSwipes;
	}

	public void AddSwipeMagnitude(float absDeltaXY)
	{
		// A swipe across the full screen width adds 5 levels before clamping; 540 pixels on a
		// 1080-pixel screen adds 2.5.
		_addisonPowerLevel += absDeltaXY/Screen.width * 5.0f;
		
		_addisonPowerLevel = Mathf.Clamp(_addisonPowerLevel,0.0f,GameConstants.numberOfAddisonSwipes);
		EventManager.instance.addison.SetPower(GetAddisonPower());
		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_AddisonSwipe);
	}
	
	/// <summary>
	/// Outside the swipe window the previous start value is kept.
	/// </summary>
	public void SetAddisonStartingX(float xValue)
	{
		if (!allowInteraction)
			return;
		
		_addisonStartingX = xValue;
	}
	
	public void SetAddisonEndingX(float xValue)
	{
		if (!allowInteraction)
			return;
		
		// Only rightward drags add power, at 1.2 levels per screen width; a drag from 100 to 640
		// on a 1080-pixel screen adds 0.6.
		if (xValue > _addisonStartingX)
			_addisonPowerLevel += (xValue-_addisonStartingX)/Screen.width * 1.2f;
		
		_addisonPowerLevel = Mathf.Clamp(_addisonPowerLevel,0.0f,GameConstants.numberOfAddisonSwipes);
		EventManager.instance.addison.SetPower(GetAddisonPower());
	}
}
