/*
 * Sets the seal's pose to sealPose when the seal enters this trigger.
 */
using System.Collections;
using UnityEngine;

public class ObstacleSwitchSealSpriteTo : MonoBehaviour
{
	public SealPose sealPose;

	private void OnTriggerEnter(Collider other)
	{
		BabySeal seal = other.gameObject.GetComponent<BabySeal>();
		if (seal != null)
		{
			seal.SetSealPose(this.sealPose);
		}
	}

	/// <summary>
	/// Applies sealPose after one frame, then Air one frame later.
	/// </summary>
	private IEnumerator HitWall(BabySeal seal)
	{
		yield return 0;
		seal.SetSealPose(this.sealPose);
		yield return 0;
		seal.SetSealPose(SealPose.Air);
		yield break;
	}
}
