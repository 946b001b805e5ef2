// The in-game UI: controls, HUD, pause menu, the dialog, the special-event displays, the max power
// banner, the screen wipe and the splash.
using UnityEngine;

public static partial class SceneUI
{
	/// <summary>
	/// Builds the controls screen and fills the BabySealControls fields. BuildPause later writes
	/// controls.pauseObject, so this method has to run before it. The PanelTransition comes back
	/// through out and only gets its tweens once the slider tween exists.
	/// </summary>
	static void BuildControls()
	{
		PanelTransition t;
		GameObject go = Screen("Controls", PanelType.GameControls, true, out t, false);
		controls = go.AddComponent<BabySealControls>();

		// The buttons of a run; the pause menu takes their place while paused.
		GameObject buttons = Group(go, "Buttons");
		// Every run button hangs from this one group, so the pause menu can take the place of all
		// of them by switching hudObject alone.
		controls.hudObject = buttons;
		GameObject slider = Group(buttons, "PowerSlider", -800f, 0f);
		controls.powerSlider = slider;
		// SlideIn gets an offset of -500 on x and runs for 0.4 seconds. This same tween is the
		// only one the panel transition holds.
		controls.powerTween = SlideIn(slider, new Vector3(-500f, 0f, 0f), 0.4f);
		ObjectShake shake = slider.AddComponent<ObjectShake>();
		shake.speed = 60f;
		shake.range = 8f;
		// The shake stays off until the gauge calls for it. Its speed 60 and range 8 give a
		// faster, tighter shake than the HUD shakers, which use 50 and 10.
		shake.enabled = false;
		controls.powerShake = shake;
		Sprite(slider, "Frame", "power_bar_frame");
		controls.powerSprite = Sprite(slider, "Power", "power_bar_inside");
		// The fill starts empty.
		controls.powerSprite.fillAmount = 0f;
		controls.powerButton = Button(buttons, "PowerButton", "HOLD TO SWING", 700f, -500f);
		controls.boostLeftButton = Button(buttons, "LightsButton", "LIGHTS", -750f, -550f, false);
		controls.boostRightButton = Button(buttons, "DiveButton", "DIVE", 750f, -550f, false);
		controls.menuButton = Button(buttons, "MenuButton", "MENU", -850f, 650f);
		controls.pauseButton = Button(buttons, "PauseButton", "PAUSE", -850f, 650f, false);
		controls.shareButton = Button(buttons, "ShareButton", "SHARE", 850f, 650f);
		controls.watchAdButton = Button(buttons, "WatchAdButton", "WATCH AD FOR COINS", 700f, 450f, false);
		// Only the power slider animates with the panel transition; none of the buttons has a
		// tween here.
		t.tweens = new UITweener[] { controls.powerTween };

		// The challenge panel and the tutorial prompts hang from the screen root rather than from
		// the Buttons group, so they are not part of hudObject. The press and release prompts
		// share (300, -300), and the tap, stop and swipe prompts share (0, -300).
		controls.challengePanel = Challenge(go, 0f, 550f);
		controls.tutorialPressPanel = Button(go, "TutorialPress", "HOLD THE BUTTON TO POWER UP", 300f, -300f, false);
		controls.tutorialReleasePanel = Button(go, "TutorialRelease", "LET GO TO SWING!", 300f, -300f, false);
		controls.tutorialTapPanel = Button(go, "TutorialTap", "TAP AS FAST AS YOU CAN!", 0f, -300f, false);
		controls.tutorialStopPanel = Button(go, "TutorialStop", "TAP TO STOP THE GAUGE!", 0f, -300f, false);
		controls.tutorialSwipePanel = Button(go, "TutorialSwipe", "SWIPE TO SPIN!", 0f, -300f, false);
		controls.tutorialMissPanel = Button(go, "TutorialMiss", "MISSED! TRY AGAIN", 0f, 0f, false);
		// An obstacle ahead switches the warning on and flashes it.
		controls.warningLabel = Label(go, "Warning", "DANGER AHEAD!", 600f, 200f);
		controls.warningLabel.enabled = false;
	}

