/*
 * A sliding panel that announces new seal and club unlocks one at a time. Unlocks come from
 * PlayerInventory. Each one is removed from the inventory's pending list and marked as viewed as
 * it is displayed. `UnlockSequence` slides the panel in with animation, while `ShowIf` shows it at
 * once. Both then step through the remaining unlocks once per second, playing a sound for each
 * one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UnlockPanel : SlidingPanel {
	public UITexture unlockedTex;
	public UILabel unlockedName;
	
	List<Unlock> unlocks = new List<Unlock>();
	Unlock currentUnlock;
	
	void OnDisable() {
		StopCoroutine("UnlockSequence");	
	}
	
	/// <summary>
	/// Shows the first pending unlock right away and then cycles through the rest. Nothing happens
	/// when there are none.
	/// </summary>
	public void ShowIf() {
		unlocks = PlayerInventory.instance.CheckForNewUnlocks();
		if(unlocks.Count > 0) {
			currentUnlock = unlocks[0];
			DisplayUnlock(currentUnlock);
			StartCoroutine(QuickUnlock());
		}
	}
	
	/// <summary>
	/// Displays the first pending unlock, or leaves currentUnlock null when none exist. Callers use
	/// that null to decide whether to show the panel.
	/// </summary>
	public void SetupDisplay() {
		
		unlocks = PlayerInventory.instance.CheckForNewUnlocks();
		if(unlocks.Count > 0) {
			if(GameConstants.VERBOSE_DEBUGGING) {
				Debug.LogError("Found unlock "+unlocks[0].name);
			}
			currentUnlock = unlocks[0];
			DisplayUnlock(currentUnlock);
		}
		else {
			currentUnlock = null;	
		}
	}
	
	/// <summary>
	/// Removes the unlock from both the local and inventory lists, then loads its picture by name
	/// with an "_idle" or "_store" suffix. The body reads currentUnlock, so callers set it to the
	/// same unlock first, as every caller here does.
	/// </summary>
	void DisplayUnlock(Unlock unlock) {

		unlocks.Remove(unlock);
		PlayerInventory.instance.RemoveUnlock(unlock);
		
		if(unlock.isSeal) {
			SealType sealType = PlayerInventory.instance.SealTypeForName(currentUnlock.name);
			SealInfo info = PlayerInventory.instance.SealInfoForType(sealType);
			unlockedTex.mainTexture = Resources.Load(currentUnlock.name+"_idle") as Texture2D;
			unlockedName.text = info.displayName + " Seal";
			
			PlayerInventory.instance.ViewSealUnlock(sealType);
		}
		else if(currentUnlock.isClub) {
			ClubType clubType = PlayerInventory.instance.ClubTypeForName(currentUnlock.name);
			ClubInfo info = PlayerInventory.instance.ClubInfoForType(clubType);
			unlockedTex.mainTexture = Resources.Load(currentUnlock.name+"_store") as Texture2D;
			unlockedName.text = info.displayName;
			
			PlayerInventory.instance.ViewClubUnlock(clubType);
		}
	}
	
	/// <summary>
	/// With two unlocks, the first is shown on slide-in. The sound plays, and one second later the
	/// second appears. The sound plays again, and one second later the loop ends. The panel is not
	/// hidden here.
	/// </summary>
	public IEnumerator UnlockSequence() {
		
		SetupDisplay();
		
		if(currentUnlock != null) {
			Show(false);
			
			yield return new WaitForSeconds(showTween.duration);
			
			while(currentUnlock != null) {
				SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_GunShot);
				yield return new WaitForSeconds(1);
				if(unlocks.Count > 0) {
					currentUnlock = unlocks[0];
					DisplayUnlock(currentUnlock);
				}
				else {
					currentUnlock = null;
				}
			}
		}
		
		yield return null;
	}
	
	IEnumerator QuickUnlock() {
		Show(true);
			
		while(currentUnlock != null) {
			SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_GunShot);
			yield return new WaitForSeconds(1);
			if(unlocks.Count > 0) {
				currentUnlock = unlocks[0];
				DisplayUnlock(currentUnlock);
			}
			else {
				currentUnlock = null;
			}
		}
		
		yield break;
	}
	
	/// <summary>
	/// currentUnlock is null when no unlock is pending, so call this only after an unlock has been
	/// found.
	/// </summary>
	public bool IsSealUnlock() {
		return currentUnlock.isSeal;
	}
	
	public bool IsClubUnlock() {
		return currentUnlock.isClub;	
	}

	public Unlock GetCurrentUnlock() {
		return currentUnlock;	
	}

}
