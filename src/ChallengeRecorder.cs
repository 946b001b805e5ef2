/*
 * Tracks a player's progress toward the current gift's challenge and persists it in PlayerPrefs
 * between runs. SetGift loads the saved counts, ResetRun starts the RecordRun coroutine, game
 * events call counter methods such as CollectCoin or HitEagle, and FinishRecording writes the
 * counts back or clears them. Only the counter matching the challenge type grows; the coroutine
 * checks that counter each frame against the challenge amount, raises the completed flag and
 * clamps the counter to the target. Update restarts recording whenever it has stopped while the
 * challenge is ready and not yet complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChallengeRecorder : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so when more than one recorder exists the last one to wake is the one
    /// game code reaches.
    /// </summary>
    public static ChallengeRecorder instance;
    /// <summary>
    /// Must be set through SetGift before Update or any other method runs, because they all read it
    /// without a null check.
    /// </summary>
    Gift currentGift;
    int distance;
    int coinCount;
    int bounceCount;
    int penguinCount;
    int protestorCount;
    int birdCount;
    int tpmCount;
    int eagleCount;
    int powerCount;
    int missileCount;
    /// <summary>
    /// True while RecordRun should keep looping; counter methods ignore events while it is false.
    /// </summary>
    bool recording = false;
    /// <summary>
    /// Local completion flag raised by RecordRun; the challenge object's own completed flag is only
    /// set later, in FinishRecording.
    /// </summary>
    bool completed = false;

    void Awake() {
        instance = this;
    }

    // Use this for initialization
    void Start() {

    }
	
	// Update is called once per frame
	void Update() {
        // Restarts recording on the next frame after it stops, as long as the gift reports the
        // challenge ready and not complete.
        if (!recording && !currentGift.ChallengeComplete() && currentGift.ChallengeReady()) {
            ResetRun();
        }

        // Holding Y calls every counter once per frame; only the counter whose type matches the
        // active challenge actually increments.
        if (Input.GetKey(KeyCode.Y)) {
            if (instance) {
                instance.CollectCoin();
                instance.BounceOffGround();
                instance.HitPenguin();
                instance.TransformProtestor();
                instance.HitBird();
                instance.HitCharacter(ObstacleType.Addison);
                instance.HitEagle();
                instance.MaxPower();
                instance.RideMissile();
            }
        }
    }

    public void SetGift(Gift gift) {
        currentGift = gift;
        // Each count resumes from the value FinishRecording saved last time, or 0 if nothing was
        // saved.
        distance = PlayerPrefs.GetInt(GameConstants.PREF_CHALLENGE_CUR_DIST, 0);
        coinCount = PlayerPrefs.GetInt(GameConstants.PREF_CHALLENGE_CUR_COINS, 0);
        penguinCount = PlayerPrefs.GetInt(GameConstants.PREF_CHALLENGE_CUR_PENGUINS, 0);
        protestorCount = PlayerPrefs.GetInt(GameConstants.PREF_CHALLENGE_CUR_PROTESTORS, 0);
        birdCount = PlayerPrefs.GetInt(GameConstants.PREF_CHALLENGE_CUR_BIRDS, 0);
        bounceCount = PlayerPrefs.GetInt(GameConstants.PREF_CHALLENGE_CUR_BOUNCE, 0);
        tpmCount = PlayerPrefs.GetInt(GameConstants.PREF_CHALLENGE_CUR_TPM, 0);
        eagleCount= PlayerPrefs.GetInt(GameConstants.PREF_CHALLENGE_CUR_EAGLE, 0);
        powerCount = PlayerPrefs.GetInt(GameConstants.PREF_CHALLENGE_CUR_POWER, 0);
        missileCount = PlayerPrefs.GetInt(GameConstants.PREF_CHALLENGE_CUR_MISSILE, 0);
        // A gift whose challenge is already done starts with completed true, so a later
        // FinishRecording clears the saved progress.
        completed = currentGift.ChallengeComplete();
    }

    public void ResetRun() {
        // Stopping by name before starting keeps only one RecordRun loop alive. Unity stops a
        // coroutine by string only if it was started by string, which is why both calls use the
        // name.
        StopCoroutine("RecordRun");
        completed = currentGift.ChallengeComplete();
        if (!currentGift.ChallengeComplete() && currentGift.ChallengeReady()) {
            recording = true;
            StartCoroutine("RecordRun");
        } else {
            recording = false;
        }
    }

    public void FinishRecording() {
        // On completion the saved progress is reset to 0 for the next challenge. Otherwise the
        // current counts are saved so SetGift can resume them later.
        if (completed) {
            currentGift.challenge.completed = true;
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_DIST, 0);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_COINS, 0);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_PENGUINS, 0);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_PROTESTORS, 0);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_BOUNCE, 0);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_BIRDS, 0);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_TPM, 0);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_EAGLE, 0);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_POWER, 0);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_MISSILE, 0);
        } else {
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_DIST, distance);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_COINS, coinCount);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_PENGUINS, penguinCount);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_PROTESTORS, protestorCount);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_BIRDS, birdCount);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_BOUNCE, bounceCount);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_TPM, tpmCount);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_EAGLE, eagleCount);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_POWER, powerCount);
            PlayerPrefs.SetInt(GameConstants.PREF_CHALLENGE_CUR_MISSILE, missileCount);
        }
        // Persists the gift, including the challenge completed flag set above.
        currentGift.Save();
    }

    IEnumerator RecordRun() {
        // Waits one frame, so the first check runs on the frame after ResetRun.
        yield return null;
        // The saved distance from earlier runs is read once, and this run's distance is added on
        // top of it each frame.
        int lastDist = PlayerPrefs.GetInt(GameConstants.PREF_CHALLENGE_CUR_DIST, 0);
        while (recording) {
            if (currentGift.ChallengeReady()) {
                // Counters only advance through the event methods below; this loop only compares
                // them with the target. Counters are not reset here, so counts from earlier runs
                // in this session carry over.
                switch (currentGift.challenge.type) {
                    case ChallengeType.None:
                        completed = true;
                        break;
                    case ChallengeType.Distance:
                        // Example: 300 saved plus 250 this run gives 550; with an amount of 500
                        // that is more than the target, so the challenge completes and distance is
                        // clamped to 500.
                        distance = BabySeal.instance.GetDistance() + lastDist;
                        // Distance completes only when it goes past the amount, while the counters
                        // below complete when they reach it.
                        if (distance > currentGift.challenge.amount) {
                            completed = true;
                            distance = currentGift.challenge.amount;
                        }
                        break;
                    case ChallengeType.Bounce:
                        // The counter is clamped every frame, so extra events that arrive before
                        // FinishRecording never push it above the amount. Example: with an amount
                        // of 10, a count of 12 becomes 10.
                        if (bounceCount >= currentGift.challenge.amount) {
                            completed = true;
                            bounceCount = currentGift.challenge.amount;
                        }
                        break;
                    case ChallengeType.Penguin:
                        if (penguinCount >= currentGift.challenge.amount) {
                            completed = true;
                            penguinCount = currentGift.challenge.amount;
                        }
                        break;
                    case ChallengeType.PoacherTransform:
                        if (protestorCount >= currentGift.challenge.amount) {
                            completed = true;
                            protestorCount = currentGift.challenge.amount;
                        }
                        break;
                    case ChallengeType.Birds:
                        if (birdCount >= currentGift.challenge.amount) {
                            completed = true;
                            birdCount = currentGift.challenge.amount;
                        }
                        break;
                    case ChallengeType.TPM:
                        if (tpmCount >= currentGift.challenge.amount) {
                            completed = true;
                            tpmCount = currentGift.challenge.amount;
                        }
                        break;
                    case ChallengeType.Coins:
                        if (coinCount >= currentGift.challenge.amount) {
                            completed = true;
                            coinCount = currentGift.challenge.amount;
                        }
                        break;
                    case ChallengeType.Eagle:
                        if (eagleCount >= currentGift.challenge.amount) {
                            completed = true;
                            eagleCount = currentGift.challenge.amount;
                        }
                        break;
                    case ChallengeType.Power:
                        if (powerCount >= currentGift.challenge.amount) {
                            completed = true;
                            powerCount = currentGift.challenge.amount;
                        }
                        break;
                    case ChallengeType.Missile:
                        if (missileCount >= currentGift.challenge.amount) {
                            completed = true;
                            missileCount = currentGift.challenge.amount;
                        }
                        break;
                    default:
                        // Unknown challenge types count as complete at once, like None.
                        completed = true;
                        break;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Adds quantity rather than 1, so one event can count several coins. Like the other counters,
    /// it does nothing unless recording is on and a matching challenge exists that the challenge
    /// object does not yet mark as completed.
    /// </summary>
    public void CollectCoin(int quantity = 1) {
        if (!recording) {
            return;
        }
        // The challenge completed flag is only set in FinishRecording, so this check does not stop
        // counting during the run in which the target is reached; RecordRun's clamp covers that.
        if (currentGift.challenge == null || currentGift.challenge.type != ChallengeType.Coins || currentGift.challenge.completed) {
            return;
        }
        coinCount += quantity;
    }

    public void BounceOffGround() {
        if (!recording) {
            return;
        }
        if (currentGift.challenge == null || currentGift.challenge.type != ChallengeType.Bounce || currentGift.challenge.completed) {
            return;
        }
        bounceCount++;
    }

    public void HitPenguin() {
        if (!recording) {
            return;
        }
        if (currentGift.challenge == null || currentGift.challenge.type != ChallengeType.Penguin || currentGift.challenge.completed) {
            return;
        }
        penguinCount++;
    }

    public void TransformProtestor() {
        if (!recording) {
            return;
        }
        if (currentGift.challenge == null || currentGift.challenge.type != ChallengeType.PoacherTransform || currentGift.challenge.completed) {
            return;
        }
        protestorCount++;
    }

    public void HitBird() {
        if (!recording) {
            return;
        }
        if (currentGift.challenge == null || currentGift.challenge.type != ChallengeType.Birds || currentGift.challenge.completed) {
            return;
        }
        birdCount++;
    }

    /// <summary>
    /// Any character hit adds one to the TPM count; the character argument does not change the
    /// result.
    /// </summary>
    public void HitCharacter(ObstacleType character) {
        if (!recording) {
            return;
        }
        if (currentGift.challenge == null || currentGift.challenge.type != ChallengeType.TPM || currentGift.challenge.completed) {
            return;
        }
        tpmCount++;
    }

    public void HitEagle() {
        if (!recording) {
            return;
        }
        if (currentGift.challenge == null || currentGift.challenge.type != ChallengeType.Eagle || currentGift.challenge.completed) {
            return;
        }
        eagleCount++;
    }

    public void MaxPower() {
        if (!recording) {
            return;
        }
        if (currentGift.challenge == null || currentGift.challenge.type != ChallengeType.Power || currentGift.challenge.completed) {
            return;
        }
        powerCount++;
    }

    public void RideMissile() {
        if (!recording) {
            return;
        }
        if (currentGift.challenge == null || currentGift.challenge.type != ChallengeType.Missile || currentGift.challenge.completed) {
            return;
        }
        missileCount++;
    }

    /// <summary>
    /// If the gift has no challenge, a gift is loaded with Gift.Load and passed through SetGift,
    /// which also reloads every saved count from PlayerPrefs.
    /// </summary>
    public Challenge GetCurrentChallenge() {
        if (currentGift.challenge == null) {
            SetGift(Gift.Load());
        }
        return currentGift.challenge;
    }

    /// <summary>
    /// Returns the value of the counter that matches the challenge type; for None or any other type
    /// it returns 0. The value is clamped to the amount once RecordRun has seen it reach the
    /// target.
    /// </summary>
    public int GetCurrentProgress() {
        switch (currentGift.challenge.type) {
            case ChallengeType.Distance:
                return distance;
            case ChallengeType.Bounce:
                return bounceCount;
            case ChallengeType.Penguin:
                return penguinCount;
            case ChallengeType.PoacherTransform:
                return protestorCount;
            case ChallengeType.Birds:
                return birdCount;
            case ChallengeType.TPM:
                return tpmCount;
            case ChallengeType.Coins:
                return coinCount;
            case ChallengeType.Eagle:
                return eagleCount;
            case ChallengeType.Power:
                return powerCount;
            case ChallengeType.Missile:
                return missileCount;
        }
        return 0;
    }
}
