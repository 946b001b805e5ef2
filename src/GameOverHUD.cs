/*
 * Plays the end-of-run screen as a coroutine that starts each time the object is enabled. It
 * counts up the distance, then the coins, credits the reward, lets the gift panel and reward
 * dialog run, and finally shows the buttons. sectionStage records which part is playing, and
 * SkipSection uses it to snap that part to its end state while setting skipSection. Every later
 * part checks skipSection too, so it finishes instantly. Until displaySequence clears, the three
 * close buttons only skip; afterwards they wipe the screen and switch to the game, the menu or the
 * store.
 */
using UnityEngine;
using System.Collections;

public class GameOverHUD : MonoBehaviour {

	public static GameOverHUD instance;

	public UILabel distanceLabel;
	public UILabel bestLabel;
	public UILabel coinsLabel;
	public UILabel earnedLabel;
	public UILabel collectedLabel;
	public UILabel multiplierLabel;
	
	public GameObject distances;
	public GameObject coins;
	public GameObject buttons;
	public TweenScale newBestTween;
	public TweenScale storeButtonTweenScale;
	public TweenPosition[] gameoverTweens;

	public GiftPanel giftPanel;
	public UnlockPanel unlockPanel;

	/// <summary>
	/// Coins for this run. CoinSequence computes it, and EndGameSequence credits it once after the
	/// count-up.
	/// </summary>
	private int reward;
	/// <summary>
	/// Values run -1 before counting, 0 for distance, 1 for coins, 2 for gift, 4 for buttons, 5 for
	/// the final wait and 6 when done. SkipSection switches on this value.
	/// </summary>
	private int sectionStage;
	private bool displaySequence;
	/// <summary>
	/// Once set, it stays true until the buttons have appeared, so every section still to come also
	/// jumps to its end.
	/// </summary>
	private bool skipSection;

	private int curDistance;

	void Awake() {

		instance = this;
	}

    void OnEnable() {

        StartCoroutine (EndGameSequence ());

	}
	/// <summary>
	/// Skipped when BabySeal.instance is null.
	/// </summary>
	void OnDisable() {
		if(BabySeal.instance != null)
			BabySeal.instance.EndRun ();
	}

    public void CloseView() {

		// While the sequence plays, a press skips the current section instead of leaving the
		// screen.
		if(displaySequence) {
			SkipSection();
			return;
		}

		StartCoroutine(ClosingView(ShowGame));
	
	}

	public void CloseViewMenu() {

		if(displaySequence) {
			SkipSection();
			return;
		}

		StartCoroutine(ClosingView(ShowMenu));

	}

	public void CloseViewStore() {

		if(displaySequence) {
			SkipSection();
			return;
		}

		StartCoroutine(ClosingView(ShowStore));

	}

	IEnumerator ClosingView(System.Action CloseAction) {

		ScreenWipe.Instance.WipeScreen();	
			// The 0.2 second wait lets the wipe start before the panels and camera change.
			yield return new WaitForSeconds(0.2f);

			giftPanel.HideAll();
			unlockPanel.Hide();

			CloseAction();
	
	}

    private void ShowGame() {

		BabySeal.instance.sprite.enabled = false;

		PanelManager.instance.ShowPanel(PanelType.GameControls);
		// hideAllFirst is false, so the HUD appears alongside the controls shown just before it.
		PanelManager.instance.ShowPanel(PanelType.HUD, false);

		BabySealHud.instance.Init();
		SoundManager.instance.PlayGameMusic ();
		FatBird.instance.Resume();
		CameraFollow.instance.SetCameraMode(false);
			

	}

	private void ShowMenu() {
		BabySeal.instance.EndRun ();
		PanelManager.instance.ShowPanel(PanelType.Main);
		CameraFollow.instance.SetCameraMode(true);
	}

	private void ShowStore() {
		StoreHUD.instance.OpenStore (true);
		CameraFollow.instance.SetCameraMode(false);
	}
	
	/// <summary>
	/// Returns every section to hidden with its tween rewound, so each run's screen starts empty.
	/// </summary>
	void Init () {
		displaySequence = true;
		skipSection = false;
		sectionStage = -1;
		giftPanel.HideAll();
		unlockPanel.Hide ();
		foreach(TweenPosition tween in gameoverTweens) {	
			tween.ResetToBeginning();	
			tween.enabled = false;		
		}
		distances.SetActive(false);
		coins.SetActive(false);
		buttons.SetActive(false);

			newBestTween.gameObject.SetActive(false);
	}

