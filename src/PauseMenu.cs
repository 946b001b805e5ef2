/*
 * Drives the pause screen. On enable it reads the sound and music settings, shows the matching
 * sprites, and shows or hides the challenge panel. Each toggle flips its local flag, tells
 * SoundManager and redraws. The boost buttons fire a control action, resume and close the menu.
 * Restart wipes the screen, resets the seal, and after 0.2 seconds rebuilds the game panels and
 * controls.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : MonoBehaviour {

	public UISprite musicSprite;
	public UISprite soundSprite;
	public ChallengePanel challengePanel;

	private bool soundEnabled;
	private bool musicEnabled;

	void OnEnable() {

		soundEnabled = SoundManager.instance.IsSoundEnabled ();
		musicEnabled = SoundManager.instance.IsMusicEnabled ();
		UpdateDisplay ();
	}

	private void UpdateDisplay() {

		if (musicEnabled) {
			musicSprite.spriteName = GameConstants.SPRITE_MusicOn;
		} else {
			musicSprite.spriteName = GameConstants.SPRITE_MusicOff;
		}

		if (soundEnabled) {
			soundSprite.spriteName = GameConstants.SPRITE_SoundOn;
		} else {
			soundSprite.spriteName = GameConstants.SPRITE_SoundOff;
		}

		// Redrawn on each toggle as well, so the challenge panel is set up again from a fresh
		// Gift.Load.
		if(PlayerInventory.instance.ShouldShowChallengePanel()) {
			challengePanel.Show();
			challengePanel.SetupDisplay(Gift.Load());
		} else {
			challengePanel.Hide();
		}

	}

	public void ToggleSound() {

		soundEnabled = !soundEnabled;
		SoundManager.instance.TurnSoundOn (soundEnabled);
		UpdateDisplay ();
		SoundManager.instance.PlaySoundEffect (GameConstants.SOUND_EquipItem);
	}

	public void ToggleMusic() {

		musicEnabled = !musicEnabled;
		SoundManager.instance.TurnMusicOn (musicEnabled);
		UpdateDisplay ();
		SoundManager.instance.PlaySoundEffect (GameConstants.SOUND_EquipItem);

	}

    public void BoostDown() {
        BabySealControls.instance.BoostDownPressed();
        ResumeGame();
		gameObject.SetActive(false);
    }

    public void BoostLeft() {
        BabySealControls.instance.NorthernLightsPressed();
        ResumeGame();
		gameObject.SetActive(false);
	}

    /// <summary>
    /// Resumes through the controls, which bring back the buttons and HUD contents PauseGame hid.
    /// </summary>
    public void ResumeGame() {
		BabySealControls.instance.ResumeGame();
	}

	public void RestartGame() {
        StartCoroutine(RestartingGame ());
	}

	IEnumerator RestartingGame() {

		ScreenWipe.Instance.WipeScreen();	
		// WaitForSeconds below uses scaled time, so it would not end while timeScale is 0.
		Time.timeScale = 1;
		BabySeal.instance.RestartSeal();
		BabySeal.instance.rigidBody.useGravity = false;

        ChallengeRecorder.instance.SetGift(Gift.Load());

        yield return new WaitForSeconds(0.2f);

		BabySeal.instance.EndRun();
		FatBird.instance.Resume();
		SoundManager.instance.PlayGameMusic ();
		CameraFollow.instance.SetCameraMode(false);
		// hideAllFirst is false, so controls and HUD appear at once without other panels being
		// hidden first.
		PanelManager.instance.ShowPanel(PanelType.GameControls, false);
		BabySealControls.instance.Init();
        BabySealControls.instance.ResumeGame();
		PanelManager.instance.ShowPanel(PanelType.HUD, false);
		BabySealHud.instance.Init();

        BabySealControls.instance.ShowChallenge();

    }

}
