/*
 * Adds giveCoins coins, five by default, to the inventory on each seal hit.
 */
using UnityEngine;

public class ObstacleGiveMoney : MonoBehaviour
{
	public int giveCoins = 5;

	private void HitBySeal(BabySeal seal)
	{
		PlayerInventory.instance.CollectCoin(this.giveCoins);
	}
}