	/// <summary>
	/// Builds the HUD screen. All readouts sit under one Contents group that BabySealHud keeps as
	/// contents. The distance label gets a shaker but no slide-in, so the panel transition moves
	/// only the lights gauge and the coin box.
	/// </summary>
	static void BuildHud()
	{
		PanelTransition t;
		GameObject go = Screen("HUD", PanelType.HUD, true, out t, false);
		hud = go.AddComponent<BabySealHud>();
		hud.contents = Group(go, "Contents");

		hud.distance = Label(hud.contents, "Distance", "0 M", 0f, 650f);
		Label(hud.contents, "BestCaption", "BEST", -150f, 560f);
		hud.maxDistance = Label(hud.contents, "Best", "0 M", 50f, 560f);
		hud.warningLabel = Label(hud.contents, "Message", "", 0f, 300f);

		GameObject coins = Group(hud.contents, "CoinsBox", 800f, 650f);
		// The coin box slides in with an offset of 300 on y, over 0.4 seconds.
		hud.coinsTween = SlideIn(coins, new Vector3(0f, 300f, 0f), 0.4f);
		Sprite(coins, "CoinIcon", "coin", -100f, 0f);
		hud.coinsLabel = Label(coins, "Coins", "0");
		// A quick pop on the coin count, from scale 1 to 1.4 over 0.15 seconds.
		hud.coinScaleTween = Scale(hud.coinsLabel.gameObject, 1f, 1.4f, 0.15f);
		Label(coins, "MultiplierCaption", "x", -20f, -80f);
		// Holds the coin multiplier shown after the "x" caption; it starts at 1.
		hud.bonusCoinsLabel = Label(coins, "Multiplier", "1", 20f, -80f);

		// The northern lights gauge: the slider shows the stored boost, the flash marks a recharge.
		GameObject lights = Group(hud.contents, "Lights", -800f, 650f);
		hud.lightsTween = SlideIn(lights, new Vector3(-500f, 0f, 0f), 0.4f);
		hud.northernLightsSlider = lights.AddComponent<UISlider>();
		Label(lights, "LightsCaption", "NORTHERN LIGHTS", 0f, 60f);
		// The flasher is kept in a SceneUI field, not on hud.
		northernLightsFlasher = lights.AddComponent<NorthernLightsFlasher>();
		northernLightsFlasher.mainFill = Sprite(lights, "LightsFill", "lights_fill");
		// The slider's value drives this fill sprite, so the gauge grows and shrinks with the
		// stored boost.
		hud.northernLightsSlider.foregroundWidget = northernLightsFlasher.mainFill;
		northernLightsFlasher.flasher = Sprite(lights, "LightsFlash", "lights_flash");
		// With alpha 0 the flash sprite stays invisible until a recharge raises it.
		northernLightsFlasher.flasher.alpha = 0f;

		// The distance label, the coin box and the lights gauge each get their own disabled
		// ObjectShake, so each element can be shaken on its own.
		hud.shakeObjects = new ObjectShake[] { Shaker(hud.distance.gameObject), Shaker(coins), Shaker(lights) };
		t.tweens = new UITweener[] { hud.lightsTween, hud.coinsTween };

		CollectPopup popup = Group(hud.contents, "CollectPopup").AddComponent<CollectPopup>();
		// The amount label and the coin icon sit 40 units either side of the popup's centre.
		popup.label = Label(popup.gameObject, "Amount", "+1", 40f, 0f);
		popup.icon = Sprite(popup.gameObject, "CoinIcon", "coin", -40f, 0f);
		// Fade, rise and sway settings for the popup: it rises 60 units and sways 20 units to each
		// side.
		popup.fadeSpeed = 2f;
		popup.moveSpeed = 3f;
		popup.height = 60f;
		popup.swayAmount = 20f;
		popup.swaySpeed = 2f;
		hud.collectionPopup = popup;
	}

	/// <summary>
	/// Adds a disabled ObjectShake with the HUD settings (speed 50, range 10) and returns it; the
	/// caller decides when to enable it.
	/// </summary>
	static ObjectShake Shaker(GameObject go)
	{
		ObjectShake shake = go.AddComponent<ObjectShake>();
		shake.speed = 50f;
		shake.range = 10f;
		shake.enabled = false;
		return shake;
	}

	/// <summary>
	/// The pause menu: the object the controls switch on in place of their buttons (pauseObject).
	/// Resume is the controls' ResumeGame, as the back button does while paused.
	/// </summary>
	static void BuildPause()
	{
		GameObject go = Obj("PauseMenu", null, false);
		// Depth 10 puts the pause menu above the depth-5 event displays and the max power banner.
		// It stays below the dialog (20), the wipe (30) and the splash (40).
		go.AddComponent<UIPanel>().depth = 10;
		pauseMenu = go.AddComponent<PauseMenu>();
		// controls must already exist at this point, which is why BuildControls runs first.
		controls.pauseObject = go;
		Label(go, "Title", "PAUSED", 0f, 600f);
		// Both toggles start on the "on" sprites from GameConstants.
		pauseMenu.musicSprite = Sprite(go, "MusicButton", GameConstants.SPRITE_MusicOn, -300f, 300f);
		pauseMenu.soundSprite = Sprite(go, "SoundButton", GameConstants.SPRITE_SoundOn, 300f, 300f);
		Button(go, "ResumeButton", "RESUME", 0f, 50f);
		Button(go, "RestartButton", "RESTART", 0f, -150f);
		Button(go, "LightsButton", "LIGHTS", -750f, -550f);
		Button(go, "DiveButton", "DIVE", 750f, -550f);
		// A second challenge panel, separate from the one on the controls screen.
		pauseMenu.challengePanel = Challenge(go, 0f, -450f);
	}