	IEnumerator EndGameSequence() {

		// Until the sequence ends, the back button skips sections; near the end it is rebound to
		// CloseView.
		BackButtonManager.Instance.OnBackButtonPressed (SkipSection);

		// get the distance while we can
		curDistance = BabySeal.instance.GetDistance();

		// wait a frame so everyone has updated
		yield return null;

		Init();
	
		sectionStage = -1;
		// During this second at stage -1, SkipSection matches no case but still sets skipSection,
		// so the distance part takes its instant branch.
		yield return new WaitForSeconds(1f);
		PlayerInventory.instance.TryInterstitial();
		sectionStage = 0;
		yield return StartCoroutine(DistanceSequence());

		// Labels are set again here because a skip can cut the count-up short.
		int distance = curDistance;

		int bestDistance = PlayerInventory.instance.GetBestDistance();
		distanceLabel.text = distance + " M";
		if(distance > bestDistance)
			bestLabel.text = distance + " M";
		else
			bestLabel.text = bestDistance + " M";
		

		sectionStage = 1;
		yield return StartCoroutine(CoinSequence());

		int currentCoins = PlayerInventory.instance.GetCoinCount();
		// Uses the balance read before EarnCoins, so the label already shows the new total.
		coinsLabel.text = (currentCoins + reward).ToString();
		earnedLabel.text = "0";
		collectedLabel.text = "0";

		PlayerInventory.instance.EarnCoins(reward);

		PlayerInventory.instance.ResetWatchedAd();

		sectionStage = 2;

		ChallengeRecorder.instance.FinishRecording();


        yield return StartCoroutine(GiftSequence());

		RedeemReward();	

		// Waits until the player dismisses the reward dialog that RedeemReward may have opened
		// before showing the buttons.
		while(Dialog.instance.rewardPanel.activeSelf)
			yield return null;
	

		sectionStage = 4;

		storeButtonTweenScale.enabled = PlayerInventory.instance.HasPurchasableUpgrades();

		yield return StartCoroutine(ButtonSequence());	

		sectionStage = 5;
	
		skipSection = false;

		yield return new WaitForSeconds(0.5f);

		displaySequence = false;

        // Above 100 coins, for example 101, the store tutorial is offered. ShowTutorial ignores it
        // if it was already seen.
        if (PlayerInventory.instance.GetCoinCount() > 100) {
			Dialog.instance.ShowTutorial(TutorialTrigger.Store1);
		}

        BackButtonManager.Instance.OnBackButtonPressed (CloseView);

		sectionStage = 6;

	}

	/// <summary>
	/// Counts the distance label up in steps of a tenth of the distance. For 250 m the step is 25,
	/// giving ten ticks 0.05 seconds apart; under 10 m the step is 1. On a new best, the best label
	/// then counts up from the old best in twentieths.
	/// </summary>
	IEnumerator DistanceSequence() {

		int distance = curDistance;
		int bestDistance = PlayerInventory.instance.GetBestDistance();

		BabySealHud.instance.CheckScore(distance);

        GooglePlayIntegration.Instance.EndOfRunDistance (distance);

		distances.SetActive (true);

		if(skipSection) {
			distanceLabel.text = distance + " M";
			if(distance > bestDistance)
				bestLabel.text = distance + " M";
			else
				bestLabel.text = bestDistance + " M";
			TweenIn(0, true);
		} else {
			distanceLabel.text = "0 M";
			bestLabel.text = bestDistance + " M";
			
			if(!skipSection)			
				yield return new WaitForSeconds(TweenIn(0));
			
			int display = 0;
			int step = (int)(distance / 10.0f);
			if(step <= 0)
				step = 1;
			while(display < distance && !skipSection) {	
				
				if(!skipSection)
					yield return new WaitForSeconds(0.05f);
				
				display += step;
				if(display > distance)
					display = distance;
				
				SoundManager.instance.PlaySoundEffect (GameConstants.SOUND_CoinCollect);	
				distanceLabel.text = display + " M";
			
			}			
			if(distance > bestDistance) {
				newBestTween.gameObject.SetActive(true);
				newBestTween.ResetForForward();
				newBestTween.Play(true);				
				
				if(!skipSection)
					yield return new WaitForSeconds(1f);		
				
				display = bestDistance;
				// For a best of 100 and a distance of 180, the step is 4, giving 20 ticks.
				step = (int)((distance - bestDistance) / 20.0f);			
				if(step <= 0)
					step = 1;
				
				while(display < distance && !skipSection) {	
					
					if(!skipSection)
						yield return new WaitForSeconds(0.05f);
					
					display += step;
					if(display > distance)
						display = distance;
					
					SoundManager.instance.PlaySoundEffect (GameConstants.SOUND_CoinCollect);	
					bestLabel.text = display + " M";
				
				}			
			}
			
			if(!skipSection)			
				yield return null;
			
		}
	
	}

