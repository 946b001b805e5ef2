using UnityEngine;
using System;

/// <summary>
/// Shows a countdown until the current gift is ready, then whether a reward or a challenge is
/// waiting.
/// </summary>
public class RewardPanel : SlidingPanel {

	public SealsButton rewardButton;
	public UILabel title;

	private ChallengePanel challengePanel;

	public bool rewardAvailable;
	public bool giftReady;

	private Gift currentGift;

	void Update() {

		UpdateTime();
	}

	public void SetChallengePanel(ChallengePanel panel) {
		challengePanel = panel;
	}

	public void SetCurrentGift(Gift gift) {
		currentGift = gift;

		rewardAvailable = false;
		giftReady = false;
		
		System.DateTime current = DateTime.Now;
		// A gift time in the past or now counts as ready.
		System.TimeSpan remaining = currentGift.time - current;
		
		if(remaining.TotalSeconds > 0) {

			// Format is H : MM : SS. Days are dropped, so anything 24 hours or more away shows
			// only the hours remainder.
			rewardButton.label.text = remaining.Hours + " : ";
			if(remaining.Minutes < 10)
				rewardButton.label.text += "0";
			rewardButton.label.text += remaining.Minutes + " : ";
			if(remaining.Seconds < 10)
				rewardButton.label.text += "0";
			rewardButton.label.text += remaining.Seconds;
		} else {
			
			giftReady = true;
			
			if(currentGift.ChallengeComplete()) {
				
				// turn on an indicator saying the reward is available
				rewardAvailable = true;
				rewardButton.label.text = "Reward available";
			} else {
				
				rewardButton.label.text = "Challenge available";
			}		
		}

		if(currentGift.IsNoChallenge()) {
			title.text = "Free Gift";
		} else {
			title.text = "Challenge";
		}

	}
	
	/// <summary>
	/// Updates the time.
	/// </summary>
	public void UpdateTime() {
		
		// only do updates if the timer is still active
		if(rewardAvailable || currentGift == null || giftReady)
			return;
		
		System.DateTime current = DateTime.Now;
		System.TimeSpan remaining = currentGift.time - current;
		
		if(remaining.TotalSeconds > 0) {			

			// Same H : MM : SS format as SetCurrentGift.
			rewardButton.label.text = remaining.Hours + " : ";
			if(remaining.Minutes < 10)
				rewardButton.label.text += "0";
			rewardButton.label.text += remaining.Minutes + " : ";
			if(remaining.Seconds < 10)
				rewardButton.label.text += "0";
			rewardButton.label.text += remaining.Seconds;
		} else {
			
			// if we're past the timer and we're ready to get contacted again, then display challenge panel
			giftReady = true;
			
			if(currentGift.ChallengeComplete()) {
				
				// turn on an indicator saying the reward is available
				rewardAvailable = true;
				rewardButton.label.text = "Reward available";
			} else {
				
				rewardButton.label.text = "Challenge available";			
				// The challenge panel opens only when the countdown runs out while on screen, not
				// when SetCurrentGift finds the gift already ready.
				challengePanel.Show(false);
				challengePanel.SetupDisplay(currentGift);
			}		
		}
	}
}
