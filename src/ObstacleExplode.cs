/*
 * Launches the seal off an obstacle according to forceCombineMode. Start copies the type flags
 * from the Obstacle component, which must be present. HitBySeal sends Catch to the poacher end
 * sequence when the seal is in the Default state. Bounce needs that state, a falling seal and a
 * flying BabySeal.instance; Add and Multiply need the state and flight. The two coroutines build a
 * velocity and hand it to LaunchSeal. LaunchSeal scales it by type, enforces a minimum lift and
 * sets the Air pose.
 */
using System;
using System.Collections;
using UnityEngine;

public class ObstacleExplode : MonoBehaviour
{
	public Vector2 explosionForce;

	public Vector2 minimumForce;

	public ObstacleExplode.ForceCombineMode forceCombineMode;

	public Vector2 sealDivingForce;

	public bool useSealDivingForce;

	public bool shakeCamera;

	public bool playSealParticles;

	public bool shouldBounceUp;

	private bool isBirdUpgrade;

	private bool isSupporter;

	private bool isCoins;

	private bool isCharacter;

	private bool isVehicle;

	private void Start()
	{
		Obstacle obstacle = base.GetComponent<Obstacle>();
		this.isBirdUpgrade = obstacle.isBirdUpgrade;
		this.isSupporter = obstacle.isSupporter;
		this.isCoins = obstacle.isCoins;
		this.isCharacter = obstacle.isCharacter;
		this.isVehicle = obstacle.isVehicle;
	}

	private void HitBySeal(BabySeal seal)
	{
		if (this.isBirdUpgrade)
		{
			// Applied on every hit, before the mode is checked, whatever the seal's state.
			BabySeal.instance.maxSpeedBonus = 15f;
		}
		if (this.forceCombineMode == ObstacleExplode.ForceCombineMode.Catch)
		{
			if (seal.GetCurrentSealState() == SealState.Default)
			{
				PoacherEndSequence.instance.CatchSeal(base.GetComponent<Obstacle>());
			}
		}
		else if (this.forceCombineMode == ObstacleExplode.ForceCombineMode.Bounce)
		{
			if (seal.GetCurrentSealState() == SealState.Default && seal.rigidBody.velocity.y < 0f && BabySeal.instance.isFlying)
			{
				base.StartCoroutine(this.DelayForceBounce(seal));
			}
		}
		else if (seal.GetCurrentSealState() == SealState.Default && BabySeal.instance.isFlying)
		{
			base.StartCoroutine(this.DelayForce(seal));
		}
	}

	private IEnumerator DelayForce(BabySeal seal)
	{
		if (this.playSealParticles)
		{
			seal.GetSealParticles().smokeTrail.Play(1.5f, 0);
		}
		// Converting the Vector2 to a Vector3 sets z to 0.
		Vector3 minForceToUse = this.minimumForce;
		Vector3 newForce;
		switch (this.forceCombineMode)
		{
		case ObstacleExplode.ForceCombineMode.Add:
			// Add: for example, velocity (10, -3) and force (2, 8) give (12, 5). The y value is
			// mirrored when negative, so -3 + (-4) gives 7.
			newForce = new Vector3(seal.rigidBody.velocity.x + this.explosionForce.x, Mathf.Abs(seal.rigidBody.velocity.y + this.explosionForce.y), 0f);
			break;
		case ObstacleExplode.ForceCombineMode.Multiply:
			// Multiply: each axis is clamped between minimumForce and the scaled speed. For
			// example, vx 10, force x 1.5 and minimum 12 give Clamp(10, 12, 15) = 12. vy -4, force
			// y 2 and minimum 3 give Clamp(-4, 3, 8) = 3.
			newForce = new Vector3(Mathf.Clamp(seal.rigidBody.velocity.x, minForceToUse.x, seal.rigidBody.velocity.x * this.explosionForce.x), Mathf.Clamp(seal.rigidBody.velocity.y, minForceToUse.y, Mathf.Abs(seal.rigidBody.velocity.y * this.explosionForce.y)), 0f);
			break;
		default:
			newForce = new Vector3(seal.rigidBody.velocity.x + this.explosionForce.x, Mathf.Abs(seal.rigidBody.velocity.y + this.explosionForce.y), 0f);
			break;
		case ObstacleExplode.ForceCombineMode.Bounce:
			Debug.LogError(BabySeal.instance.rigidBody.velocity);
			newForce = new Vector3(seal.rigidBody.velocity.x * this.explosionForce.x, this.explosionForce.y, 0f);
			break;
		}
		// The inventory modifiers apply here, before LaunchSeal applies its own type modifier on
		// top.
		newForce.y *= PlayerInventory.instance.GetBouncinessModifier();
		newForce.x *= PlayerInventory.instance.GetResistanceModifier();
		if (this.shakeCamera)
		{
			CameraShake.instance.ShakeCamera(0.05f, 0.5f);
		}
		this.LaunchSeal(seal, newForce);
		yield return null;
		yield break;
	}

	private IEnumerator DelayForceBounce(BabySeal seal)
	{
		seal.Bounce(false, false);
		// The velocity is read after Bounce has run. The y value is the fixed explosionForce.y and
		// ignores the seal's speed.
		Vector3 newForce = new Vector3(seal.rigidBody.velocity.x * this.explosionForce.x, this.explosionForce.y, 0f);
		if (this.shouldBounceUp)
		{
			BabySeal.instance.LaunchUp(5f);
		}
		this.LaunchSeal(seal, newForce);
		yield return null;
		yield break;
	}

	private void LaunchSeal(BabySeal seal, Vector3 force)
	{
		// Random spin about z, between 0 and -9.
		seal.rigidBody.angularVelocity = new Vector3(0f, 0f, UnityEngine.Random.Range(0f, -9f));
		seal.WatchSeal();
		// Only the first matching flag applies, checked in the order bird, supporter, character.
		// Coin and vehicle obstacles get no extra modifier.
		if (this.isBirdUpgrade)
		{
			force *= PlayerInventory.instance.GetBirdPowerModifier();
		}
		else if (this.isSupporter)
		{
			force *= PlayerInventory.instance.GetSupporterPowerModifier();
		}
		else if (this.isCharacter)
		{
			force *= PlayerInventory.instance.GetCharacterPowerModifier();
		}
		// Minimum lift, checked after all modifiers: 0.05 becomes 5.
		if (force.y < 0.1f)
		{
			force.y = 5f;
		}
		seal.rigidBody.velocity = force;
		seal.SetSealPose(SealPose.Air);
	}

	public enum ForceCombineMode
	{
		Add,
		Multiply,
		Bounce,
		Catch
	}
}
