/*
 * Keeps the player's lasting progress in memory and mirrors it to PlayerPrefs: coins and boost
 * power in Vitals, lifetime counters in GameStats, upgrade levels, and the owned and equipped
 * clubs and seals. The PlayerInventory singleton first builds type-to-name dictionaries from its
 * inspector arrays in Awake. LoadPlayerStats then creates one Upgrade, Club and Seal record per
 * info entry, and each record reads its own prefs keys built from its name. Gameplay and UI change
 * these records through getters and mutators, and the values are flushed to disk only by
 * SavePlayerInventory, which runs on pause, on quit and during first-time setup. It also limits
 * rewarded videos and interstitial ads using times stored in prefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Spendable coins and the boost meter. The constructor seeds GameConstants start values, but
/// LoadPlayerStats calls Load right after construction, and Load overwrites both fields with stored
/// values or its own fallbacks.
/// </summary>
[System.Serializable]
public class Vitals
{
    public int coins;
    public float lightsPower;

    public Vitals()
    {
        coins = GameConstants.START_COINS;
        lightsPower = GameConstants.START_NORTHERN_LIGHTS;
    }

    /// <summary>
    /// SetInt and SetFloat only change PlayerPrefs in memory; the values reach disk when
    /// PlayerPrefs.Save runs, as it does at the end of SavePlayerInventory.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt(GameConstants.PREF_COINS, coins);
        PlayerPrefs.SetFloat(GameConstants.PREF_LIGHTS, lightsPower);
    }

    /// <summary>
    /// The fallbacks apply when a key is absent. On a fresh install this gives 0 coins and 50
    /// power, and the new-user path in LoadPlayerStats then replaces the power with half of
    /// MAX_NORTHERN_LIGHTS.
    /// </summary>
    public void Load()
    {
        coins = PlayerPrefs.GetInt(GameConstants.PREF_COINS, 0);
        lightsPower = PlayerPrefs.GetFloat(GameConstants.PREF_LIGHTS, 50f);
    }
}

/// <summary>
/// Lifetime counters, each stored under its own GameConstants key. They only grow through the
/// PlayerInventory adders, except bestDistance, which SetNewBestDistance overwrites.
/// </summary>
[System.Serializable]
public class GameStats
{
    public int totalDistance;
    public int bestDistance;
    public int bestHeight;
    public int totalCoins;
    public int totalSnowmen;
    public int timesLaunched;
    public int timesBounced;
    public int timesFlamed;
    public int timesNetted;
    public int timesContacted;

    public GameStats()
    {
        totalDistance = 0;
        bestDistance = 0;
        bestHeight = 0;
        totalCoins = 0;
        totalSnowmen = 0;
        timesLaunched = 0;
        timesBounced = 0;
        timesFlamed = 0;
        timesNetted = 0;
        timesContacted = 0;
    }

    public void Save()
    {
        PlayerPrefs.SetInt(GameConstants.PREF_TOTAL_DIST, totalDistance);
        PlayerPrefs.SetInt(GameConstants.PREF_BEST_DIST, bestDistance);
        PlayerPrefs.SetInt(GameConstants.PREF_BEST_HEIGHT, bestHeight);
        PlayerPrefs.SetInt(GameConstants.PREF_TOTAL_COINS, totalCoins);
        PlayerPrefs.SetInt(GameConstants.PREF_TOTAL_SNOWMEN, totalSnowmen);
        PlayerPrefs.SetInt(GameConstants.PREF_TIMES_LAUNCHED, timesLaunched);
        PlayerPrefs.SetInt(GameConstants.PREF_TIMES_BOUNCED, timesBounced);
        PlayerPrefs.SetInt(GameConstants.PREF_TIMES_FLAMED, timesFlamed);
        PlayerPrefs.SetInt(GameConstants.PREF_TIMES_NETTED, timesNetted);
        PlayerPrefs.SetInt(GameConstants.PREF_TIMES_CONTACTED, timesContacted);
    }

    /// <summary>
    /// A missing key reads as 0, which matches the constructor, so a never-saved stat and a reset
    /// stat look the same.
    /// </summary>
    public void Load()
    {
        totalDistance = PlayerPrefs.GetInt(GameConstants.PREF_TOTAL_DIST, 0);
        bestDistance = PlayerPrefs.GetInt(GameConstants.PREF_BEST_DIST, 0);
        bestHeight = PlayerPrefs.GetInt(GameConstants.PREF_BEST_HEIGHT, 0);
        totalCoins = PlayerPrefs.GetInt(GameConstants.PREF_TOTAL_COINS, 0);
        totalSnowmen = PlayerPrefs.GetInt(GameConstants.PREF_TOTAL_SNOWMEN, 0);
        timesLaunched = PlayerPrefs.GetInt(GameConstants.PREF_TIMES_LAUNCHED, 0);
        timesBounced = PlayerPrefs.GetInt(GameConstants.PREF_TIMES_BOUNCED, 0);
        timesFlamed = PlayerPrefs.GetInt(GameConstants.PREF_TIMES_FLAMED, 0);
        timesNetted = PlayerPrefs.GetInt(GameConstants.PREF_TIMES_NETTED, 0);
        timesContacted = PlayerPrefs.GetInt(GameConstants.PREF_TIMES_CONTACTED, 0);
    }
}

/// <summary>
/// The purchased level of one upgrade, stored under its name followed by "_Ugd".
/// </summary>
[System.Serializable]
public class Upgrade
{
    public string name;
    public int upgradeLevel;

    public Upgrade()
    {
        name = string.Empty;
        upgradeLevel = 0;
    }

    /// <summary>
    /// The key is built from name, so Load must have set the name first; otherwise the level is
    /// written under a key no upgrade reads.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt(name + "_Ugd", upgradeLevel);
    }

    /// <summary>
    /// The name is assigned before the read because the key depends on it. A missing key gives
    /// level 0.
    /// </summary>
    public void Load(string upgradeName)
    {
        name = upgradeName;
        upgradeLevel = PlayerPrefs.GetInt(name + "_Ugd", 0);
    }

    /// <summary>
    /// Increments the level and then caps it at the max from the singleton, which is the upgrade's
    /// price count minus one. For example, with 6 prices the max is 5, so a call at level 5 goes to
    /// 6 and is clamped back to 5. PlayerInventory.instance must already be set.
    /// </summary>
    public void IncreaseUpgrade()
    {
        upgradeLevel++;
        upgradeLevel = Mathf.Min(upgradeLevel, PlayerInventory.instance.GetMaxUpgradeLevelByName(name));
    }
}

/// <summary>
/// Ownership state of one club. LoadPlayerStats copies condition and unlockAmount in from the
/// matching ClubInfo; these two fields are never written to prefs.
/// </summary>
[System.Serializable]
public class Club
{
    public string name;
    public bool isUnlocked;
    public bool isPurchased;
    public bool isEquipped;
    public bool hasViewedUnlocked;
    public UnlockCondition condition;
    public int unlockAmount;

    public Club()
    {
        isUnlocked = false;
        isPurchased = false;
        isEquipped = false;
        hasViewedUnlocked = false;
    }

    /// <summary>
    /// Only the three flags are persisted, as 1 or 0 under the name plus a suffix. isUnlocked is
    /// not stored and is rebuilt on every Load.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt(name + GameConstants.PREF_PURCHASED, isPurchased ? 1 : 0);
        PlayerPrefs.SetInt(name + GameConstants.PREF_EQUIPPED, isEquipped ? 1 : 0);
        PlayerPrefs.SetInt(name + GameConstants.PREF_UNLOCKED, hasViewedUnlocked ? 1 : 0);
    }

    /// <summary>
    /// Any stored value other than 1 reads as false. After the reads, isUnlocked and
    /// hasViewedUnlocked are both set to true whatever was stored, so every loaded club counts as
    /// unlocked and already viewed.
    /// </summary>
    public void Load(string clubName, bool checkUnlock = true)
    {
        name = clubName;
        isPurchased = PlayerPrefs.GetInt(name + GameConstants.PREF_PURCHASED, 0) == 1;
        isEquipped = PlayerPrefs.GetInt(name + GameConstants.PREF_EQUIPPED, 0) == 1;
        hasViewedUnlocked = PlayerPrefs.GetInt(name + GameConstants.PREF_UNLOCKED, 0) == 1;

		isUnlocked = true;
		hasViewedUnlocked = true;
    }

    /// <summary>
    /// Returns true if it has just updated to unlocked
    /// </summary>
    public bool RecheckUnlock()
    {
        // Returns true only on a change from locked to unlocked. Because CheckUnlock returns true,
        // a club still locked unlocks on its first recheck, and a club that went through Load is
        // already unlocked and returns false.
        if (!isUnlocked && CheckUnlock())
        {
            isUnlocked = CheckUnlock();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true for every club; condition and unlockAmount are not read here.
    /// </summary>
    private bool CheckUnlock()
    {
        return true;
    }
}

/// <summary>
/// Same layout, key scheme and flag handling as Club, applied to seals.
/// </summary>
[System.Serializable]
public class Seal
{
    public string name;
    public bool isUnlocked;
    public bool isPurchased;
    public bool isEquipped;
    public bool hasViewedUnlocked;
    public UnlockCondition condition;
    public int unlockAmount;

    public Seal()
    {
        isUnlocked = false;
        isPurchased = false;
        isEquipped = false;
        hasViewedUnlocked = false;
    }

    public void Save()
    {
        PlayerPrefs.SetInt(name + GameConstants.PREF_PURCHASED, isPurchased ? 1 : 0);
        PlayerPrefs.SetInt(name + GameConstants.PREF_EQUIPPED, isEquipped ? 1 : 0);
        PlayerPrefs.SetInt(name + GameConstants.PREF_UNLOCKED, hasViewedUnlocked ? 1 : 0);
    }

    /// <summary>
    /// When checkUnlock is true, CheckUnlock runs first, but its result is replaced on the next
    /// lines: every loaded seal ends with isUnlocked and hasViewedUnlocked set to true.
    /// </summary>
    public void Load(string sealName, bool checkUnlock = true)
    {
        name = sealName;
        isPurchased = PlayerPrefs.GetInt(name + GameConstants.PREF_PURCHASED, 0) == 1;
        isEquipped = PlayerPrefs.GetInt(name + GameConstants.PREF_EQUIPPED, 0) == 1;
        hasViewedUnlocked = PlayerPrefs.GetInt(name + GameConstants.PREF_UNLOCKED, 0) == 1;

        if (checkUnlock)
        {
            isUnlocked = CheckUnlock();
        }

		isUnlocked = true;
		hasViewedUnlocked = true;
    }

    /// <summary>
    /// Returns true if it has just updated to unlocked
    /// </summary>
    public bool RecheckUnlock()
    {
        // Same rule as Club.RecheckUnlock: true only when a still-locked seal turns unlocked, and
        // CheckUnlock returns true.
        if (!isUnlocked && CheckUnlock())
        {
            isUnlocked = CheckUnlock();
            return true;
        }
        return false;
    }

    private bool CheckUnlock()
    {
        return true;
    }
}

/// <summary>
/// A queued notice for one newly unlocked item. The two flags say whether name refers to a club or
/// a seal; CheckForNewUnlocks always sets exactly one of them.
/// </summary>
public class Unlock
{
    public bool isClub;
    public bool isSeal;
    public string name;

    public Unlock(string unlockName, bool club, bool seal)
    {
        name = unlockName;
        isClub = club;
        isSeal = seal;
    }
}


/// <summary>
/// Scene singleton that owns the live inventory. Other scripts reach it through instance, which is
/// set in Awake, so using it before Awake runs gives null. Changes stay in memory until
/// SavePlayerInventory.
/// </summary>
public class PlayerInventory :  MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake with no duplicate check, so the last PlayerInventory to wake wins.
	/// </summary>
	public static PlayerInventory instance;
	
	/// <summary>
	/// These records are created in LoadPlayerStats and stay null until Awake has run.
	/// </summary>
	private Vitals currentVitals;
	private GameStats currentGameStats;
	private List<Club> currentClubs;
	private List<Seal> currentSeals;
	private List<Upgrade> curUpgrades;
	
	/// <summary>
	/// Inspector arrays whose entries decide which records LoadPlayerStats creates and which names
	/// the dictionaries map.
	/// </summary>
	public SealInfo[] sealInfoPrefabs;
	public ClubInfo[] clubInfoPrefabs;
	public UpgradeInfo[] upgradeInfoPrefabs;
	public StoreItemInfo[] itemInfoPrefabs;
	
	/// <summary>
	/// Type-to-name maps filled in Awake. When two infos share a type, the first entry wins.
	/// </summary>
	private Dictionary<SealType, string> sealNameDict = new Dictionary<SealType, string>();
	private Dictionary<ClubType, string> clubNameDict = new Dictionary<ClubType, string>();
	private Dictionary<UpgradeItemType, string> upgradeNameDict = new Dictionary<UpgradeItemType, string>();
	
	/// <summary>
	/// Shared queue of new unlocks. CheckForNewUnlocks appends to it and RemoveUnlock takes entries
	/// out.
	/// </summary>
	public List<Unlock> currentUnlocks = new List<Unlock>(); 
	
	/// <summary>
	/// Coins picked up in the current run. CollectCoin raises this counter and leaves the banked
	/// coins in currentVitals unchanged.
	/// </summary>
	public int currentCollectedCoins;
	private string currentClubName;
	private string currentSealName;
	
	public PhysicMaterial groundPhysicsMaterial;
	
	/// <summary>
	/// Per-session flag kept only in memory, so it is false again after every app launch.
	/// </summary>
	private bool _watchedAd = false;
	
	/// <summary>
	/// The dictionaries must be filled before LoadPlayerStats runs, because its new-user setup and
	/// its final lookups resolve records through NameForClubType and NameForSealType.
	/// </summary>
	private void Awake(){
		PlayerInventory.instance = this;
		foreach (SealInfo info in sealInfoPrefabs) {
			// The ContainsKey guard avoids the ArgumentException that Dictionary.Add throws on a
			// duplicate key.
			if (!sealNameDict.ContainsKey(info.sealType)) {
				sealNameDict.Add(info.sealType, info.sealName);	
			}
		}
		
		foreach (ClubInfo info in clubInfoPrefabs) {
			if (!clubNameDict.ContainsKey(info.clubType)) {
				clubNameDict.Add(info.clubType, info.clubName);	
			}
		}	
		
		foreach (UpgradeInfo info in upgradeInfoPrefabs) {
			if (!upgradeNameDict.ContainsKey(info.upgradeType)) {
				upgradeNameDict.Add(info.upgradeType, info.upgradeName);	
			}
		}	
		
		LoadPlayerStats();
	}
	
	
	private void Start()
	{
		// The subscription is added in Start and removed in OnDestroy.
		BrinerexVideoManager.videoCompleted += OnVideoFinished;
		// Clears the daily video counter at startup if its day has passed, so IsTimeToShowAdButton
		// sees a fresh limit.
		CheckDate();
	}
	
	private void OnDestroy()
	{
		BrinerexVideoManager.videoCompleted -= OnVideoFinished;
	}
	
	/// <summary>
	/// DeleteAll also removes the setup flag, the tutorial flags and the no-ads flag.
	/// LoadPlayerStats therefore takes the new-user path and writes fresh defaults, and the equip
	/// calls then push the starter atlases to the characters.
	/// </summary>
	public void ResetInventory() {
		PlayerPrefs.DeleteAll();
		LoadPlayerStats();
		EquipSeal(SealType.LikesToFeel);
		EquipClub(ClubType.Club);
		SoundManager.instance.Refresh();
	}
	
	/// <summary>
	/// Deletes every tutorial pref plus the three gesture keys and the controls tutorial key.
	/// RestartTutorial deletes only the tutorial prefs.
	/// </summary>
	public void ResetTutorial() {
		foreach (Tutorial tutorial in GameConstants.tutorials.Values) {
			PlayerPrefs.DeleteKey(tutorial.pref);
		}
		PlayerPrefs.DeleteKey("has_tapped");
		PlayerPrefs.DeleteKey("has_swiped");
		PlayerPrefs.DeleteKey("has_stopped");	
		PlayerPrefs.DeleteKey(GameConstants.PREF_CONTROLS_TUTORIAL);
	}
	
	/// <summary>
	/// Maps a pickup to its handler; any other collectable type does nothing here.
	/// </summary>
	public void Collect(CollectableType type) {
		switch (type) {
		case CollectableType.Coin:
			CollectCoin (1);
			break;
		case CollectableType.Power:
			CollectBoostPowerup ();
			break;
		}
	}

	/// <summary>
	/// The stored value is a DateTime.ToBinary result saved as a string. Once today's calendar date
	/// is later than the stored date, both the date and the counter are cleared to start a new
	/// daily window. For example, a window anchored at 23:50 is cleared by a check at 00:05 the
	/// next day, even though only 15 minutes have passed.
	/// </summary>
	public void CheckDate() {
		if (PlayerPrefs.HasKey(GameConstants.PREF_DAILY_VIDEO_DATE)){			
			long dBinary = Convert.ToInt64(PlayerPrefs.GetString(GameConstants.PREF_DAILY_VIDEO_DATE));
			DateTime d = DateTime.FromBinary(dBinary);	
			if(DateTime.Now.Date > d.Date)
				{
					PlayerPrefs.DeleteKey(GameConstants.PREF_DAILY_VIDEO_DATE);
					PlayerPrefs.DeleteKey(GameConstants.PREF_DAILY_VIDEO_AMOUNT);
				}				
		}	
	}
	
	/// <summary>
	/// Order matters here. CheckDate runs first so an expired window is cleared before this video
	/// is counted. The date is written only when absent, so each window is anchored on its first
	/// video. EarnCoins then adds the reward to both the bank and the lifetime total.
	/// </summary>
	public void OnVideoFinished(){
		BabySealControls.instance.watchAdButton.SetActive(false);
		_watchedAd = true;
		CheckDate();
		
		int curAmt = PlayerPrefs.GetInt(GameConstants.PREF_DAILY_VIDEO_AMOUNT, 0);
		PlayerPrefs.SetInt(GameConstants.PREF_DAILY_VIDEO_AMOUNT, curAmt + 1);
		
		if (!PlayerPrefs.HasKey(GameConstants.PREF_DAILY_VIDEO_DATE)){	// save reset date if not set yet
			PlayerPrefs.SetString(GameConstants.PREF_DAILY_VIDEO_DATE, DateTime.Now.ToBinary().ToString());
		}
		
		instance.EarnCoins(GameConstants.videoRewardAmount);
		Dialog.instance.ShowRewarded("Bonus Coins", GameConstants.videoRewardAmount.ToString());
		BabySealHud.instance.UpdateCoinLabel(false);
	}
	
	public bool WatchedAd()
	{
		return _watchedAd;
	}
	
	public void ResetWatchedAd()
	{
		_watchedAd = false;
	}
	
	/// <summary>
	/// Checks four gates in order and returns false at the first one that fails, logging the
	/// reason: the ad manager exists, a video is loaded, no video was watched this session, and
	/// fewer than 10 videos were counted in the current daily window.
	/// </summary>
	public bool IsTimeToShowAdButton()
	{
		if(TelmeTraManager.Instance == null){ 		// bad ad manager
			Debug.LogError ("RewardedVideo - TelmeTraManager instance is null");
			return false;
		}
		
		if(!TelmeTraManager.Instance.IsVideoAvailable()){		// if video not yet available
			Debug.LogError ("RewardedVideo - Video is not currently available");
			return false;
		}
	
		if(_watchedAd){		// if already watched ad this session
			Debug.LogError ("RewardedVideo - Already watched video this session");
			return false;
		}
		
		// The counter is cleared only by CheckDate, so the limit of 10 applies per calendar day
		// counted from the first rewarded video.
		if (PlayerPrefs.GetInt(GameConstants.PREF_DAILY_VIDEO_AMOUNT, 0) >= 10){	// if given out too many recently
			Debug.LogError ("RewardedVideo - Daily Video limit reached");
			return false;	
		}
	
		return true;
	}
	
	/// <summary>
	/// The key holds the earliest time the next interstitial may show. On the very first call it is
	/// missing, so the call stores the current time and returns false. Later calls need a loaded ad
	/// and a current time at or after the stored one.
	/// </summary>
	public bool IsTimeToShowInterstitial(){ 		// if hasn't been enough time since last ad
		if(!PlayerPrefs.HasKey(GameConstants.PREF_INTERSTITIAL_AD_TIME)){
			Debug.LogError("Did not play interstitial: Did not find interstitial time key, setting it to now");
			PlayerPrefs.SetString(GameConstants.PREF_INTERSTITIAL_AD_TIME, DateTime.Now.ToBinary().ToString());
			return false;
		}
		
		if(!TelmeTraManager.Instance.HasInterstitial()){ 		// if no interstitial ad is yet ready
			Debug.LogError("Did not play interstitial: Interstitial is not yet ready");
			return false;
		}
		
		long adTime = Convert.ToInt64(PlayerPrefs.GetString(GameConstants.PREF_INTERSTITIAL_AD_TIME));
		DateTime date = DateTime.FromBinary(adTime);
		// A negative Compare result means the current time is still earlier than the allowed time.
		if(DateTime.Compare(DateTime.Now, date)<0){	// if not yet in the future
			Debug.LogError("Did not play interstitial: Not long enough between ads");
		 	return false;
		}
	
		return true;
	}
	
	/// <summary>
	/// After the checks pass, it stores the next allowed time before showing the ad. For example,
	/// an ad shown at time T blocks further interstitials until T plus 4 minutes.
	/// </summary>
	public void TryInterstitial(){
		if(!IsTimeToShowInterstitial()){
			return;
		}
			
		DateTime timeToShowAd = DateTime.Now.AddMinutes(4);
		PlayerPrefs.SetString(GameConstants.PREF_INTERSTITIAL_AD_TIME, timeToShowAd.ToBinary().ToString());
		TelmeTraManager.Instance.ShowInterstitial();
	}
	
	/// <summary>
	/// Both names are cached by LoadPlayerStats and updated by EquipSeal and EquipClub.
	/// </summary>
	public string GetSealName() {
		return currentSealName;
	}
	
	public string GetClubName() {
		return currentClubName;
	}
	
	// NORTHERN LIGHTS
	
	private void UseBoost(float amount) {
		// Subtracts and then clamps to the range 0 to the current capacity. The capacity depends
		// on the Capacity upgrade level, so the same stored power can be clamped to a different
		// limit after an upgrade.
		currentVitals.lightsPower -= amount;
		currentVitals.lightsPower = Mathf.Clamp(currentVitals.lightsPower, 0, GetBoostCapacity());
	}
	
	private void GainBoost(float amount) {
		currentVitals.lightsPower += amount;
		currentVitals.lightsPower = Mathf.Clamp(currentVitals.lightsPower, 0, GetBoostCapacity());
	}
	
	/// <summary>
	/// The threshold of 100 is an absolute amount and does not scale with GetBoostCapacity.
	/// </summary>
	public bool HasBoostPower() {
		return currentVitals.lightsPower >= 100;
	}
	
	public float GetBoostPower() {
		return currentVitals.lightsPower;
	}
	
	/// <summary>
	/// Flashes the screen, drains by the fixed consume rate, and redraws the meter.
	/// </summary>
	public void ConsumeBoostPower() {
		NorthernLightsFlasher.instance.Flash();
		UseBoost(GameConstants.northernLightsConsumeRate);
		BabySealHud.instance.UpdateNorthernLights(currentVitals.lightsPower, true);
	}
	
	public void ConstantGainBoostPower(){
		GainBoost(GameConstants.northernLightsAlwaysRefillRate);	
		BabySealHud.instance.UpdateNorthernLights(currentVitals.lightsPower, true);
	}
	
	public void GainBoostPower() {
		GainBoost(GameConstants.northernLightsRefillRate);
		BabySealHud.instance.UpdateNorthernLights(currentVitals.lightsPower, true);
	}
	
	/// <summary>
	/// Flashes only for positive amounts. A negative amount still goes to GainBoost, where it
	/// lowers the power and is clamped at 0.
	/// </summary>
	public void GainBoostPower(int refillAmt){
		if(refillAmt>0){
			NorthernLightsFlasher.instance.Flash();
		}
		GainBoost(refillAmt);
		BabySealHud.instance.UpdateNorthernLights(currentVitals.lightsPower, true);
	}
	
	/// <summary>
	/// Raises the power to a floor and never lowers it. For example, with a capacity of 200 and a
	/// start percent of 0.25, any power below 50 is set to 50, and 80 stays 80.
	/// </summary>
	public void SetMinBoostPower(){
		if(GetBoostPower() < GameConstants.northernLightsStartPercent * GetBoostCapacity()){
			currentVitals.lightsPower = GameConstants.northernLightsStartPercent * GetBoostCapacity();
			BabySealHud.instance.UpdateNorthernLights(currentVitals.lightsPower, true);	
		}
	}
	
	/// <summary>
	/// Tops the meter up to full capacity; it is a no-op when the meter is already full.
	/// </summary>
	public void SetMaxBoostPower(){
		if(GetBoostPower() < GetBoostCapacity()){
			currentVitals.lightsPower = GetBoostCapacity();
			BabySealHud.instance.UpdateNorthernLights(currentVitals.lightsPower, true);	
		}
	}
	
	/// <summary>
	/// The same gain path as the other refills, but it passes false to the HUD update and does not
	/// flash.
	/// </summary>
	public void CollectBoostPowerup() {
		GainBoost(GameConstants.northernLightsPowerupAmount);
		BabySealHud.instance.UpdateNorthernLights(currentVitals.lightsPower, false);
	}
	
	/// <summary>
	/// The base maximum scaled by the Capacity upgrade modifier. For example, a base of 100 with a
	/// modifier of 1.5 gives a capacity of 150.
	/// </summary>
	public float GetBoostCapacity() {
		return GameConstants.MAX_NORTHERN_LIGHTS * GetLightsCapacityModifier();
	}
	
	// COINS
	
	public bool HasEnoughCoins(int amount) {
		return currentVitals.coins >= amount;
	}
	
	public int GetCoinCount() {
		return currentVitals.coins;
	}
	
	/// <summary>
	/// Adds exactly one coin to the run counter whatever count is; count only goes to the currency
	/// tracking call. The banked balance is not changed.
	/// </summary>
	public void CollectCoin(int count = 1) {
		AddCoinToCurrentCollected();
		
		BabySealHud.instance.UpdateCoinLabel(true);
		BabySealHud.instance.collectionPopup.Collect();
		
		YerdyHandler.Instance.EarnCurrency(count);
	}
	
	/// <summary>
	/// Adds to the spendable balance and to the lifetime total in the same call.
	/// </summary>
	public void EarnCoins(int amount) {
		currentVitals.coins += amount;
		AddCoinToTotal (amount);
		
		YerdyHandler.Instance.EarnCurrency(amount);
	}
	
	public void SpendCoins(int amount) {
		// No balance check is made here; HasEnoughCoins is the separate check. The deduction can
		// take coins below zero.
		currentVitals.coins -= amount;
		// When no upgrade is affordable any more, the badge-viewed key is deleted so the badge
		// state starts over.
		if (!HasPurchasableUpgrades()) {
			PlayerPrefs.DeleteKey("has_viewed_badge");
		}
	}
	
	public int GetCurrentCollectedCoins() {
		return currentCollectedCoins;
	}
	
	public float GetCurrentCoinMultiplier() {
		return GetCoinValueModifier();
	}
	
	public void AddCoinToCurrentCollected() {
		currentCollectedCoins ++;
	}
	
	public void ResetCurrentCollectedCoins() {
		currentCollectedCoins = 0;
		BabySealHud.instance.UpdateCoinLabel(false);
	}
	
	/* UNLOCKS/CHALLENGE */
	
	public bool ShouldShowChallengePanel() {
		// Returns false when there is no challenge. Otherwise it returns true in two cases: the
		// challenge is ready but not complete, or it is complete but its unlock has not been
		// displayed yet.
		Gift gift = Gift.Load();	
		if(gift.IsNoChallenge()){
			return false;
		}
		
		if ((gift.ChallengeReady() && !gift.ChallengeComplete()) || (gift.ChallengeComplete() && !gift.hasDisplayedUnlock)) {
			return true;
		}
		return false;
	}
	
	/* TOTAL STATS */
	
	public int GetTotalCoinsCollected() {
		return currentGameStats.totalCoins;
	}
	
	/// <summary>
	/// AddCoinsToTotal and AddCoinToTotal do the same thing; the second only adds a default amount
	/// of 1.
	/// </summary>
	public void AddCoinsToTotal(int amount) {
		currentGameStats.totalCoins += amount;
	}
	
	public void AddCoinToTotal(int amount = 1) {
		currentGameStats.totalCoins += amount;
	}
	
	public int GetBestHeight() {
		return currentGameStats.bestHeight;
	}
	
	public void CheckBestHeight(int height) {
		// Keeps the highest height seen; equal or lower heights are ignored.
		if (height > currentGameStats.bestHeight) {
			currentGameStats.bestHeight = height;
		}
	}
	
	public int GetBestDistance() {
		return currentGameStats.bestDistance;
	}
	
	public void SetNewBestDistance(int distance) {
		// Overwrites the best distance with no comparison and updates the HUD label.
		currentGameStats.bestDistance = distance;
		BabySealHud.instance.UpdateBestLabel(distance);
	}
	
	public int GetTotalDistance() {
		return currentGameStats.totalDistance;
	}
	
	public void AddToTotalDistance(int distance) {
		currentGameStats.totalDistance += distance;
	}
	
	public int GetTotalSnowmenDestroyed() {
		return currentGameStats.totalSnowmen;
	}
	
	public void AddDestroyedSnowmanToTotal() {
		currentGameStats.totalSnowmen ++;
	}
	
	public int GetTimesLaunched() {
		return currentGameStats.timesLaunched;
	}
	
	public void AddLaunchToTotal() {
		currentGameStats.timesLaunched ++;
	}
	
	public int GetTimesBounced() {
		return currentGameStats.timesBounced;
	}
	
	public void AddBounceToTotal() {
		currentGameStats.timesBounced ++;
	}
	
	public int GetTimesFlamed() {
		return currentGameStats.timesFlamed;
	}
	
	public void AddFlameToTotal() {
		currentGameStats.timesFlamed ++;
	}

	public int GetTimesNetted() {
		return currentGameStats.timesNetted;
	}
	
	public void AddNetToTotal() {
		currentGameStats.timesNetted ++;
	}
	
	public int GetTotalContacts() {
		return currentGameStats.timesContacted;
	}
	
	public void AddContactToTotal() {
		currentGameStats.timesContacted ++;
	}
	
	/* COSMETICS */

	public int GetCompletionPercent() {
		// Each seal and each club counts 1 when purchased, and each upgrade adds its level divided
		// by 5. The total is the number of items, and the result is rounded up. For example, 1
		// purchased seal, 1 unpurchased club and 1 upgrade at level 0 give 100 × 1 / 3 = 33.3,
		// which rounds up to 34.
		float total = (currentSeals.Count + currentClubs.Count + curUpgrades.Count); 
		float current = 0;
		foreach (Seal seal in currentSeals) {
			if (seal.isPurchased) {
				current ++;
			}
		}
		foreach (Club club in currentClubs) {
			if (club.isPurchased) {
				current ++;
			}
		}
		foreach (Upgrade up in curUpgrades) {
			// The divisor 5 is fixed, so an upgrade above level 5 adds more than 1.
			current += up.upgradeLevel / 5f;
		}
		return (int)Mathf.Ceil(100f * current / total);
	}
	
	public int GetNumberOfPurchasedUpgrades() {
		// Sums the raw stored levels. GetNumberOfUpgrades instead goes through GetUpgradeLevel,
		// which derives the Launched level from clubs.
		int amt = 0;
		foreach (Upgrade up in curUpgrades) {
			amt += up.upgradeLevel;	
		}
		return amt;
	}
	
	public bool HasPurchasableUpgrades(){
		foreach (UpgradeInfo up in upgradeInfoPrefabs) {
			Upgrade item = GetUpgrade(up.upgradeType);
			
			// The level check comes first so the price index stays in range: level is below prices
			// length minus one, and upgradePrices[level] is the price read for the current level.
			if ((item.upgradeLevel < GetMaxUpgradeLevel(up.upgradeType)) && up.upgradePrices[item.upgradeLevel] <= GetCoinCount()) {
				return true;	
			}
		}
		return false;
	}
	
	/* CLUBS */
	
	public string NameForClubType(ClubType type) {
		// When the type is missing, TryGetValue sets name to null, so the empty-string start value
		// is not what gets returned.
		string name = string.Empty;
		clubNameDict.TryGetValue(type, out name);
		return name;
	}
	
	public ClubType ClubTypeForName(string clubName) {
		// A linear reverse lookup over the dictionary that returns the first type whose name
		// matches, or Invalid when none does.
		foreach (ClubType type in clubNameDict.Keys) {
			string name = string.Empty;
			clubNameDict.TryGetValue(type, out name);
			if (name == clubName) {
				return type;
			}
		}
		return ClubType.Invalid;
	}
	
	public ClubInfo ClubInfoForType(ClubType type) {
		foreach (ClubInfo cInfo in clubInfoPrefabs) {
			if (cInfo.clubType == type) {
				return cInfo;
			}
		}
		return null;
	}
	
	public Club GetClub(ClubType type) {
		// Records are matched by name, so a record whose name is not in clubNameDict is never
		// found. On a miss it logs an error and returns null.
		string name = NameForClubType(type);
		foreach (Club club in currentClubs) {
			if (club.name == name) {
				return club;
			}
		}
		Debug.LogError("Could not find club with name " + name);
		return null;
	}
	
	public bool ClubIsUnlocked(ClubType type) {
		Club c = GetClub(type);
		return c.isUnlocked;
	}
	
	public bool ClubIsPurchased(ClubType type) {
		Club c = GetClub(type);
		return c.isPurchased;
	}
	
	public bool ClubIsEquipped(ClubType type) {
		Club c = GetClub(type);
		return c.isEquipped;
	}
	
	public void PurchaseClub(ClubType type) {
		GetClub(type).isPurchased = true;
	}
	
	public void EquipClub(ClubType type) {
		// Every club is cleared first so exactly one club ends equipped. The name is then cached
		// and the walrus atlas is switched to match.
		foreach (Club c in currentClubs) {
			c.isEquipped = false;
		}
		Club club = GetClub(type);
		club.isEquipped = true;
		currentClubName = club.name;
		
		Walrus.instance.ChangeWalrusAtlas(currentClubName);
	}
	
	public void ViewClubUnlock(ClubType type) {
		Club c = GetClub(type);
		c.hasViewedUnlocked = true;
	}
	
	public string GetClubProgress(ClubType type) {
		// Formats progress as current over target. For example, 12 launches against a target of 50
		// give "12/50".
		ClubInfo info = ClubInfoForType(type);
		int progress = GetUnlockProgress(info.unlockCondition);
		return progress + "/" + info.unlockAmount;
	}
	
	/// <summary>
	/// Has side effects: each unlocked, unviewed club is marked viewed. The loop does not stop
	/// early, so one call clears them all and the next call returns false.
	/// </summary>
	public bool hasUnviewedClubUnlock() {
		bool ret = false;
		foreach (Club club in currentClubs) {
			club.RecheckUnlock();	
			if (club.isUnlocked && !club.hasViewedUnlocked) {
				Debug.LogError("New Club: " + club.name);
				club.hasViewedUnlocked = true;
				ret = true;
			}
		}
		return ret;
	}
	
	public int GetNumberOfPurchasedClubs() {
		int purchased = 0;
		// Reads purchases from PlayerPrefs through new Club objects rather than from currentClubs,
		// so purchases made since the last SavePlayerInventory are not counted. A club named
		// "Club" is left out of the count.
		foreach (ClubInfo info in PlayerInventory.instance.clubInfoPrefabs) {
			Club club = new Club();
			club.Load(info.clubName);
			if (club.isPurchased) {
				if(club.name != "Club")purchased++;
			}
		}
		return purchased;
	}
	
	/* SEALS */
	
	public string NameForSealType(SealType type) {
		// As with clubs, a missing type returns null.
		string name = string.Empty;
		sealNameDict.TryGetValue(type, out name);
		return name;
	}
	
	public SealType SealTypeForName(string sealName) {
		foreach (SealType type in sealNameDict.Keys) {
			string name = string.Empty;
			sealNameDict.TryGetValue(type, out name);
			if (name == sealName) {
				return type;
			}
		}
		return SealType.Invalid;
	}
	
	public SealInfo SealInfoForType(SealType type) {
		foreach (SealInfo sInfo in sealInfoPrefabs) {
			if (sInfo.sealType == type) {
				return sInfo;
			}
		}
		return null;
	}
	
	public Seal GetSeal(SealType type) {
		string name = NameForSealType(type);
		foreach (Seal seal in currentSeals) {
			if (seal.name == name) {
				return seal;
			}
		}
		Debug.LogError("Could not find seal with name " + name);
		return null;
	}
	
	/// <summary>
	/// Returns the lightsColor of the first equipped seal in prefab order, or white when none is
	/// equipped.
	/// </summary>
	public Color GetEquippedSealColor() {
		foreach (SealInfo info in sealInfoPrefabs) {
			if (SealIsEquipped(info.sealType)) {
				return info.lightsColor;
			}
		}
		return Color.white;
	}
	
	public bool SealIsUnlocked(SealType type) {
		// Returns true for every type without looking up the seal record.
		return true;
	}
	
	public bool SealIsPurchased(SealType type) {
		Seal s = GetSeal(type);
	
		return s.isPurchased;
	}
	
	public bool SealIsEquipped(SealType type) {
		Seal s = GetSeal(type);
		return s.isEquipped;
	}
	
	public void PurchaseSeal(SealType type) {
		GetSeal(type).isPurchased = true;
	}
	
	public void EquipSeal(SealType type) {
		// Clears every seal first so only one stays equipped, then caches the name and switches
		// the seal atlas.
		foreach (Seal s in currentSeals) {
			s.isEquipped = false;
		}
		Seal seal = GetSeal(type);
		seal.isEquipped = true;
		currentSealName = seal.name;
		
		BabySeal.instance.ChangeSealAtlas(currentSealName);
	}
	
	public void ViewSealUnlock(SealType type) {
		Seal s = GetSeal(type);
		s.hasViewedUnlocked = true;
	}
	
	public string GetSealProgress(SealType type) {
		SealInfo info = SealInfoForType(type);
		int progress = GetUnlockProgress(info.unlockCondition);
		return progress + "/" + info.unlockAmount;
	}
	
	/// <summary>
	/// Stops at the first unlocked, unviewed seal and marks nothing, so repeated calls keep
	/// returning true until ViewSealUnlock runs.
	/// </summary>
	public bool hasUnviewedSealUnlock() { 		
		foreach (Seal seal in currentSeals) {
			seal.RecheckUnlock();
			if (seal.isUnlocked && !seal.hasViewedUnlocked) {
				return true;
			}
		}
		return false;
	}
	
	public int GetNumberOfPurchasedSeals() {
		int purchased = 0;
		// Reads from PlayerPrefs like the club count, so unsaved purchases are missed. A seal
		// named "LTF" is not counted.
		foreach (SealInfo info in sealInfoPrefabs) {
			Seal seal = new Seal();
			seal.Load(info.sealName);
			if (seal.isPurchased) {
				if(seal.name != "LTF")purchased++;
			}
		}
		return purchased;
	}
	
	public List<Unlock> CheckForNewUnlocks() {
		// Appends to the shared list and returns that same list, not a copy. An item is queued
		// only once, because after the first detection it is already unlocked.
		foreach (Seal seal in currentSeals) {
			bool wasLocked = false;
			
			// Here wasLocked means the seal was still locked before the recheck.
			if (!seal.isUnlocked) { // save if it was locked
				wasLocked = true;	
			}
			
			seal.RecheckUnlock(); // will update isUnlocked if he just unlocked
			
			if (wasLocked && seal.isUnlocked) { // if it was locked but now is unlocked
				Unlock unlock = new Unlock(seal.name, false, true);
				currentUnlocks.Add(unlock);
			}
		}	
		
		foreach (Club club in currentClubs) {
			bool wasLocked = false;
			
			if (!club.isUnlocked) { // save if it was locked
				wasLocked = true;	
			}
			
			club.RecheckUnlock(); // will update isUnlocked if he just unlocked
			
			if (wasLocked && club.isUnlocked) { // if it was locked but now is unlocked
				Unlock unlock = new Unlock(club.name, true, false);
				currentUnlocks.Add(unlock);
			}
		}
		
		return currentUnlocks;
	}
	
	public void RemoveUnlock(Unlock unlock) {
		// Unlock does not override Equals, so List.Remove matches by reference; the caller must
		// pass the same instance taken from the list.
		currentUnlocks.Remove(unlock);
	}
	
	public int GetUnlockProgress(UnlockCondition condition) {
		int progress = 0;
		// None and any value not listed leave progress at 0, and Invalid gives -1. Upgrades counts
		// through GetNumberOfUpgrades, which includes the club-based Launched level.
		switch (condition) {
		case UnlockCondition.None:
			break;  	
		case UnlockCondition.Launches:
			progress = instance.GetTimesLaunched();
			break;
		case UnlockCondition.Nets:
			progress = instance.GetTimesNetted();
			break;
		case UnlockCondition.Contacts:
			progress = instance.GetTotalContacts();
			break;
		case UnlockCondition.Flamed:
			progress = instance.GetTimesFlamed();
			break;
		case UnlockCondition.Coins:
			progress = instance.GetTotalCoinsCollected();
			break;
		case UnlockCondition.TotalDistance:
			progress = instance.GetTotalDistance();
			break;
		case UnlockCondition.BestDistance:
			progress = instance.GetBestDistance();
			break;
		case UnlockCondition.Seals:
			progress = instance.GetNumberOfPurchasedSeals();
			break;
		case UnlockCondition.Clubs:
			progress = instance.GetNumberOfPurchasedClubs();
			break;
		case UnlockCondition.Upgrades:
			progress = instance.GetNumberOfUpgrades();
			break;
		case UnlockCondition.Completion:
			progress = instance.GetCompletionPercent();
			break;
		case UnlockCondition.Bounce:
			progress = instance.GetTimesBounced();
			break;
		case UnlockCondition.Invalid:
			progress = -1;
			break;
		}
		return progress;
	}
	
	/* UPGRADES */
	
	public string NameForUpgradeType(UpgradeItemType type) {
		// A missing type returns null here too.
		string name = string.Empty;
		upgradeNameDict.TryGetValue(type, out name);
		return name;
	}
	
	public UpgradeItemType UpgradeTypeForName(string upgradeName) {
		foreach (UpgradeItemType type in upgradeNameDict.Keys) {
			string name = string.Empty;
			upgradeNameDict.TryGetValue(type, out name);
			if (name == upgradeName) {
				return type;
			}
		}
		return UpgradeItemType.Invalid;
	}
	
	public UpgradeInfo UpgradeInfoForType(UpgradeItemType type) {
		foreach (UpgradeInfo info in upgradeInfoPrefabs) {
			if (info.upgradeType == type) {
				return info;
			}
		}
		return null;
	}
	
	public Upgrade GetUpgrade(UpgradeItemType type) {
		string name = NameForUpgradeType(type);
		foreach (Upgrade upgrade in curUpgrades) {
			if (upgrade.name == name) {
				return upgrade;
			}
		}
		Debug.LogError("Could not find upgrade with name " + name);
		return null;
	}
	
	public int GetMaxUpgradeLevelByName(string upgradeName) {
		// An unknown name maps to Invalid, and UpgradeInfoForType returns null for a type with no
		// matching info.
		return GetMaxUpgradeLevel(UpgradeTypeForName(upgradeName));
	}
	
	public int GetMaxUpgradeLevel(UpgradeItemType type) {
		UpgradeInfo info = UpgradeInfoForType(type);
		// Levels run from 0 to prices length minus one. For example, 6 prices allow levels 0 to 5.
		return info.upgradePrices.Length - 1;
	}
	
	public int GetUpgradeLevel(UpgradeItemType type) {
		// Launched has no stored level of its own; it mirrors the purchased-club count, capped at
		// 5. For example, 7 purchased clubs give level 5.
		if(type == UpgradeItemType.Launched){
			return Mathf.Clamp(GetNumberOfPurchasedClubs(), 0, 5);	
		}
		return GetUpgrade(type).upgradeLevel;
	}
	
	public void PurchaseUpgrade(UpgradeItemType type) {
		GetUpgrade(type).IncreaseUpgrade();
	}
	
	public int GetNumberOfUpgrades() {
		int levels = 0;
		// Iterates the dictionary keys, so each distinct upgrade type is counted once even if the
		// prefabs repeat it.
		foreach (UpgradeItemType type in upgradeNameDict.Keys) {
			levels += GetUpgradeLevel(type);
		}
		return levels;
	}
	
	public float GetClubModifierX() {
		// Each modifier getter indexes a GameConstants table by the level of one upgrade, so every
		// table needs an entry for each level from 0 to the max. Several getters share one level:
		// Power drives both club modifiers, coin spawn and max speed.
		return GameConstants.upgradeItemPowerModifierX[GetUpgradeLevel(UpgradeItemType.Power)];
	}
	
	public float GetClubModifierY() {
		return GameConstants.upgradeItemPowerModifierY[GetUpgradeLevel(UpgradeItemType.Power)];
	}
	
	public int GetCoinSpawnAmount() {// not affected by any modifiers
		return GameConstants.upgradeItemCoinSpawnAmounts[GetUpgradeLevel(UpgradeItemType.Power)]; 
	}
	
	public float GetMaxSpeed() {// not affected by any modifiers
		return GameConstants.upgradeItemMaxSpeed[GetUpgradeLevel(UpgradeItemType.Power)]; 
	}
	
	public float GetResistanceModifier() {
		return GameConstants.upgradeItemResistanceModifier[GetUpgradeLevel(UpgradeItemType.Resistance)];
	}
	
	public float GetBouncinessModifier() {
		// Bounciness uses the Resistance level, the same level as GetResistanceModifier.
		return GameConstants.upgradeItemBouncinessModifier[GetUpgradeLevel(UpgradeItemType.Resistance)];		
	}
	
	public float GetBirdSizeModifier() {
		return GameConstants.upgradeItemBirdSizeModifier[GetUpgradeLevel(UpgradeItemType.Bird)];
	}
	
	public float GetBirdSpeedModifier() {
		return GameConstants.upgradeItemBirdSpeedModifier[GetUpgradeLevel(UpgradeItemType.Bird)];		
	}
	
	public float GetBirdPowerModifier() {
		return GameConstants.upgradeItemBirdPowerModifier[GetUpgradeLevel(UpgradeItemType.Bird)];
	}
	
	public float GetLightsCapacityModifier() {
		return GameConstants.upgradeItemLightsCapacityModifier[GetUpgradeLevel(UpgradeItemType.Capacity)];
	}
	
	public float GetCoinValueModifier() { 
		return GameConstants.upgradeItemCoinValueModifier[GetUpgradeLevel(UpgradeItemType.Value)];
	}
	
	public float GetSupporterFrequencyModifier() {
		return GameConstants.upgradeItemObstacleFrequencyModifier[GetUpgradeLevel(UpgradeItemType.BombFreq)];
	}
	
	public float GetSupporterPowerModifier() {
		return GameConstants.upgradeItemObstaclePowerModifier[GetUpgradeLevel(UpgradeItemType.BombPower)];		
	}
	
	public float GetCoinFrequencyModifier() {
		return GameConstants.upgradeItemCoinFrequencyModifier[GetUpgradeLevel(UpgradeItemType.CashFreq)];
	}
	
	public float GetCharacterPowerModifier() {
		return GameConstants.upgradeItemCharacterPowerModifier[GetUpgradeLevel(UpgradeItemType.TPMPower)];
	}
	
	public float GetCharacterFrequencyModifier() {
		// Frequency uses the TPMPower level, the same level as the power getter above.
		return GameConstants.upgradeItemCharacterFrequencyModifier[GetUpgradeLevel(UpgradeItemType.TPMPower)];
	}
	
	public float GetRefillModifier() {
		return GameConstants.upgradeItemRefillModifier[GetUpgradeLevel(UpgradeItemType.Recharge)];
	}
	
	/* Physics */
	
	public void SetSkidFriction() {
		// Changes the shared PhysicMaterial asset, so every collider using it loses friction
		// together.
		groundPhysicsMaterial.dynamicFriction = 0;
		groundPhysicsMaterial.staticFriction = 0;
	}
	
	public void SetUpgradedFriction() {
		float defaultFriction = 0.3f;
		// Divides the base of 0.3 by one plus the Resistance level. For example, level 2 gives 0.3
		// / 3 = 0.1. Static friction is not restored here, so after SetSkidFriction it stays at 0.
		defaultFriction *= 1f / (1f + GetUpgradeLevel(UpgradeItemType.Resistance));
		groundPhysicsMaterial.dynamicFriction = defaultFriction;
	}
	
	/* Tutorials */
	
	public bool HasViewedTutorial(TutorialTrigger trigger) {
		// The dictionary indexer throws KeyNotFoundException for a trigger that is not in
		// GameConstants.tutorials. Any stored nonzero value counts as viewed.
		string key = GameConstants.tutorials[trigger].pref;
		int amt = PlayerPrefs.GetInt(key, 0);
		return amt != 0;
	}
	
	public void ViewTutorial(TutorialTrigger trigger) {
		string key = GameConstants.tutorials[trigger].pref;
		PlayerPrefs.SetInt(key, 1);
	}
	
	public void RestartTutorial() {
		// Deletes only the per-tutorial keys and leaves the gesture and controls keys that
		// ResetTutorial also removes.
		foreach (TutorialTrigger trigger in GameConstants.tutorials.Keys) {
			string key = GameConstants.tutorials[trigger].pref;
			PlayerPrefs.DeleteKey(key);
		}
	}
	
	/* No Ads */
	
	public void EnableNoAds() {
		// The flag is written to prefs right away but reaches disk only on the next
		// PlayerPrefs.Save.
		PlayerPrefs.SetInt (GameConstants.PREF_NO_ADS, 1);
	}
	
	public bool HasNoAds() {
		return PlayerPrefs.GetInt (GameConstants.PREF_NO_ADS, 0) == 1;
	}
	
	/* Analytic Methods */
	
	public void TrackAdWatched() {
		
	}
	
	public void TrackIAPPurchased(string productId) {
		
	}
	
	/* SAVING/LOADING */ 
	
	private void LoadPlayerStats() {
		// The order matters: the records must exist before the new-user block and the
		// equipped-name lookups below. The lists are rebuilt from the info arrays, so stored items
		// with no info entry are not loaded.
		currentVitals = new Vitals();
		currentVitals.Load();
		
		currentGameStats = new GameStats();
		currentGameStats.Load();
		
		curUpgrades = new List<Upgrade>();
		foreach (UpgradeInfo info in upgradeInfoPrefabs) {
			Upgrade item = new Upgrade();
			item.Load(info.upgradeName);
			curUpgrades.Add(item);
		}
		
		currentClubs = new List<Club>();
		foreach (ClubInfo info in clubInfoPrefabs) {
			Club item = new Club();
			item.Load(info.clubName);
			// The unlock condition and target come from the info entry each load and are never
			// read from prefs.
			item.condition = info.unlockCondition;
			item.unlockAmount = info.unlockAmount;
			currentClubs.Add(item);
		}
		
		currentSeals = new List<Seal>();
		foreach (SealInfo info in sealInfoPrefabs) {
			Seal item = new Seal();
			item.Load(info.sealName);
			item.condition = info.unlockCondition;
			item.unlockAmount = info.unlockAmount;
			currentSeals.Add(item);
		}
		
		// Runs once per install: it sets the power to half the base maximum and grants and equips
		// the starter club and seal. It then writes the setup flag and saves, which also flushes
		// every other record. The starter club and seal types must be present in the info arrays,
		// because GetClub and GetSeal return null for missing records.
		if (!PlayerPrefs.HasKey(GameConstants.PREF_SETUP_USER)) {
			currentVitals.lightsPower = 0.5f * GameConstants.MAX_NORTHERN_LIGHTS;
			
			// setup new player defaults
			Club club = GetClub(ClubType.Club);
			club.isPurchased = true;
			club.isEquipped = true;
			club.hasViewedUnlocked = true;
			
			Seal ltf = GetSeal(SealType.LikesToFeel);
			ltf.isPurchased = true;
			ltf.isEquipped = true;
			ltf.hasViewedUnlocked = true;
			
			PlayerPrefs.SetInt(GameConstants.PREF_SETUP_USER, 1);
			SavePlayerInventory();
		}
		
		// These three seals are marked viewed in memory on every load.
		GetSeal(SealType.HasToSqueal).hasViewedUnlocked = true;
		GetSeal(SealType.LoveIsReal).hasViewedUnlocked = true;
		GetSeal(SealType.LotsOfAppeal).hasViewedUnlocked = true;
		
		// Fills the cached names used by GetClubName and GetSealName. If nothing is equipped, the
		// fallbacks below equip a default.
		currentClubName = GetEquippedClubName();
		currentSealName = GetEquippedSealName();
	}
	
	public void SavePlayerInventory() {
		// Each record writes its own keys, and the final PlayerPrefs.Save flushes everything to
		// disk at once.
		currentVitals.Save();
		currentGameStats.Save();
		
		foreach (Upgrade up in curUpgrades) {
			up.Save();	
		}
		
		foreach (Club club in currentClubs) {
			club.Save();	
		}
		
		foreach (Seal seal in currentSeals) {
			seal.Save();	
		}
		
		PlayerPrefs.Save();
	}
	
	public string GetEquippedClubName() {
		// Returns the first equipped club in list order. If none is equipped, it logs, equips the
		// Club type and returns the literal name "Club".
		foreach (Club club in currentClubs) {
			if (club.isEquipped) {
				return club.name;
			}
		}
		Debug.LogError("Could not find an equipped club, defaulting to Club");
		GetClub(ClubType.Club).isEquipped = true;
		return "Club";
	}
	
	public string GetEquippedSealName() {
		// Same fallback as the club version, using the LikesToFeel seal and the name "LTF".
		foreach (Seal seal in currentSeals) {
			if (seal.isEquipped) {
				return seal.name;
			}
		}
		Debug.LogError("Could not find an equipped seal, defaulting to LTF");
		GetSeal(SealType.LikesToFeel).isEquipped = true;
		return "LTF";
	}
	
	private void OnApplicationPause(bool paused) {
		// The paused flag is not checked, so the inventory is saved both when the app pauses and
		// when it resumes.
		SavePlayerInventory();	
	}
	
	private void OnApplicationQuit() {
		SavePlayerInventory();	
	}
}
