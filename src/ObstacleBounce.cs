/*
 * Bounces a seal in the Default state off the obstacle when the seal is falling and
 * BabySeal.instance is flying. The state and velocity are read from the seal argument, but the
 * flying flag is read from the singleton.
 */
using System;
using System.Collections;
using UnityEngine;

public class ObstacleBounce : MonoBehaviour
{
	public bool isBirdUpgrade;

	public bool isWalrusObstacle;

	public bool shouldBounceUp;

	public Vector2 bounciness;

	private void HitBySeal(BabySeal seal)
	{
		if (seal.GetCurrentSealState() == SealState.Default && seal.rigidBody.velocity.y < 0f && BabySeal.instance.isFlying)
		{
			base.StartCoroutine(this.DelayForce(seal));
		}
	}

	private IEnumerator DelayForce(BabySeal seal)
	{
		seal.rigidBody.angularVelocity = new Vector3(0f, 0f, UnityEngine.Random.Range(0f, -9f));
		seal.SwitchSealState(SealState.Default);
		seal.WatchSeal();
		seal.Bounce(false, false);
		// The velocity is read after seal.Bounce has run. For example, a velocity of (10, -4) with
		// bounciness (0.8, 1.5) gives (8, 6, 0).
		Vector3 bounceVelocity = new Vector3(seal.rigidBody.velocity.x * this.bounciness.x, Mathf.Abs(seal.rigidBody.velocity.y) * this.bounciness.y, 0f);
		if (this.shouldBounceUp)
		{
			BabySeal.instance.LaunchUp(5f);
		}
		// Any result below 0.1 becomes 5, so the seal always leaves upward.
		if (bounceVelocity.y < 0.1f)
		{
			bounceVelocity.y = 5f;
		}
		seal.rigidBody.velocity = bounceVelocity;
		yield return null;
		yield break;
	}
}
