/*
 * A Unity component with no behaviour of its own, only a club's name, type, price and unlock
 * settings held as public fields.
 */
using UnityEngine;

public class ClubInfo : MonoBehaviour 
{
	public string clubName;
	public ClubType clubType;
	public string displayName;
	public string clubDescription;
	public string unlockDescription;
	public int clubPrice;
	public UnlockCondition unlockCondition;
	public int unlockAmount;
}
