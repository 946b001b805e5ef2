using System;
using UnityEngine;

/// <summary>
/// The timed gift that carries the current challenge. The gift keeps its ready time and whether its
/// unlock was shown in PlayerPrefs; the challenge keeps its own keys (see Challenge.Save).
/// </summary>
public class Gift {

	// Only the gift reads these keys, so they live here rather than in GameConstants.
	private const string PREF_GIFT_TIME = "gift_time";
	private const string PREF_GIFT_DISPLAYED_UNLOCK = "gift_displayed_unlock";

	/// <summary>
	/// Local time at which the gift becomes ready.
	/// </summary>
	public DateTime time;
	public Challenge challenge;
	public bool hasDisplayedUnlock;

	/// <summary>
	/// A player without a saved gift gets a free gift (the None challenge) that is ready at once,
	/// and it is saved straight away so every later Load sees the same gift.
	/// </summary>
	public static Gift Load() {
		Gift gift = new Gift();

		long timeBinary;
		if(!PlayerPrefs.HasKey(PREF_GIFT_TIME) || !long.TryParse(PlayerPrefs.GetString(PREF_GIFT_TIME), out timeBinary)) {
			gift.time = DateTime.Now;
			gift.challenge = Challenge.CreateEmptyChallenge();
			gift.hasDisplayedUnlock = false;
			gift.Save();
			return gift;
		}

		// Stored as a DateTime binary, as PlayerInventory stores its dates.
		gift.time = DateTime.FromBinary(timeBinary);
		gift.challenge = Challenge.LoadCurrent();
		gift.hasDisplayedUnlock = PlayerPrefs.GetInt(PREF_GIFT_DISPLAYED_UNLOCK, 0) == 1;
		return gift;
	}

	/// <summary>
	/// Saves the gift and its challenge (type, amount and completed flag).
	/// </summary>
	public void Save() {
		PlayerPrefs.SetString(PREF_GIFT_TIME, time.ToBinary().ToString());
		PlayerPrefs.SetInt(PREF_GIFT_DISPLAYED_UNLOCK, hasDisplayedUnlock ? 1 : 0);
		if(challenge != null) {
			challenge.Save();
		}
	}

	/// <summary>
	/// A gift whose challenge is of type None is a free gift: nothing to do but wait for it.
	/// </summary>
	public bool IsNoChallenge() {
		return challenge == null || challenge.type == ChallengeType.None;
	}

	/// <summary>
	/// The gift's time has come (a time now or in the past counts as ready).
	/// </summary>
	public bool ChallengeReady() {
		return (time - DateTime.Now).TotalSeconds <= 0;
	}

	public bool ChallengeComplete() {
		return challenge != null && challenge.completed;
	}
}
