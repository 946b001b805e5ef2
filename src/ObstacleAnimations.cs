/*
 * Plays frame-by-frame sprite sequences for an obstacle: a looping idle, a hit, a death and keyed
 * custom sequences, all read from one data entry that is picked at random from animDataPool on
 * each enable. SealIncoming and HitBySeal decide between hit and death, and both hide the toHide
 * props first. Each Start method calls ResetAnimations before it starts its coroutine.
 * ResetAnimations stops all four coroutines by name, so a new sequence replaces any running one.
 * The coroutines are started by string name because StopCoroutine(string) only stops coroutines
 * that were started that way.
 */
using System;
using System.Collections;
using UnityEngine;

public class ObstacleAnimations : MonoBehaviour
{
	public ObstacleAnimationsElements[] animDataPool;
	public UISprite sprite;
	public GameObject[] toHide;
	[HideInInspector]
	public ObstacleAnimationsElements data;
	/// <summary>
	/// Copied from the Obstacle component in Start. It stays 0 when there is none, so HitBySeal
	/// then only ignores seals moving left.
	/// </summary>
	private float _minSpeed;
	private Obstacle _obs;
	/// <summary>
	/// Counts SealIncoming calls since the last enable.
	/// </summary>
	private int framesHit;
	private Animation animationClip;
	public string loopSound;
	/// <summary>
	/// Index of the idle frame on which loopSound plays, once per idle cycle. Any negative value
	/// turns the sound off.
	/// </summary>
	public int loopSoundFrame = -1;

	private void Start()
	{
		_obs = base.GetComponent<Obstacle>();
		if (_obs)
		{
			_minSpeed = _obs.minSpeed;
		}
	}

	private void OnEnable()
	{
		// The integer Random.Range excludes its upper bound, so the index runs from 0 to Length -
		// 1. An empty pool makes this indexing throw.
		data = this.animDataPool[UnityEngine.Random.Range(0, this.animDataPool.Length)];
		this.ResetAnimations();
		this.StartIdle();
		// Reset after the idle starts, so a re-enabled obstacle counts its incoming frames from
		// zero again.
		this.framesHit = 0;
	}

	private void OnDisable()
	{
	}

	public void ObstaclePropsSetActive(bool active = true)
	{
		// The idle is restarted only when the object is active, because a coroutine cannot be
		// started on an inactive GameObject.
		if (base.gameObject.activeSelf)
		{
			this.StartIdle();
		}
		foreach (GameObject prop in this.toHide)
		{
			prop.SetActive(active);
		}
	}

	public void SealIncoming(float distance)
	{
		this.framesHit++;
		// The check is strict: with framesToHit at 3, the fourth call is the first one that acts.
		// framesHit is not reset here, so every later call passes the check as well.
		if (this.framesHit > GameConstants.framesToHit)
		{
			this.ObstaclePropsSetActive(false);
			if (this.data.usesHit)
			{
				this.StartHit();
			}
			else if (this.data.usesDeath)
			{
				this.StartDeath();
			}
		}
	}

	public void HitBySeal(BabySeal seal)
	{
		// A seal slower than the obstacle's minSpeed leaves the animation and props untouched.
		if (seal.rigidBody.velocity.x < this._minSpeed)
		{
			return;
		}
		this.ObstaclePropsSetActive(false);
		// Hit takes precedence over death. Death runs only when the seal has not hit a wall.
		// Otherwise baseAfterHit stops all sequences and shows the base frame.
		if (this.data.usesHit)
		{
			this.StartHit();
		}
		else if (this.data.usesDeath && !seal.hitWall)
		{
			this.StartDeath();
		}
		else if (this.data.baseAfterHit)
		{
			this.ResetAnimations();
			this.sprite.spriteName = this.data.baseSpriteName;
		}
		if (this.animationClip)
		{
			this.animationClip.Stop();
		}
	}

	public void StartIdle()
	{
		this.ResetAnimations();
		// Started by name so that ResetAnimations can stop it.
		base.StartCoroutine("IdleAnimation");
	}

	public void StartHit()
	{
		this.ResetAnimations();
		base.StartCoroutine("HitAnimation");
	}

	public void StartDeath()
	{
		this.ResetAnimations();
		base.StartCoroutine("DeathAnimation");
	}

