using UnityEngine;

/// <summary>
/// Inspector data for one store product.
/// </summary>
public class StoreItemInfo : MonoBehaviour {
    // The name of the item 
	public string itemName;
    // The display name of the item
	public string displayName;
    // The description of the item
	public string itemDescription;
    // The price of the item
	public float itemPrice;
    // The icon name, to find the rescource
	public string iconName;
    // The product ID in Inapp purchases
	public string productID;
    // Is this the No Ads powerup
	public bool isNoAds;
}
