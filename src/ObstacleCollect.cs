/*
 * Adds this obstacle's collectable type to the player inventory on every seal hit.
 */
using UnityEngine;

public class ObstacleCollect : MonoBehaviour
{
	public CollectableType myType;

	private void HitBySeal(BabySeal seal)
	{
		PlayerInventory.instance.Collect(myType);
	}
}
