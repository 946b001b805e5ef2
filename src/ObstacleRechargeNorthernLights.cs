/*
 * Grants boost power twice per hit: refillAmount scaled by the refill modifier and truncated (10 ×
 * 1.25 gives 12), then fixedAmount unscaled.
 */
using UnityEngine;

public class ObstacleRechargeNorthernLights : MonoBehaviour
{
	public int refillAmount;

	public int fixedAmount;

	private void HitBySeal(BabySeal seal)
	{
		int refill = (int)(this.refillAmount * PlayerInventory.instance.GetRefillModifier());
		PlayerInventory.instance.GainBoostPower(refill);
		PlayerInventory.instance.GainBoostPower(this.fixedAmount);
	}
}
