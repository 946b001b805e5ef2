using UnityEngine;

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

    public void Save()
    {
        PlayerPrefs.SetInt(GameConstants.PREF_COINS, coins);
        PlayerPrefs.SetFloat(GameConstants.PREF_LIGHTS, lightsPower);
    }

    public void Load()
    {
        coins = PlayerPrefs.GetInt(GameConstants.PREF_COINS, 0);
        lightsPower = PlayerPrefs.GetFloat(GameConstants.PREF_LIGHTS, 50f);
    }
}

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

    public void Load()
    {
        // Missing keys read as 0, matching the constructor, so a new player gets the same blank
        // record either way.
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
/// Load sets the name before reading, so an Upgrade must be loaded before Save or IncreaseUpgrade
/// rely on its name.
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

    public void Save()
    {
        // The key is the upgrade name plus "_Ugd", so Load must be given the same name that was
        // saved.
        PlayerPrefs.SetInt(name + "_Ugd", upgradeLevel);
    }

    public void Load(string upgradeName)
    {
        name = upgradeName;
        upgradeLevel = PlayerPrefs.GetInt(name + "_Ugd", 0);
    }

    public void IncreaseUpgrade()
    {
        upgradeLevel++;
        // This needs PlayerInventory.instance and a loaded name. The level is clamped, so at a
        // maximum of 3 another call leaves it at 3.
        upgradeLevel = Mathf.Min(upgradeLevel, PlayerInventory.instance.GetMaxUpgradeLevelByName(name));
    }
}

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

    public void Save()
    {
        // Club and Seal use the same key suffixes, so a club and a seal with the same name would
        // overwrite each other's flags.
        PlayerPrefs.SetInt(name + GameConstants.PREF_PURCHASED, isPurchased ? 1 : 0);
        PlayerPrefs.SetInt(name + GameConstants.PREF_EQUIPPED, isEquipped ? 1 : 0);
        // isUnlocked itself is never stored; only whether the player has seen the unlock is
        // written.
        PlayerPrefs.SetInt(name + GameConstants.PREF_UNLOCKED, hasViewedUnlocked ? 1 : 0);
    }

    public void Load(string clubName, bool checkUnlock = true)
    {
        name = clubName;
        // Flags are stored as 1 or 0, and any other stored value reads as false.
        isPurchased = PlayerPrefs.GetInt(name + GameConstants.PREF_PURCHASED, 0) == 1;
        isEquipped = PlayerPrefs.GetInt(name + GameConstants.PREF_EQUIPPED, 0) == 1;
        hasViewedUnlocked = PlayerPrefs.GetInt(name + GameConstants.PREF_UNLOCKED, 0) == 1;

		// Whatever the stored flags say, a loaded club always ends up unlocked and marked as
		// viewed.
		isUnlocked = true;
		hasViewedUnlocked = true;
    }

    /// <summary>
    /// Returns true if it has just updated to unlocked
    /// </summary>
    public bool RecheckUnlock()
    {
        // Once isUnlocked is true this always returns false, so each unlock is reported only once.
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
