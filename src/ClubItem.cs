/*
 * Drives one store tile for a club or for the power upgrade, and buys or equips the club when the
 * tile is chosen. SetupItem, SetupAsUpgrade or SetupComingSoon fills the tile. SetupItem reads the
 * club's purchase, unlock and equip state from PlayerInventory and caches it for ChooseClub, which
 * spends coins or equips the club. ChooseClub then asks StoreHUD to refresh, so the tiles are
 * rebuilt from the new inventory state.
 */
using System;
using UnityEngine;

public class ClubItem : MonoBehaviour
{
    public UILabel title;

    public UILabel description;

    public UILabel price;

    public GameObject coinIcon;

    public UITexture texture;

    /// <summary>
    /// Set by SetupAsUpgrade; while true, ChooseClub does nothing, so upgrade tiles never buy or
    /// equip a club.
    /// </summary>
    public bool isUpgrade;

    public UISprite[] upgradeLevelSpriteArray;

    public UILabel state;

    public UISprite check;

    /// <summary>
    /// Set only by SetupItem; SetupComingSoon leaves it and stats untouched.
    /// </summary>
    private ClubInfo info;

    private Club stats;

    /// <summary>
    /// Copied from stats.isUnlocked in SetupItem and forced false in SetupComingSoon; ChooseClub
    /// checks it first.
    /// </summary>
    private bool isAvailable;

    /// <summary>
    /// Shows five pips for the Power upgrade level. The first level pips take StoreHUD's pip colors
    /// and the rest are grey. For example, level 2 colors pips 0 and 1 and greys pips 2 to 4. The
    /// array and pipColors need at least five and level entries respectively.
    /// </summary>
    public void SetupAsUpgrade()
    {
        this.isUpgrade = true;
        int upgradeLevel = PlayerInventory.instance.GetUpgradeLevel(UpgradeItemType.Power);
        this.coinIcon.SetActive(false);
        for (int i = 0; i < upgradeLevel; i++)
        {
            this.upgradeLevelSpriteArray[i].gameObject.SetActive(true);
            this.upgradeLevelSpriteArray[i].color = StoreHUD.instance.pipColors[i];
        }
        for (int i = upgradeLevel; i < 5; i = i + 1)
        {
            this.upgradeLevelSpriteArray[i].gameObject.SetActive(true);
            this.upgradeLevelSpriteArray[i].color = Color.grey;
        }
    }

    public void SetupItem(ClubInfo clubInfo)
    {
        this.info = clubInfo;
        this.price.gameObject.SetActive(true);
        this.title.text = clubInfo.displayName.ToUpper();
        this.stats = PlayerInventory.instance.GetClub(clubInfo.clubType);
        // Unlock state is rechecked before isUnlocked is read, so the tile reflects progress made
        // since the last check.
        this.stats.RecheckUnlock();
        this.isAvailable = this.stats.isUnlocked;
        this.texture.mainTexture = Resources.Load(clubInfo.clubName + "_store") as Texture2D;
        // Red marks a price the player can't afford yet. The locked branch below resets it to
        // white, because there the label shows progress instead of a price.
        if (clubInfo.clubPrice > PlayerInventory.instance.GetCoinCount())
        {
            this.price.color = Color.red;
        }
        else
        {
            this.price.color = Color.white;
        }
        if (this.stats.isPurchased)
        {
            this.texture.color = Color.white;
            this.price.gameObject.SetActive(false);
            this.coinIcon.SetActive(false);
            this.description.text = clubInfo.clubDescription;
        }
        else
        {
            this.price.gameObject.SetActive(true);
            if (this.stats.isUnlocked)
            {
                this.texture.color = GameConstants.darkGrey;
                this.description.text = clubInfo.clubDescription;
                this.price.text = clubInfo.clubPrice.ToString();
                this.coinIcon.SetActive(true);
            }
            else
            {
                this.price.color = Color.white;
                this.texture.color = GameConstants.darkGrey;
                // An Invalid condition has no progress to show, so a fixed message and "?/?"
                // replace the unlock description.
                if (this.stats.condition == UnlockCondition.Invalid)
                {
                    this.description.text = "This club is not currently available!";
                    this.price.text = "?/?";
                }
                else
                {
                    this.description.text = clubInfo.unlockDescription;
                    this.price.text = PlayerInventory.instance.GetClubProgress(clubInfo.clubType);
                }
                this.coinIcon.SetActive(false);
            }
        }
        // Any club not both purchased and unlocked shows the lock icon, but only a club that is
        // not unlocked gets the "Locked" text. An unlocked, unbought club shows the lock with an
        // empty state.
        if (!this.stats.isPurchased || !this.stats.isUnlocked)
        {
            this.check.spriteName = "lock_icon";
            if (!this.stats.isUnlocked)
            {
                this.state.text = "Locked";
                return;
            }
            this.state.text = string.Empty;
            return;
        }
        else
        {
            if (this.stats.isEquipped)
            {
                this.check.spriteName = "checkmark_icon";
                this.state.text = "Equipped";
                return;
            }
            this.check.spriteName = "unlocked_icon";
            this.state.text = string.Empty;
            return;
        }
    }

    /// <summary>
    /// Fills a placeholder tile with a blacked-out texture. Setting isAvailable false makes
    /// ChooseClub return before it reads stats, which this method never sets.
    /// </summary>
    public void SetupComingSoon(ClubInfo clubInfo)
    {
        this.title.text = "COMING SOON";
        this.description.text = "MORE CLUBS ARE INCOMING!";
        this.price.text = "???";
        this.texture.mainTexture = Resources.Load(clubInfo.clubName + "_store") as Texture2D;
        this.texture.color = Color.black;
        this.coinIcon.SetActive(false);
        this.price.gameObject.SetActive(false);
        this.check.spriteName = "lock_icon";
        this.state.text = "Locked";
        this.state.color = Color.grey;
        this.isAvailable = false;
    }

    public void ChooseClub()
    {
        // The isAvailable test comes first, so a coming-soon tile exits before stats is used.
        if (!this.isAvailable || this.stats.isEquipped || this.isUpgrade)
        {
            return;
        }
        if (!this.stats.isPurchased)
        {
            this.PurchaseClub();
        }
        else
        {
            this.EquipClub();
            SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_EquipItem, 0f, false);
        }
        // Runs after a failed purchase as well, so the view is rebuilt whatever the outcome.
        StoreHUD.instance.RefreshView(true);
    }

    /// <summary>
    /// Buys only if coins cover the price, then equips the new club at once and reports the sale
    /// with the club's name and price. Otherwise it plays an error sound and offers to open the
    /// store's items through StoreHUD.ShowItems.
    /// </summary>
    private void PurchaseClub()
    {
        if (PlayerInventory.instance.GetCoinCount() >= this.info.clubPrice)
        {
            PlayerInventory.instance.SpendCoins(this.info.clubPrice);
            PlayerInventory.instance.PurchaseClub(this.info.clubType);
            SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Purchase, 0f, false);
            this.EquipClub();
            YerdyHandler.Instance.MakeItemPurchase(this.info.clubName + " Club", this.info.clubPrice);
            return;
        }
        SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Error, 0f, false);
        Dialog.instance.ShowConfirmation("You do not have enough coins, would you like to purchase some from the store?", StoreHUD.instance.ShowItems);
    }

    private void EquipClub()
    {
        PlayerInventory.instance.EquipClub(this.info.clubType);
    }
}