	/// <summary>
	/// The reward is floor(distance / 20) + ceil(collected × multiplier). For 250 m, 7 collected
	/// and a multiplier of 1.5, that is 12 + ceil(10.5) = 23.
	/// </summary>
	IEnumerator CoinSequence() {

		int earnedCoins = Mathf.FloorToInt(curDistance / 20.0f);
		int collectedCoins = PlayerInventory.instance.GetCurrentCollectedCoins();
		float multiplier = PlayerInventory.instance.GetCurrentCoinMultiplier();

		int currentCoins = PlayerInventory.instance.GetCoinCount();
		
		reward = earnedCoins + Mathf.CeilToInt(collectedCoins * multiplier);

		earnedLabel.text = earnedCoins.ToString();
		collectedLabel.text = collectedCoins.ToString();
		coinsLabel.text = currentCoins.ToString();
		multiplierLabel.text = multiplier.ToString ();

		coins.SetActive (true);

		if(skipSection) {
			
			coinsLabel.text = (currentCoins + reward).ToString();
			earnedLabel.text = "0";
			collectedLabel.text = "0";

			multiplierLabel.text = multiplier.ToString();
			TweenIn(1, true);

		} else {
			
			if(!skipSection)
				yield return new WaitForSeconds(TweenIn(1));

			if(!skipSection)
				yield return new WaitForSeconds(0.5f);

			int display = currentCoins;
			int secondDisplay = earnedCoins;

			int step = (int)(earnedCoins / 20.0f);
			
			if(step <= 0)
				step = 1;
			
			// The first loop moves the earned coins into the total while the earned label counts
			// down.
			while(display < currentCoins + earnedCoins && !skipSection) {	
				
				if(!skipSection)
					yield return new WaitForSeconds(0.05f);					
				
				display += step;
				if(display > currentCoins + earnedCoins)
					display = currentCoins + earnedCoins;
				
				secondDisplay -= step;
				if(secondDisplay < 0)
					secondDisplay = 0;
				
				SoundManager.instance.PlaySoundEffect (GameConstants.SOUND_CoinCollect);
				coinsLabel.text = display.ToString();
				earnedLabel.text = secondDisplay.ToString();
			
			}
			
			if(collectedCoins > 0) {
				
				if(!skipSection)
					yield return new WaitForSeconds(0.5f);
				
				secondDisplay = collectedCoins;
				step = (int)(collectedCoins / 20.0f);		
				
				if(step <= 0)
					step = 1;
				
				while(display < currentCoins + reward && !skipSection) {	
					
					if(!skipSection)
						yield return new WaitForSeconds(0.05f);

					// Each tick adds the step times the multiplier, rounded, capped at the final
					// total; with step 1 and multiplier 1.5 that adds 2. The collected label drops
					// by the unscaled step.
					display += Mathf.RoundToInt(step * multiplier);
					if(display > currentCoins + reward)
						display = currentCoins + reward;
					
					secondDisplay -= step;
					if(secondDisplay < 0)
						secondDisplay = 0;
					
					SoundManager.instance.PlaySoundEffect (GameConstants.SOUND_CoinCollect);
					coinsLabel.text = display.ToString();
					collectedLabel.text = secondDisplay.ToString();
				
				}
			
			}
			if(!skipSection)
				yield return new WaitForSeconds(0.5f);
			
			
			if(!skipSection)
				yield return null;
			
			// Sets the exact end values whatever the rounding in the loops produced.
			coinsLabel.text = (currentCoins + reward).ToString();
			earnedLabel.text = "0";
			collectedLabel.text = "0";
		}
		


	}

