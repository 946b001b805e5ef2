/*
 * Holds one challenge: its type, target amount, display text and completion flag, stored under
 * three PlayerPrefs keys. The constructor rolls a random amount, so LoadCurrent builds a fresh
 * challenge, overwrites its amount and completed flag with the saved ones, and rebuilds the text.
 * CreateNewChallenge picks a random type and saves it at once; CreateEmptyChallenge returns the
 * already completed None challenge without saving it.
 */
using UnityEngine;

public class Challenge {

	public ChallengeType type;
	public int amount;
	public string description;
	public bool completed;

	/// <summary>
	/// Requires PlayerInventory.instance, which is read on every construction.
	/// </summary>
	public Challenge(ChallengeType challengeType) {
		type = challengeType;
		completed = false;
		int totalPurchases = PlayerInventory.instance.GetNumberOfPurchasedUpgrades ();
		// A type outside the listed cases leaves amount at 0 and description null.
		switch (type)
        {
			case ChallengeType.None:
				amount = 0;
				description = "You have unlocked challenges!";
				completed = true;
			break;
			case ChallengeType.Distance:
				// Integer Random.Range excludes its upper bound, so (6,11) yields 6 to 10.
				amount = 500*Random.Range(6,11); //3000 - 5000 M
				description = "Travel a total of " +amount+ " M";
			break;
			case ChallengeType.Bounce:
				amount = 10*Random.Range(2,6); //20 - 50
				description = "Bounce off the ground "+amount+" times!";
			break;
			case ChallengeType.Penguin:
				amount = 10*Random.Range(1,5); //10 - 40
				description = "Knock over "+amount+" penguins!";
			break;
			case ChallengeType.PoacherTransform:
				amount = 5*Random.Range(2,7); // 10 - 30
				description = "Transform "+amount+" penguins with your northern lights!";
			break;
			case ChallengeType.Birds:
				amount = 5*Random.Range(2,7); // 10 - 30
				description = "Explode "+amount+" flying snowbirds!";
			break;
			case ChallengeType.TPM:
				amount = 3*Random.Range(1,5); // 3-12
				description = "Encounter "+amount+" Tiny Plastic Men characters!";
			break;
			case ChallengeType.Coins:
				amount = 10*Random.Range(2,7); // 20 - 60
				description = "Collect "+amount+" coins!";
			break;
			case ChallengeType.Eagle:
				amount = Random.Range(2,6); // 2 to 5
				description = "Hit the fat bird "+amount+" times!";
			break;
			case ChallengeType.Missile:
				amount = Random.Range(2,6); // 2 to 5
				description = "Ride the gaybot "+amount+" times!";
			break;
			case ChallengeType.Power:
				amount = Random.Range(2,6); // 2 to 5
				description = "Swing at max power "+amount+" times!";
			break;
		}
	}

	/// <summary>
	/// Uses the same texts as the constructor, rebuilt from a stored amount without rolling it
	/// again.
	/// </summary>
	public void SetDescription() {
		switch (type)
        {
			case ChallengeType.None:
				description = "You have unlocked challenges!";
			break;
			case ChallengeType.Distance:
				description = "Travel a total of " +amount+ " M";
			break;
			case ChallengeType.Bounce:
				description = "Bounce off the ground "+amount+" times!";
			break;
			case ChallengeType.Penguin:
				description = "Knock over "+amount+" penguins!";
			break;
			case ChallengeType.PoacherTransform:
				description = "Transform "+amount+" penguins with your northern lights!";
			break;
			case ChallengeType.Birds:
				description = "Explode "+amount+" flying snowbirds!";
			break;
			case ChallengeType.TPM:
				description = "Encounter "+amount+" Tiny Plastic Men characters!";
			break;
			case ChallengeType.Coins:
				description = "Collect "+amount+" coins!";
			break;
			case ChallengeType.Eagle:
				description = "Hit the fat bird "+amount+" times!";
			break;
			case ChallengeType.Missile:
				description = "Ride the gaybot "+amount+" times!";
			break;
			case ChallengeType.Power:
				description = "Swing at max power "+amount+" times!";
			break;
		}
	}


	public static Challenge CreateNewChallenge() {
		// An integer from 0 to 10 is cast to ChallengeType, and saving it replaces any stored
		// challenge.
		int index = Random.Range(0,11);
		Challenge challenge = new Challenge((ChallengeType)index);
		challenge.Save();
		return challenge;
	}

	public static Challenge CreateEmptyChallenge() {
		return new Challenge(ChallengeType.None);
	}

	public static Challenge LoadCurrent() {
		// No stored type means no challenge yet, so a new one is made and saved.
		if(!PlayerPrefs.HasKey(GameConstants.PREF_CHALLENGE_TYPE))
			return CreateNewChallenge();

		ChallengeType challengeType = (ChallengeType)PlayerPrefs.GetInt(GameConstants.PREF_CHALLENGE_TYPE);
		Challenge challenge = new Challenge(challengeType);
		// Missing keys default to not completed and amount 1; a saved None takes its flag from
		// here, overriding the constructor's true.
		challenge.completed = PlayerPrefs.GetInt(GameConstants.PREF_CHALLENGE_COMPLETE, 0) == 1;
		challenge.amount = PlayerPrefs.GetInt(GameConstants.PREF_CHALLENGE_AMOUNT, 1);
		challenge.SetDescription();
		
		return challenge;
	}

	public void Save () {
		PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_TYPE, (int)type);
		PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_AMOUNT, amount);
		PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_COMPLETE, completed ? 1 : 0);
	}
}
