/*
 * Once SealIncoming has been called more than framesToHit times, swaps the default sprite for one
 * alternative chosen at random, and grants one coin with a sound. The swapped flag limits this to
 * once until Reset runs. Start and Reset each pick the index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleSwapSpriteOnDive : MonoBehaviour
{
	public List<UISprite> spriteToSwitchTo;

	public UISprite defaultSprite;

	private int framesHit;

	private int swapIndex;

	private bool swapped;

	public void Start()
	{
		this.swapIndex = UnityEngine.Random.Range(0, this.spriteToSwitchTo.Count);
	}

	public void SealIncoming(float distance)
	{
		this.framesHit++;
		if (this.framesHit > GameConstants.framesToHit && !this.swapped)
		{
			this.spriteToSwitchTo[this.swapIndex].enabled = true;
			this.defaultSprite.enabled = false;
			this.swapped = true;
			PlayerInventory.instance.CollectCoin(1);
			SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_CoinCollect, 0f, false);
		}
	}

	public void HitBySeal(BabySeal seal)
	{
	}

	public void Reset()
	{
		this.swapped = false;
		// Hides the alternative under the old index before a new index is picked. Picking first
		// would leave the shown sprite enabled.
		this.spriteToSwitchTo[this.swapIndex].enabled = false;
		this.defaultSprite.enabled = true;
		this.framesHit = 0;
		this.swapIndex = UnityEngine.Random.Range(0, this.spriteToSwitchTo.Count);
	}
}
