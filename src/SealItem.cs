/*
 * Shows one seal costume row in the store. SetupItem reads the costume's Seal stats from
 * PlayerInventory and shows it as purchased, unlocked or locked. ChooseSeal buys or equips the
 * costume and then refreshes the store. SetupComingSoon fills a placeholder row without info or
 * stats, and its isAvailable of false makes ChooseSeal return before stats is read.
 */
using UnityEngine;

public class SealItem : MonoBehaviour 
{
	public UILabel title;
	public UILabel description;
	public UILabel price;
	public UITexture icon;
	public GameObject coinIcon;
	public TweenScale newTween;
	public UILabel state;
	public UISprite check;

	private SealInfo info;
	private Seal stats;
	/// <summary>
	/// Snapshot of the unlock state taken at setup. ChooseSeal relies on it rather than re-reading
	/// the stats.
	/// </summary>
	private bool isAvailable;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	public void SetupItem (SealInfo costumeInfo)
	{
		info = costumeInfo;

		stats = PlayerInventory.instance.GetSeal(costumeInfo.sealType);
		stats.RecheckUnlock(); // needed for those with cohorts

		isAvailable = stats.isUnlocked;

		// Expects a Resources texture named sealName plus _store. A missing asset leaves the icon
		// null.
		icon.mainTexture = Resources.Load(costumeInfo.sealName + "_store") as Texture2D;
		title.text = costumeInfo.displayName.ToUpper();
		price.text = costumeInfo.sealPrice.ToString();
		
		// Red when the player cannot afford the price, and white when the coin count equals or
		// exceeds it.
		if (costumeInfo.sealPrice > PlayerInventory.instance.GetCoinCount())
		{
			price.color = Color.red;
		}
		else 
		{
			price.color = Color.white;
		}

		newTween.ResetForForward();
		newTween.enabled = false;

		if (stats.isPurchased)
		{
			icon.color = new Color(1,1,1);
			price.gameObject.SetActive(false);
			coinIcon.gameObject.SetActive(false);
			newTween.enabled = false;
			description.text = costumeInfo.sealDescription;
		}
		else if (stats.isUnlocked)
		{
			icon.color = GameConstants.darkGrey;
			price.gameObject.SetActive(true);
			description.text = costumeInfo.sealDescription;
			coinIcon.gameObject.SetActive(true);
			// The new-item tween plays only the first time an unlocked row is shown, because the
			// flag is set straight away.
			newTween.enabled = (!stats.hasViewedUnlocked);
			stats.hasViewedUnlocked = true;
		}
		else
		{
			icon.color = GameConstants.darkGrey;
			price.gameObject.SetActive(true);
			// Locked rows show unlock progress text in the price label instead of a price.
			price.text = PlayerInventory.instance.GetSealProgress(costumeInfo.sealType);
			coinIcon.gameObject.SetActive(false);
			newTween.enabled = false;
			description.text = costumeInfo.unlockDescription;
		}

		// An unlocked but unpurchased costume also gets the lock icon, with an empty state text.
		// Only purchased costumes reach the equipped or unlocked icons.
		if (!stats.isPurchased || !stats.isUnlocked)
		{
			check.spriteName = "lock_icon";
			state.text = (!stats.isUnlocked) ? "Locked" : string.Empty;
		}
		else if (stats.isEquipped)
		{
			check.spriteName = "checkmark_icon";
			state.text = "Equipped";
		}
		else
		{
			check.spriteName = "unlocked_icon";
			state.text = string.Empty;
		}
	}

	public void SetupComingSoon (SealInfo sealInfo)
	{
		title.text = "COMING SOON";
		description.text = "MORE COSTUMES ARE INCOMING!";
		icon.mainTexture = Resources.Load(sealInfo.sealName + "_idle") as Texture2D;
		icon.color = Color.black;
		check.spriteName = "lock_icon";
		state.text = "Locked"; state.color = Color.grey;
		price.gameObject.SetActive(false);
		coinIcon.gameObject.SetActive(false);
		newTween.ResetForForward();
		newTween.enabled = false;
		isAvailable = false;
	}

	public void ChooseSeal ()
	{
		newTween.ResetForForward();
		newTween.enabled = false;

		// Returns before stats is read when the row is unavailable, which covers coming-soon rows
		// whose stats were never set.
		if (!isAvailable || stats.isEquipped)
			return;

		if (!stats.isPurchased)
		{
			// Uses >=, so an exact coin balance is enough. Coins are spent before the seal is
			// marked purchased and equipped.
			if (PlayerInventory.instance.GetCoinCount() >= info.sealPrice)
			{
				PlayerInventory.instance.SpendCoins(info.sealPrice);
				PlayerInventory.instance.PurchaseSeal(info.sealType);
				SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Purchase);
				PlayerInventory.instance.EquipSeal(info.sealType);

				// Catalogue
				YerdyHandler.Instance.MakeItemPurchase(info.sealName + " Costume", info.sealPrice);
			}
			else 
			{
				SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Error);
				// Passes StoreHUD.instance.ShowItems as the confirm action, so accepting opens the
				// shop.
				Dialog.instance.ShowConfirmation("You do not have enough coins, would you like to purchase some from the shop?", StoreHUD.instance.ShowItems);
			}
		}
		else 
		{
			PlayerInventory.instance.EquipSeal(info.sealType);
			SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_EquipItem);
		}

		// Runs on every path that gets past the early return, including the not-enough-coins case.
		StoreHUD.instance.RefreshView(true);
	}
}
