/*
 * Stops the seal on hit: zeroes its linear and angular velocity, marks it dead and turns off its
 * collider.
 */
using UnityEngine;

public class ObstacleHole : MonoBehaviour
{
	private void HitBySeal(BabySeal seal)
	{
		seal.rigidBody.velocity = Vector3.zero;
		seal.rigidBody.angularVelocity = Vector3.zero;
		seal.isDead = true;
		seal.sealCollider.enabled = false;
	}
}
