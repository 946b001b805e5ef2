/*
 * Plays a sound when a seal hits or sprays the obstacle. PlaySound first waits, one fixed step at
 * a time, until timeScale is at least 1, so the seal's speed is read after that wait and not at
 * hit time. It either picks from randomSound or chooses minSpeedSound when the seal is slower than
 * the obstacle's minSpeed, and mainSound otherwise. isSealSound sends the sound through the
 * seal-specific play method.
 */
using System;
using System.Collections;
using UnityEngine;

public class ObstacleSounds : MonoBehaviour
{
	public string mainSound;

	public string minSpeedSound;

	public bool exclusive;

	public bool isSealSound;

	public bool useRandomSound;

	public string[] randomSound;

	private float minSpeed;

	private void Start()
	{
		Obstacle obstacle = base.GetComponent<Obstacle>();
		// Needs an Obstacle component on the same object.
		this.minSpeed = obstacle.minSpeed;
	}

	private void HitBySeal(BabySeal seal)
	{
		base.StartCoroutine(this.PlaySound(seal));
	}

	private void SealSprayed(BabySeal seal)
	{
		base.StartCoroutine(this.PlaySound(seal));
	}

	private IEnumerator PlaySound(BabySeal seal)
	{
		while (Time.timeScale < 1f)
		{
			yield return new WaitForFixedUpdate();
		}
		if (!this.useRandomSound)
		{
			if (seal.rigidBody.velocity.x < this.minSpeed)
			{
				if (this.isSealSound)
				{
					SoundManager.instance.PlaySealSoundEffect(this.minSpeedSound, 0f, this.exclusive);
				}
				else
				{
					SoundManager.instance.PlaySoundEffect(this.minSpeedSound, 0f, this.exclusive);
				}
			}
			else if (this.isSealSound)
			{
				SoundManager.instance.PlaySealSoundEffect(this.mainSound, 0f, this.exclusive);
			}
			else
			{
				SoundManager.instance.PlaySoundEffect(this.mainSound, 0f, this.exclusive);
			}
		}
		else
		{
			// The integer Range excludes Length, so an empty randomSound array makes the indexing
			// throw.
			int soundIndex = UnityEngine.Random.Range(0, this.randomSound.Length);
			if (this.isSealSound)
			{
				SoundManager.instance.PlaySealSoundEffect(this.randomSound[soundIndex], 0f, this.exclusive);
			}
			else
			{
				SoundManager.instance.PlaySoundEffect(this.randomSound[soundIndex], 0f, this.exclusive);
			}
		}
	}
}
