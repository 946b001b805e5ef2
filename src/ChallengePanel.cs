/*
 * Shows the challenge tied to a Gift in a sliding panel. Until the gift reports its challenge
 * ready, the panel shows a lock and, each frame, a countdown to the gift's time. Once it is ready,
 * UpdateTime rebuilds the display with the description and clamped progress. Unlock and TryUnlock
 * swap in the check icon with a coin sound, TryUnlock only for a completed challenge.
 */
using UnityEngine;

public class ChallengePanel : SlidingPanel {
	
	public UISprite challengeIcon;
	public UILabel challengeDescription;
	public UILabel challengeProgress;

	private Gift gift;
	private Challenge challenge;
	private bool isSetup;
	
	public void SetupDisplay(Gift currentGift) {
		gift = currentGift;
		// Without a ChallengeRecorder nothing is set up, so UpdateTime keeps calling this each
		// frame once the gift is ready.
		if (ChallengeRecorder.instance) {
			isSetup = currentGift.ChallengeReady();
			if(isSetup) {
				challenge = currentGift.challenge;
				challengeIcon.spriteName = GameConstants.SPRITE_Lock;
				challengeDescription.text = challenge.description;
				// Example: progress 12 toward an amount of 10 shows 10/10; an amount of 0 or less
				// shows no progress text.
				int progress = Mathf.Min(ChallengeRecorder.instance.GetCurrentProgress(), challenge.amount);
				if(challenge.amount <= 0) {
					challengeProgress.text = string.Empty;
				}
				else {
					challengeProgress.text = progress+"/"+challenge.amount;
				}
			}
			else {
				challenge = currentGift.challenge;
				challengeIcon.spriteName = GameConstants.SPRITE_Lock;
				challengeDescription.text = string.Empty;
				challengeProgress.text = string.Empty;
			}
		}
	}
	
	void Update () {
		UpdateTime ();
	}

	public void UpdateTime() {
        if (gift == null)
			return;
		if(!isSetup && gift.ChallengeReady()) {
			SetupDisplay(gift);
			return;
		}

		System.DateTime currentDate = System.DateTime.Now;
		// Example: 1 h 5 min 3 s left shows 1 : 05 : 03. Hours is only the hours part, so whole
		// days are dropped. Once the time has passed, the text stays as last written.
		System.TimeSpan timeToUnlock = gift.time - currentDate;
		if(timeToUnlock.TotalSeconds > 0) {
			challengeDescription.text	= "New Challenge in \n"; 
			challengeDescription.text += timeToUnlock.Hours+" : ";
			if(timeToUnlock.Minutes < 10) {
				challengeDescription.text	+= "0"; 
			}
			challengeDescription.text += timeToUnlock.Minutes+" : ";
			if(timeToUnlock.Seconds < 10) {
				challengeDescription.text	+= "0"; 
			}
			challengeDescription.text	+= timeToUnlock.Seconds; 
		}
	}

	public void Unlock() {
		challengeIcon.spriteName = GameConstants.SPRITE_Check;
		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_CoinCollect);
	}

	public void TryUnlock() {
		if(challenge.completed) {
			challengeIcon.spriteName = GameConstants.SPRITE_Check;
			SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_CoinCollect);
		}
	}
}