	/// <summary>
	/// Builds the single Dialog. Its four bodies (alert, confirm, tutorial, reward) share one
	/// DialogBox panel at depth 20, which puts the dialog above the pause menu.
	/// </summary>
	static void BuildDialog()
	{
		GameObject go = Obj("Dialog");
		dialog = go.AddComponent<Dialog>();
		GameObject popup = Obj("DialogBox", go, false);
		dialog.panel = popup.AddComponent<UIPanel>();
		dialog.panel.depth = 20;

		dialog.alertPanel = Group(popup, "Alert", 0f, 0f, false);
		dialog.alertLabel = Label(dialog.alertPanel, "Message", "", 0f, 100f);
		Button(dialog.alertPanel, "OkButton", "OK", 0f, -200f);

		dialog.confirmPanel = Group(popup, "Confirm", 0f, 0f, false);
		dialog.confirmMessage = Label(dialog.confirmPanel, "Message", "", 0f, 100f);
		Button(dialog.confirmPanel, "YesButton", "YES", -250f, -200f);
		Button(dialog.confirmPanel, "NoButton", "NO", 250f, -200f);

		dialog.tutorialPanel = Group(popup, "Tutorial", 0f, 0f, false);
		// The tutorial body slides in from the shared below offset, one full screen height down
		// (-1536 on y).
		dialog.tutorialTween = SlideIn(dialog.tutorialPanel, below, 0.4f);
		dialog.tutorialTitle = Label(dialog.tutorialPanel, "Title", "", 0f, 450f);
		// The tutorial image area is 800 by 500 units.
		dialog.tutorialTex = Texture(dialog.tutorialPanel, "Image", 800, 500, 0f, 100f);
		dialog.tutorialDesc = Label(dialog.tutorialPanel, "Description", "", 0f, -250f);
		Button(dialog.tutorialPanel, "ContinueButton", "TAP TO CONTINUE", 0f, -450f);

		dialog.rewardPanel = Group(popup, "Reward", 0f, 0f, false);
		// The reward body grows from scale 0 to 1 over 0.3 seconds.
		dialog.rewardTween = Scale(dialog.rewardPanel, 0f, 1f, 0.3f);
		dialog.rewardTitle = Label(dialog.rewardPanel, "Title", "", 0f, 200f);
		Sprite(dialog.rewardPanel, "CoinIcon", "coin", -100f, 0f);
		dialog.rewardAmount = Label(dialog.rewardPanel, "Amount", "", 50f, 0f);
		Button(dialog.rewardPanel, "CollectButton", "COLLECT", 0f, -250f);
	}

