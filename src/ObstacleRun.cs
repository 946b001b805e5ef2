/*
 * Moves an obstacle sideways each physics step, relative to the seal. OnEnable re-rolls random
 * speed factors and clears the pause. FixedUpdate advances the obstacle either by a per-second
 * speed derived from the seal's x velocity (useOldRun) or by the seal's per-tick step times
 * relativeModifier. Once the obstacle dies, it either keeps its pace or slows. Start obstacles
 * deactivate themselves when they drift out of range.
 */
using System;
using UnityEngine;

public class ObstacleRun : MonoBehaviour
{
	/// <summary>
	/// Skips the random factors and keeps the obstacle moving after it dies.
	/// </summary>
	public bool fixedSpeed;

	public float _speedMod = 130f;

	private float _currentSpeed;

	private Obstacle _obstacle;

	private float _randSpeed;

	private float _xPos;

	private float speed;

	private float relativeModifier;

	public bool useOldRun;

	public bool stopImmediate;

	public bool isStartObstacle;

	public bool runsWhenDead;

	public bool retainsRunSpeed;

	private bool isPaused;

	private void Start()
	{
		this._obstacle = base.GetComponent<Obstacle>();
	}

	private void OnEnable()
	{
		this.ObstacleInit();
	}

	private void ObstacleInit()
	{
		if (this.isStartObstacle)
		{
			this._randSpeed = this._speedMod;
		}
		// Without fixedSpeed, a _speedMod of 130 gives a factor between 104 and 156.
		this._randSpeed = ((!this.fixedSpeed) ? (this._speedMod * UnityEngine.Random.Range(0.8f, 1.2f)) : this._speedMod);
		// A random factor from 0.8 to 0.95 of the seal's step, or 0.9 when fixed.
		this.relativeModifier = ((!this.fixedSpeed) ? UnityEngine.Random.Range(0.8f, 0.95f) : 0.9f);
		if (BabySeal.instance)
		{
			// On first enable this runs before Start. That is harmless because only the singleton
			// seal is read here.
			this._currentSpeed = BabySeal.instance.rigidBody.velocity.x * this._randSpeed;
		}
		if (this.isStartObstacle)
		{
			// Start obstacles ignore the seal and pick a speed from 400 to 600.
			this._currentSpeed = UnityEngine.Random.Range(400f, 600f);
		}
		this.isPaused = false;
	}

	private void FixedUpdate()
	{
		if (this.isPaused)
		{
			return;
		}
		// This block does not return, so the branches below still move the obstacle in the same
		// step.
		if (BabySeal.instance.isDead && this.runsWhenDead)
		{
			if (this.retainsRunSpeed)
			{
				// The floor of 0.05 keeps the obstacle moving forward even when step is 0.
				this._xPos = Mathf.Max(BabySeal.instance.step * this.relativeModifier, 0.05f);
				base.transform.position += new Vector3(this._xPos, 0f, 0f);
			}
			else if (this._obstacle.isAlive)
			{
				base.transform.Translate(this.speed * Time.fixedDeltaTime, 0f, 0f);
			}
			else
			{
				// A dead obstacle drifts backward at 20 units per second.
				base.transform.Translate(-20f * UnityEngine.Time.fixedDeltaTime, 0f, 0f);
			}
		}
		if (this.useOldRun)
		{
			if (this._obstacle.isAlive || (!this._obstacle.isAlive && this.fixedSpeed))
			{
				if (BabySeal.instance && !this.isStartObstacle)
				{
					// Example: vx 2 with a factor of 130 gives 260 + 600 = 860. vx -1 gives 470,
					// which is raised to the 500 floor.
					this._currentSpeed = Mathf.Max(BabySeal.instance.rigidBody.velocity.x * this._randSpeed + 600f, 500f);
				}
				this._xPos = base.transform.localPosition.x + UnityEngine.Time.fixedDeltaTime * this._currentSpeed;
				base.transform.localPosition = new Vector3(this._xPos, base.transform.localPosition.y, 0f);
			}
			else if (!this._obstacle.isAlive && !this.stopImmediate)
			{
				// Slows by 20% of _randSpeed per step, until the speed reaches zero. With a factor
				// of 130 that is 26 per step, so 860 reaches 0 in 34 steps.
				this._currentSpeed -= this._randSpeed * 0.2f;
				this._currentSpeed = Mathf.Max(this._currentSpeed, 0f);
				this._xPos = base.transform.localPosition.x + UnityEngine.Time.fixedDeltaTime * this._currentSpeed;
				base.transform.localPosition = new Vector3(this._xPos, base.transform.localPosition.y, 0f);
			}
		}
		else if (this._obstacle.isAlive || (!this._obstacle.isAlive && this.fixedSpeed))
		{
			// step is added per physics tick and is not scaled by fixedDeltaTime.
			this._xPos = Mathf.Max(BabySeal.instance.step * this.relativeModifier, 0.05f);
			base.transform.position += new Vector3(this._xPos, 0f, 0f);
		}
		else if ((!this._obstacle.isAlive && !this.stopImmediate) || (!this._obstacle.isAlive && this._obstacle.transformed))
		{
			// Drops 0.01 per step, so 0.9 reaches 0 after 90 steps. The value is not restored
			// until the next enable. The second condition still slows transformed obstacles even
			// when stopImmediate is set.
			this.relativeModifier -= 0.01f;
			this.relativeModifier = Mathf.Max(this.relativeModifier, 0f);
			this._xPos = BabySeal.instance.step * this.relativeModifier;
			base.transform.position += new Vector3(this._xPos, 0f, 0f);
		}
		if (this.isStartObstacle)
		{
			if (BabySeal.instance.isDead)
			{
				// After the seal dies, the obstacle is deactivated once it is more than 3 units
				// behind or 10 units ahead of the seal.
				if (base.transform.position.x < BabySeal.instance.transform.position.x - 3f || base.transform.position.x > BabySeal.instance.transform.position.x + 10f)
				{
					base.gameObject.SetActive(false);
				}
			}
			else if (!BabySeal.instance.isFlying)
			{
				// Before flight, only an obstacle that has already passed the travel distance can
				// leave.
				if (base.transform.localPosition.x > GameConstants.startingObstacleTravelDistance)
				{
					// Off screen: viewport x outside 0 to 1.
					if (Camera.main.WorldToViewportPoint(base.transform.position).x < 0f || Camera.main.WorldToViewportPoint(base.transform.position).x > 1f)
					{
						base.gameObject.SetActive(false);
					}
				}
			}
			else if (base.transform.position.x < BabySeal.instance.transform.position.x - 10f)
			{
				base.gameObject.SetActive(false);
			}
		}
	}

	public void PauseRun(bool shouldPause = true)
	{
		// Only sets the flag; OnEnable clears it again.
		isPaused = shouldPause;
	}
}
