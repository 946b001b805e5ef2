using UnityEngine;

/// <summary>
/// One store row for an upgrade: its level pips and the price of the next level. ChooseUpgrade buys
/// that level with coins.
/// </summary>
public class UpgradeItem : MonoBehaviour
{
	public UILabel title;
	public UILabel description;
	public UILabel price;
	public GameObject coinIcon;
	public UITexture icon;

	/// <summary>
	/// One pip per level above 0; bought levels take StoreHUD colors, the rest are grey.
	/// </summary>
	public UISprite[] upgradeLevelSpriteArray;

	private UpgradeInfo info;

	public void SetupItem(UpgradeInfo upgradeInfo)
	{
		info = upgradeInfo;

		int level = PlayerInventory.instance.GetUpgradeLevel(upgradeInfo.upgradeType);
		int maxLevel = PlayerInventory.instance.GetMaxUpgradeLevel(upgradeInfo.upgradeType);

		if (icon)
		{
			icon.mainTexture = Resources.Load(upgradeInfo.upgradeName + "_store") as Texture2D;
		}
		title.text = upgradeInfo.displayName.ToUpper();
		description.text = upgradeInfo.upgradeDescription;

		Color[] pipColors = StoreHUD.instance.pipColors;
		for (int i = 0; i < upgradeLevelSpriteArray.Length; i++)
		{
			upgradeLevelSpriteArray[i].gameObject.SetActive(true);
			if (i < level)
			{
				upgradeLevelSpriteArray[i].color = (i < pipColors.Length) ? pipColors[i] : Color.white;
			}
			else
			{
				upgradeLevelSpriteArray[i].color = Color.grey;
			}
		}

		price.gameObject.SetActive(true);
		if (level >= maxLevel)
		{
			price.text = "MAX";
			price.color = Color.white;
			coinIcon.SetActive(false);
			return;
		}

		// The next level's price, as HasPurchasableUpgrades reads it; red when the player cannot
		// afford it yet.
		int cost = upgradeInfo.upgradePrices[level];
		price.text = cost.ToString();
		price.color = (cost > PlayerInventory.instance.GetCoinCount()) ? Color.red : Color.white;
		coinIcon.SetActive(true);
	}

	public void ChooseUpgrade()
	{
		if (info == null)
		{
			return;
		}

		int level = PlayerInventory.instance.GetUpgradeLevel(info.upgradeType);
		if (level >= PlayerInventory.instance.GetMaxUpgradeLevel(info.upgradeType))
		{
			SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Error);
			return;
		}

		int cost = info.upgradePrices[level];
		if (PlayerInventory.instance.GetCoinCount() >= cost)
		{
			// Coins are spent before the level is raised, as with clubs and seals.
			PlayerInventory.instance.SpendCoins(cost);
			PlayerInventory.instance.PurchaseUpgrade(info.upgradeType);
			SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Purchase);
			YerdyHandler.Instance.MakeItemPurchase(info.upgradeName + " Upgrade " + (level + 1), cost);
		}
		else
		{
			SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Error);
			// If the player confirms, the store switches to the items view so they can buy coins.
			Dialog.instance.ShowConfirmation("You do not have enough coins, would you like to purchase some from the store?", StoreHUD.instance.ShowItems);
		}

		StoreHUD.instance.RefreshView(true);
	}
}
