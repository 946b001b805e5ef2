/*
 * Shows the store's notification badge while upgrades are affordable and the badge has not yet
 * been seen. StoreHUD.OpenStore records that the badge was seen.
 */
using UnityEngine;

public class StoreBadge : MonoBehaviour {
	public GameObject images;
	
	void Start () {
		CheckUpgrades();
	}
	
	void OnEnable() {
		// If the panel is enabled before the inventory singleton exists, the check is skipped
		// until Start runs.
		if(!PlayerInventory.instance) {
			return;	
		}
		CheckUpgrades();
	}
	
	public void CheckUpgrades() {
		bool hasBadgeToShow = PlayerInventory.instance.HasPurchasableUpgrades();
		bool viewedBadge = PlayerPrefs.GetInt("has_viewed_badge", 0) == 1;
		
		images.SetActive(hasBadgeToShow && !viewedBadge);
	}
}