	IEnumerator GiftSequence() {

        GooglePlayIntegration.Instance.HitFatBird(BabySeal.instance.hitFatBird);

		if(skipSection) {
			giftPanel.CheckForReward(true);
			giftPanel.TryUnlock();
		} else {
			giftPanel.CheckForReward();
			
			if(!skipSection)
				yield return new WaitForSeconds(giftPanel.rewardPanel.showTween.duration);
			
			
			giftPanel.TryUnlock();
			
			if(!skipSection)
				yield return new WaitForSeconds(0.5f);
		
		}
        

	}
	IEnumerator UnlockSequence() {

		if(skipSection) {
			unlockPanel.ShowIf();
		} else {
			if(!skipSection)
				yield return StartCoroutine(unlockPanel.UnlockSequence());
					
		}

	}

	IEnumerator ButtonSequence() {

        if (skipSection) {
			buttons.SetActive(true);
			TweenIn(3, true);
		} else {		
			buttons.SetActive(true);
			
			if(!skipSection)
				yield return new WaitForSeconds(TweenIn(3));
		}

	}

	/// <summary>
	/// Sets skipSection so the running coroutine's waits and loops stop. It then puts the current
	/// stage straight into its end state; at stage 6 it leaves for the game.
	/// </summary>
	public void SkipSection() {

		skipSection = true;

		switch(sectionStage) {
			case 0:		
				
				int distance = curDistance;
				int bestDistance = PlayerInventory.instance.GetBestDistance();

				distances.SetActive(true);
				distanceLabel.text = distance + " M";
				
				if(distance > bestDistance)
					bestLabel.text = distance + " M";
				else
					bestLabel.text = bestDistance + " M";
				TweenIn(0, true);
				break;
			case 1:
					
				int currentCoins = PlayerInventory.instance.GetCoinCount();
				
				coins.SetActive(true);
				coinsLabel.text = (currentCoins + reward).ToString();
				earnedLabel.text = "0";
				collectedLabel.text = "0";

				earnedLabel.applyGradient = false;
				collectedLabel.applyGradient = false;
				
				TweenIn(1, true);
				break;
			case 2:			
				giftPanel.CheckForReward(true);
				giftPanel.TryUnlock();
				break;
			case 3:

				break;
			case 4:
			
				buttons.SetActive(true);
				TweenIn(3, true);

				break;
			case 5:
				break;
			case 6:
				
				CloseView();
				break;
		}
	
	}

	/// <summary>
	/// Returns the time to wait: the tween's duration when played, or 0 when skipped, in which case
	/// the tween is reset backward and disabled.
	/// </summary>
	public float TweenIn(int stage, bool skip = false) {

        if(skip) {
			gameoverTweens[stage].ResetForBackward();
			gameoverTweens[stage].enabled = false;
			return 0;
		} else {
			gameoverTweens[stage].ResetForForward();
			gameoverTweens[stage].PlayForward();
			return gameoverTweens[stage].duration;
		}
	
	}

	/// <summary>
	/// Does nothing unless the gift panel has a redeemable reward. The local reward is separate
	/// from the field credited in EndGameSequence.
	/// </summary>
	public void RedeemReward() {

        if (!giftPanel.IsRewardRedeemable ())
			return;

		bool noChallenge = Gift.Load().IsNoChallenge();
		
		string title = string.Empty;
		if(noChallenge) {
			title = "Free Gift";
		} else {
			title = "Challenge Completed";
		}

		int reward = 0; 
		// While the pref is 0, its default, the reward is 100. Otherwise Random.Range with int
		// bounds excludes the upper bound, so any index into randomCoinRewardAmounts can be
		// picked.
		if(PlayerPrefs.GetInt (GameConstants.PREF_REDEEM_LEVEL, 0) == 0) {
            giftPanel.RedeemReward();
            reward = 100;
		} else {			

			giftPanel.RedeemReward();
			reward = GameConstants.randomCoinRewardAmounts[Random.Range(0, GameConstants.randomCoinRewardAmounts.Length)];			
		}

		PlayerInventory.instance.EarnCoins (reward);
		SoundManager.instance.PlaySoundEffect (GameConstants.SOUND_CoinCollect);
		coinsLabel.text = PlayerInventory.instance.GetCoinCount().ToString();
        Dialog.instance.ShowRewarded(title, reward.ToString());
    }

	public void GoToStoreByReward() {

		CloseViewStore();
	}
}
