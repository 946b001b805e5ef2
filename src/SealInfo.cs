/*
 * Inspector-set data for one seal costume: identifiers, store text, price, light colour and unlock
 * rule.
 */
using UnityEngine;

public class SealInfo : MonoBehaviour 
{
	public string sealName;
	public SealType sealType;
	public string displayName;
	public string sealDescription;
	public string unlockDescription;
	public int sealPrice;
	public Color lightsColor;
	public UnlockCondition unlockCondition;
	public int unlockAmount;
}