	/// <summary>
	/// The three special-event displays, held off until a character catches the seal; each slides
	/// in with its own tween (EventManager and StartSpecialEvent drive them).
	/// </summary>
	static void BuildEvents()
	{
		// Each display comes from EventDisplay, which gives it a depth-5 panel and a caption. Its
		// own tween slides it in from one screen height below over 0.5 seconds.
		GameObject go = EventDisplay("AddisonEvent", "SWIPE TO SPIN!");
		addison = go.AddComponent<AddisonSpecialEvent>();
		addison.tween = SlideIn(go, below, 0.5f);
		// The aimer and the gauge are both placed at (-600, -300), so the gauge shows at the
		// aimer's spot.
		GameObject aimer = Group(go, "Aimer", -600f, -300f);
		addison.rotateAimer = aimer.AddComponent<RotateAimer>();
		Sprite(aimer, "Arrow", "aimer_arrow", 0f, 100f);
		addison.gauge = Group(go, "Gauge", -600f, -300f, false);
		Sprite(addison.gauge, "GaugeBack", "aimer_gauge");

		go = EventDisplay("CradEvent", "TAP TO THROW!");
		crad = go.AddComponent<CradSpecialEvent>();
		crad.tween = SlideIn(go, below, 0.5f);
		crad.gauge = Group(go, "Gauge", 0f, -400f, false);
		crad.slider = crad.gauge.AddComponent<UISlider>();
		// The UISlider and the FillSliderByTime sit on the same gauge object; the filler runs at
		// frequency 2.5.
		crad.fillSlider = crad.gauge.AddComponent<FillSliderByTime>();
		crad.fillSlider.frequency = 2.5f;
		Sprite(crad.gauge, "GaugeBack", "power_gauge_back");
		Sprite(crad.gauge, "GaugeFill", "power_gauge_fill");

		go = EventDisplay("OctoberEvent", "TAP TAP TAP!");
		october = go.AddComponent<OctoberSpecialEvent>();
		october.tween = SlideIn(go, below, 0.5f);
		october.brow = Sprite(go, "Brow", "october_brow", 0f, 300f).transform;
		october.gauge = Group(go, "Gauge", 0f, -400f, false);
		// The click-count filler reaches the UISlider on the same object through its _uiSlider
		// field.
		FillSliderBarByClickCount fill = october.gauge.AddComponent<FillSliderBarByClickCount>();
		fill._uiSlider = october.gauge.AddComponent<UISlider>();
		Sprite(october.gauge, "GaugeBack", "power_gauge_back");
		Sprite(october.gauge, "GaugeFill", "power_gauge_fill");

		// The max power banner of a full swing (EventManager.SetMaxPower).
		go = At(Obj("MaxPower", null, false), 0f, 500f);
		// Depth 5, the same layer as the event displays.
		go.AddComponent<UIPanel>().depth = 5;
		Label(go, "Caption", "MAX POWER!");
		maxPowerTween = SlideIn(go, new Vector3(0f, 500f, 0f), 0.3f);
	}

	/// <summary>
	/// The frame shared by the three event displays: a depth-5 panel with its caption near the top,
	/// at y 600. The caller adds the event script and the content.
	/// </summary>
	static GameObject EventDisplay(string name, string caption)
	{
		GameObject go = Obj(name, null, false);
		go.AddComponent<UIPanel>().depth = 5;
		Label(go, "Caption", caption, 0f, 600f);
		return go;
	}

	/// <summary>
	/// The wipe that covers the screen between runs (held off until a wipe), the snow over the view
	/// and the slow-motion overlay.
	/// </summary>
	static void BuildWipe()
	{
		GameObject go = Obj("ScreenWipe");
		screenWipe = go.AddComponent<ScreenWipe>();
		GameObject wipe = Obj("Wipe", go, false);
		// At depth 30 the wipe covers every panel except the splash (40).
		wipe.AddComponent<UIPanel>().depth = 30;
		screenWipe.tex = wipe.AddComponent<UITexture>();
		// A texture of 2048 by 1536 matches the panel space, so it fills the screen.
		screenWipe.tex.width = 2048;
		screenWipe.tex.height = 1536;
		// Resources.Load returns null when the asset is missing, and the as cast keeps that null,
		// so the wipe then has no texture.
		screenWipe.tex.mainTexture = Resources.Load("wipe", typeof(Texture2D)) as Texture2D;
		// The tween runs between one screen width to the right and the centre, over 0.4 seconds.
		screenWipe.tween = Slide(wipe, right, Vector3.zero, 0.4f);
		screenWipe.snowObject = Obj("Snow", go);
		// The snow starts playing as soon as it is built, not on a wipe.
		screenWipe.snowObject.AddComponent<ParticleSystem>().Play();
		screenWipe.snowObject.AddComponent<ParticleAnimator>();
		screenWipe.slowObject = Obj("Slowdown", go, false);
		// Depth 4 keeps the slow-motion overlay under the event displays (5) and under every other
		// panel built here.
		screenWipe.slowObject.AddComponent<UIPanel>().depth = 4;
		Sprite(screenWipe.slowObject, "Overlay", "slowdown_overlay");
	}

	/// <summary>The splash over everything at launch; its fade plays by itself (see Link).</summary>
	static void BuildSplash()
	{
		GameObject go = Obj("Splash");
		splash = go.AddComponent<Splash>();
		GameObject screen = Obj("SplashScreen", go);
		// Depth 40 is the highest panel depth built in these files, so the logo sits over
		// everything.
		screen.AddComponent<UIPanel>().depth = 40;
		Sprite(screen, "Logo", "splash_logo");
		splash.tween = Fade(screen, 1f, 0f, 0.5f, 1.5f);
		// The tween is enabled here, so the fade runs with no call from game code.
		splash.tween.enabled = true;
	}
}
