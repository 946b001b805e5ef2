using UnityEngine;

/// <summary>
/// One entry in the store list, showing an in-app product and buying it through Purchaser.
/// </summary>
public class StoreItem : MonoBehaviour {
	public UILabel title;
	public UILabel price;
	public UILabel description;
	public GameObject equipped;
	public UITexture texture;

    // Private variables 
	private StoreItemInfo info;
	private bool isAvailable;
	// Use this for initialization
	void Start () {

	}
	
	// Turns on the icons, labels and if an item is equipped, etc
	public void SetupItem (StoreItemInfo itemInfo) {
			info = itemInfo;
			isAvailable = true;
			if (texture) {
				texture.mainTexture = Resources.Load (itemInfo.iconName) as Texture2D;
			}
			title.text = info.displayName.ToUpper();
			price.text = Purchaser.instance.GetInAppPrice(itemInfo.productID);
			description.text = info.itemDescription;
        // Check for No Ads on this storeitem
			if (itemInfo.isNoAds && PlayerInventory.instance.HasNoAds ()) {
				equipped.SetActive (true);
				isAvailable = false;
			} else {
				equipped.SetActive (false);
			}

        // Update the coin label
		StoreHUD.instance.UpdateCoinLabel();
	}

    // Sort the Coming soon items
	public void SetupComingSoon (StoreItemInfo itemInfo) {
			texture.mainTexture = Resources.Load (itemInfo.iconName) as Texture2D;
			texture.color = Color.black;
			price.text = "???";
			title.text = "COMING SOON";
			description.text = "STAY TUNED FOR NEW ITEMS!";
			isAvailable = false;
			equipped.SetActive(false);
	}

    // Promt for purchase
	public void PurchaseItem () {
			// Coming soon items, and items already owned, ignore taps.
			if (!isAvailable) { return; }
			Dialog.instance.ShowConfirmation ("Are you sure you want to purchase " + info.displayName + "?", ConfirmPurchase);
	}

    // Start in app purchase
	public void ConfirmPurchase () {
			Dialog.instance.ShowAlert ("Please wait while we process your request...");
			// Blocks input until the purchase result clears it.
			Dialog.instance.Block (true);
			
			Purchaser.instance.BuyProductID (info.productID);
	}
}
