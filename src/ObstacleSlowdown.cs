using UnityEngine;

/// <summary>
/// Slows a fast enough seal on contact; a seal below minSpeed triggers the wall sequence instead.
/// </summary>
public class ObstacleSlowdown : MonoBehaviour
{
	public float minSpeed;
	private Obstacle _obs;

	public float slowDownFactor = 0.7f;

	private void Start()
	{
		this._obs = base.GetComponent<Obstacle>();
		this.minSpeed = this._obs.minSpeed;
	}

	private void OnTriggerEnter(Collider other)
	{
		BabySeal seal = other.gameObject.GetComponent<BabySeal>();
		// A dead seal, still skidding, triggers nothing, as in Obstacle: the wall sequence would
		// open the end screen a second time, after the run was reset to 0 m.
		if (seal == null || seal.isDead)
		{
			return;
		}
		if (seal.rigidBody.velocity.x < this.minSpeed)
		{
			Debug.LogError("Activate wall sequence");
			seal.HitWall();
			return;
		}
		Vector3 velocity = seal.rigidBody.velocity;
		// E.g. vx 20 with factor 0.7 and modifier 1 becomes 14.
		velocity.x = velocity.x * this.slowDownFactor * PlayerInventory.instance.GetResistanceModifier();
		seal.rigidBody.velocity = velocity;
	}
}
