/*
 * Bird obstacle that hides itself once the baby seal's distance passes 25, scales and speeds up
 * from inventory modifiers on init, and swaps animations on freeze, resume or seal hit.
 */
using UnityEngine;

public class FatBird : MonoBehaviour {

	public static FatBird instance;
	public Animation animationClip;

	void Awake () {
		instance = this;
	}
	
	void Update () {
		if(BabySeal.instance.GetDistance()>25)
		{
			gameObject.SetActive(false);
		}
	}
	void ObstacleInit () {
		gameObject.SetActive(true);
		// Only x and y are scaled; z stays 1.
		transform.localScale = new Vector3(PlayerInventory.instance.GetBirdSizeModifier(),
                                  PlayerInventory.instance.GetBirdSizeModifier(), 
                                  1);
		GetComponent<ObstacleAnimations>().StartIdle();
		Animation anim = GetComponent<Animation>();
		// Every animation state gets the same speed modifier.
		foreach (AnimationState state in anim) {
			state.speed = PlayerInventory.instance.GetBirdSpeedModifier();
		}
	}
	public void HitBySeal(BabySeal seal)
	{
		ChallengeRecorder.instance.HitEagle();
		if(animationClip)
		{
			animationClip.Stop();
		}
	}
	public void Freeze()
	{
		animationClip.CrossFade("FirstBirdFlap");
	}
	public void Resume()
	{
		animationClip.CrossFade("FirstBirdIdle");
	}
}