	public void StartAnimation(string key)
	{
		this.ResetAnimations();
		foreach (KeyedAnimations keyedAnimations in this.data.customAnimations)
		{
			if (keyedAnimations.keyName == key)
			{
				// The first entry whose keyName matches wins and is passed as the coroutine's
				// single argument. When no entry matches, an error is logged and nothing plays.
				base.StartCoroutine("CustomAnimation", keyedAnimations);
				return;
			}
		}
		Debug.LogError("Could not find animation with Key " + key);
	}

	private void ResetAnimations()
	{
		if (this.animationClip)
		{
			this.animationClip.Play();
		}
		// Re-enabled here because a finished death or custom sequence may have hidden the sprite.
		this.sprite.enabled = true;
		base.StopCoroutine("IdleAnimation");
		base.StopCoroutine("DeathAnimation");
		base.StopCoroutine("HitAnimation");
		base.StopCoroutine("CustomAnimation");
	}

	private IEnumerator IdleAnimation()
	{
		// Without data, an error is logged and the sprite is left as it is.
		if (!this.data)
		{
			Debug.LogError(base.gameObject.name + "does not have anim data. Please set up.");
			yield return null;
		}
		else
		{
			if (this.data.usesIdle)
			{
				// Loops until ResetAnimations stops it or the object is disabled.
				for (;;)
				{
					int i = 0;
					while (i < this.data.idleSpriteNames.Length)
					{
						if (this.loopSoundFrame >= 0 && i == this.loopSoundFrame && SoundManager.instance)
						{
							SoundManager.instance.PlaySoundEffect(this.loopSound, 0f, false);
						}
						this.sprite.spriteName = this.data.idleSpriteNames[i];
						// Each frame lasts 1 / framerate seconds; for example, a framerate of 12
						// gives about 0.083 s per frame.
						yield return new WaitForSeconds(1f / this.data.framerate);
						i++;
					}
				}
			}
			// Reached only when usesIdle is false.
			this.sprite.spriteName = this.data.baseSpriteName;
			yield return null;
		}
	}

	private IEnumerator DeathAnimation()
	{
		if (this.data.usesDeath)
		{
			foreach (string name in this.data.deathSpriteNames)
			{
				this.sprite.spriteName = name;
				yield return new WaitForSeconds(1f / this.data.framerate);
			}
		}
		else
		{
			this.sprite.spriteName = this.data.baseSpriteName;
		}
		yield return null;
		// Hidden one frame after the last death frame, so that the last frame is still shown for a
		// moment.
		if (this.data.hideAfterDeath)
		{
			this.sprite.enabled = false;
		}
		yield break;
	}

	private IEnumerator HitAnimation()
	{
		// Waits one frame duration before the first hit frame is shown.
		yield return new WaitForSeconds(1f / this.data.framerate);
		if (this.data.usesHit)
		{
			foreach (string name in this.data.hitSpriteNames)
			{
				this.sprite.spriteName = name;
				yield return new WaitForSeconds(1f / this.data.framerate);
			}
		}
		else
		{
			this.sprite.spriteName = this.data.baseSpriteName;
		}
		yield return new WaitForSeconds(0.1f);
		// After 0.1 s, a dead obstacle with hideAfterDeath disappears. Otherwise the idle starts
		// again, and StartIdle stops this coroutine. Without an Obstacle component, the last frame
		// stays.
		if (this._obs)
		{
			if (!this._obs.isAlive && this.data.hideAfterDeath)
			{
				this.sprite.enabled = false;
			}
			else
			{
				this.sprite.spriteName = this.data.baseSpriteName;
				this.StartIdle();
			}
		}
		yield break;
	}

	private IEnumerator CustomAnimation(KeyedAnimations animation)
	{
		bool playing = true;
		// A looping entry never leaves this loop. resetAfter and hideAfter only take effect for
		// non-looping entries.
		while (playing)
		{
			foreach (string name in animation.spriteNames)
			{
				this.sprite.spriteName = name;
				yield return new WaitForSeconds(1f / this.data.framerate);
			}
			if (!animation.loop)
			{
				playing = false;
				if (animation.resetAfter)
				{
					this.sprite.spriteName = this.data.baseSpriteName;
				}
			}
		}
		yield return null;
		if (animation.hideAfter)
		{
			this.sprite.enabled = false;
		}
		yield break;
	}
}
