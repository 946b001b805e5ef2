/*
 * Holds one upgrade's name, type, display text and price list.
 */
using UnityEngine;


public class UpgradeInfo : MonoBehaviour {
	public string upgradeName;
	
	public UpgradeItemType upgradeType;
	
	public string displayName;
	public string upgradeDescription;
	public int[] upgradePrices;
}
