/*
 * Drives the settings panel. It shows music, sound and notification state, toggles each one, and
 * also offers the intro video and a tutorial reset. The toggles flip a local flag, push it to the
 * matching manager, and then redraw from the managers. Sound and music buttons therefore always
 * show what SoundManager reports.
 */
using UnityEngine;

public class Settings : MonoBehaviour {
	public UISprite musicSprite;
	public UISprite soundSprite;
	/// <summary>
	/// This field is a label, not a sprite; it shows ON or OFF as text.
	/// </summary>
	public UILabel notificationsSprite;
	
	bool musicEnabled = true;
	bool soundEnabled = true;
	bool notificationEnabled = true;
	
	void OnEnable () {
		UpdateDisplay();
		// The back-button handler is registered each time the panel is enabled, so the back button
		// closes to the main menu.
		BackButtonManager.Instance.OnBackButtonPressed(CloseSettings);
	}
	
	void UpdateDisplay() {
		soundEnabled = SoundManager.instance.IsSoundEnabled();
		musicEnabled = SoundManager.instance.IsMusicEnabled();
		// When no notification manager exists, the local flag is kept as it was. Toggling then
		// changes only the label.
		if(LocalNotificationManagerNew.instance != null) {
			notificationEnabled = LocalNotificationManagerNew.instance.IsLocalNotificationsEnabled();
		}
		
		if(musicEnabled) {
			musicSprite.spriteName = GameConstants.SPRITE_MusicOn;
		}
		else {
			musicSprite.spriteName = GameConstants.SPRITE_MusicOff;
		}
		
		if(soundEnabled) {
			soundSprite.spriteName = GameConstants.SPRITE_SoundOn;
		}
		else {
			soundSprite.spriteName = GameConstants.SPRITE_SoundOff;
		}
		
		if(notificationEnabled) {
			notificationsSprite.text = "ON";
		}
		else {
			notificationsSprite.text = "OFF";
		}
	}
	
	public void ToggleSound() {

		soundEnabled = !soundEnabled;
		SoundManager.instance.TurnSoundOn(soundEnabled);
		UpdateDisplay();
		
		// The click sound plays after the sound setting is applied. Turning sound off therefore
		// goes silent right away.
		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_EquipItem);
		
	}
	
	public void ToggleMusic() {

		musicEnabled = !musicEnabled;
		SoundManager.instance.TurnMusicOn(musicEnabled);
		UpdateDisplay();
		
		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_EquipItem);
		
	}
	
	public void ToggleNotifications() {

		notificationEnabled = !notificationEnabled;
		if(LocalNotificationManagerNew.instance != null) {
			LocalNotificationManagerNew.instance.SetLocalNotificationsEnabled(notificationEnabled);
		}
		UpdateDisplay();
		
		SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_EquipItem);
		
	}
	
	public void RewatchIntro() {
		Videos.Instance.PlayVideo(GameConstants.introVideoName);
	}
	
	public void EraseProgress() {
		// The reset happens only through the ConfirmClear callback, after the player confirms.
		Dialog.instance.ShowConfirmation("Are you sure you want to reset tutorial progress?", ConfirmClear);
	}
	
	public void ConfirmClear() {
		
		PlayerInventory.instance.ResetTutorial();
		Dialog.instance.ShowAlert("You have reset the tutorial!");
	}
	
	public void CloseSettings() {
		PanelManager.instance.ShowPanel(PanelType.Main);
	}
}
