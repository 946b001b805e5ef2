using UnityEngine;

/// <summary>
/// Gift part of the game over screen: the reward panel with the current gift's countdown or state,
/// and the challenge panel once the gift's challenge is ready. GameOverHUD pays the coins and shows
/// the reward dialog; RedeemReward here only moves on to the next gift.
/// </summary>
public class GiftPanel : MonoBehaviour {

	public RewardPanel rewardPanel;
	public ChallengePanel challengePanel;

	/// <summary>
	/// How long after a redeemed gift the next one becomes ready.
	/// </summary>
	public float minutesToNextGift = 15f;

	private Gift currentGift;

	/// <summary>
	/// Snaps both panels to their hidden end and switches them off.
	/// </summary>
	public void HideAll() {
		rewardPanel.Hide(true);
		rewardPanel.gameObject.SetActive(false);
		challengePanel.Hide(true);
		challengePanel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the reward panel with the saved gift. A gift whose challenge is ready also shows the
	/// challenge panel with its progress; a free gift never does.
	/// </summary>
	public void CheckForReward(bool instant = false) {
		currentGift = Gift.Load();

		rewardPanel.SetChallengePanel(challengePanel);
		rewardPanel.Show(instant);
		rewardPanel.SetCurrentGift(currentGift);

		if(!currentGift.IsNoChallenge() && currentGift.ChallengeReady()) {
			challengePanel.Show(instant);
			challengePanel.SetupDisplay(currentGift);
		}
	}

	/// <summary>
	/// A completed challenge on show gets its check mark, and the gift remembers the unlock was
	/// displayed so the pause menu stops offering it.
	/// </summary>
	public void TryUnlock() {
		if(currentGift == null || currentGift.IsNoChallenge())
			return;
		if(!currentGift.ChallengeReady() || !currentGift.ChallengeComplete())
			return;

		if(!challengePanel.isShowing) {
			challengePanel.Show(true);
			challengePanel.SetupDisplay(currentGift);
		}
		challengePanel.TryUnlock();

		if(!currentGift.hasDisplayedUnlock) {
			currentGift.hasDisplayedUnlock = true;
			currentGift.Save();
		}
	}

	/// <summary>
	/// Ready, and either free or with its challenge completed.
	/// </summary>
	public bool IsRewardRedeemable() {
		Gift gift = Gift.Load();
		return gift.ChallengeReady() && (gift.IsNoChallenge() || gift.ChallengeComplete());
	}

	/// <summary>
	/// Raises the redeem level and starts the next gift: a later ready time and a new challenge.
	/// The caller reads the redeem level before this to choose the coins.
	/// </summary>
	public void RedeemReward() {
		if(!IsRewardRedeemable())
			return;

		int level = PlayerPrefs.GetInt(GameConstants.PREF_REDEEM_LEVEL, 0);
		PlayerPrefs.SetInt(GameConstants.PREF_REDEEM_LEVEL, level + 1);

		Gift gift = Gift.Load();
		gift.time = System.DateTime.Now.AddMinutes(minutesToNextGift);
		// CreateNewChallenge saves the new challenge over the old one.
		gift.challenge = Challenge.CreateNewChallenge();
		gift.hasDisplayedUnlock = false;
		gift.Save();
		currentGift = gift;

		// The recorder follows the new gift (its counters were cleared when the old one finished).
		if(ChallengeRecorder.instance) {
			ChallengeRecorder.instance.SetGift(gift);
		}

		// The reward panel counts down to the new gift. The challenge panel keeps showing the
		// finished challenge with its check mark until the screen closes.
		if(rewardPanel.isShowing) {
			rewardPanel.SetCurrentGift(gift);
		}
	}
}
