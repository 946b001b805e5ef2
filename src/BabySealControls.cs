/*
 * Runs the in-game controls of a launch game. Holding the power button makes a bar fill and drain
 * in a loop, and releasing it passes the fill amount to the walrus swing. After launch, keys and
 * buttons trigger boosts, and what a boost does depends on the seal's current state. Update and
 * FixedUpdate read shared flags such as speedActive, powerIsPressed and isBoosting, which the
 * button handlers set, and both stop while the time scale is zero. Init must run before each
 * launch to restore those flags and the power UI. The back-button handler is swapped as play moves
 * on: menu before the swing, none during the swing and events, and pause or resume during play.
 */
using UnityEngine;
using System.Collections;

public class BabySealControls : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if more than one instance exists, the last one to wake is the one every
    /// caller reaches.
    /// </summary>
    public static BabySealControls instance;

    public GameObject powerButton;

    public GameObject powerSlider;

    public UISprite powerSprite;

    public GameObject menuButton;

    public GameObject shareButton;

    public GameObject pauseButton;

    public GameObject watchAdButton;

    /// <summary>
    /// Set only when a release lands above 0.97 fill; Init clears it.
    /// </summary>
    [HideInInspector]
    public bool isMaxPower = false;

    /// <summary>
    /// True from an accepted PowerPressed until PowerReleased; FixedUpdate moves the bar only while
    /// this and speedActive are both true.
    /// </summary>
    bool powerIsPressed;

    public GameObject boostLeftButton;

    public GameObject boostRightButton;

    public ObjectShake powerShake;

    public TweenPosition powerTween;

    public ChallengePanel challengePanel;

    /// <summary>
    /// True while ChallengeSequence has the panel up, so PowerPressed knows to cut the sequence
    /// short.
    /// </summary>
    bool challengeShowing;

    public GameObject hudObject;

    public GameObject pauseObject;

    public GameObject tutorialPressPanel;

    public GameObject tutorialReleasePanel;

    public GameObject tutorialTapPanel;

    public GameObject tutorialStopPanel;

    public GameObject tutorialSwipePanel;

    public GameObject tutorialMissPanel;

    public UILabel warningLabel;

    /// <summary>
    /// Direction of the bar's loop; FixedUpdate flips it at full and at empty.
    /// </summary>
    bool powerIncreasing = true;
    bool increasing = true;

    float currentAngle;

    /// <summary>
    /// Fill per second: at 1.7 an empty bar is full after about 0.59 s (1 / 1.7).
    /// </summary>
    float powerSpeed = 1.7f;
    /// <summary>
    /// Read by GetClubPower, which returns this minus 0.2 (0.3 with the default 0.5).
    /// </summary>
    float aimSpeed = 0.5f;
    /// <summary>
    /// Scales fill into launch power: a full bar gives 1000, and PerfectThrow uses half, 500.
    /// </summary>
    float maxPower = 1000;

    [HideInInspector]
    public bool isTutorial;

    /// <summary>
    /// Cleared once power is released or a perfect throw happens, so the bar freezes and later
    /// presses can't charge it; Init sets it again.
    /// </summary>
    bool speedActive = true;

    [HideInInspector]
    public bool isPaused;

    [HideInInspector]
    public bool isBoosting;

    [HideInInspector]
    public bool watchingVideo;

    float xUp;
    float xDown;

    TimeTools.TimeControls tc;

    /// <summary>
    /// Set by the SetCurrent methods below and read only while the seal is in the matching state;
    /// AddisonControls and the October and Crad branches expect a non-null value then.
    /// </summary>
    ObstacleAddison _currentAddison;
    ObstacleCrad _currentCrad;
    ObstacleOctober _currentOctober;

    float addisonSwipe;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Subscribed here and removed in OnDestroy, so the static events never call into a
        // destroyed instance.
        CameraFollow.WentOffScreen += WentOffScreen;
        EventManager.onEventStart += EventStarted;
        EventManager.onEventEnd += EventEnded;
    }

    void OnDestroy()
    {
        CameraFollow.WentOffScreen -= WentOffScreen;
        EventManager.onEventStart -= EventStarted;
        EventManager.onEventEnd -= EventEnded;
    }


    void EventStarted(SealState state)
    {
        // During an event the pause button is hidden and back presses are given no handler.
        pauseButton.SetActive(false);
        BackButtonManager.Instance.OnBackButtonPressed(null);
    }

    void EventEnded(SealState state)
    {
        // Once the event ends, pause comes back only if the seal is not in the GayBot state; back
        // then pauses the game.
        if (BabySeal.instance.GetCurrentSealState() != SealState.GayBot)
        {
            pauseButton.SetActive(true);
            BackButtonManager.Instance.OnBackButtonPressed(PauseGame);
        }
    }

    void OnEnable()
    {
        // Runs each time the controls become active: the challenge intro replays and back leads to
        // the menu.
        ShowChallenge();

        BackButtonManager.Instance.OnBackButtonPressed(ShowMenu);
    }

    /// <summary>
    /// Restores everything PowerReleased and PerfectThrow change: flags on, bar empty, power button
    /// shown, boost buttons hidden, and the normal bar sprite in place of the max-power one.
    /// </summary>
    public void Init()
    {
        this.increasing = true;
        this.powerIncreasing = true;
        this.speedActive = true;

        isMaxPower = false;
        isBoosting = false;

        powerSlider.gameObject.SetActive(true);
        powerSprite.fillAmount = 0;
        powerButton.SetActive(true);
        boostLeftButton.SetActive(false);
        boostRightButton.SetActive(false);
        powerShake.enabled = false;
        powerSprite.spriteName = "power_bar_inside";

        // The ad button appears only when the inventory says it is time for it.
        watchAdButton.SetActive(PlayerInventory.instance.IsTimeToShowAdButton());

        ToggleMenuButton(true);

        BackButtonManager.Instance.OnBackButtonPressed(ShowMenu);
    }

    public void ShowFromMenu()
    {
        // Invoked by name after one second, so renaming ShowWelcome would silently stop this call.
        Invoke("ShowWelcome", 1);
    }

    void ShowWelcome()
    {
        // Runs only until the Launch tutorial is recorded as viewed; the time scale is set to 1
        // first, so a game left paused is running again.
        if (!PlayerInventory.instance.HasViewedTutorial(TutorialTrigger.Launch))
        {
            Time.timeScale = 1;
            Dialog.instance.ShowTutorial(TutorialTrigger.Welcome, null);
            ShowLaunchTutorial();
        }
    }

    void FixedUpdate()
    {
        if (Time.timeScale == 0)
            return;


        // The bar loops between 0 and 1. With a 0.02 s step, each step adds 1.7 × 0.02 = 0.034, so
        // the bar is full after about 30 steps and then drains at the same rate.
        if (speedActive && powerIsPressed)
        {
            if (powerIncreasing && powerSprite.fillAmount <= 1)
            {
                powerSprite.fillAmount += Time.fixedDeltaTime * powerSpeed;

                if (powerSprite.fillAmount >= 1)
                {
                    powerIncreasing = false;

                    SoundManager.instance.PlaySoundEffectBackwards(GameConstants.SOUND_PowerSelected);

                        // The release tutorial shows only the first time the bar fills on this
                        // device, because the PlayerPrefs key is written right after.
                        if (!PlayerPrefs.HasKey(GameConstants.PREF_CONTROLS_TUTORIAL))
                        {
                            ShowLaunchTutorial(false);
                            PlayerPrefs.SetInt(GameConstants.PREF_CONTROLS_TUTORIAL, 1);
                        }
                }
            }
            else if (!powerIncreasing && powerSprite.fillAmount > 0)
            {
                powerSprite.fillAmount -= Time.fixedDeltaTime * powerSpeed;

                // At empty the bar turns upward again and plays the sound forwards; at full it
                // plays the same sound backwards.
                if (powerSprite.fillAmount <= 0)
                {
                    powerIncreasing = true;

                    SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_PowerSelected, 0, false);
                }
            }

        }

        if (!isTutorial)
        {
            // Outside the tutorial, this request repeats on every fixed step while distance is
            // above 100.
            if(BabySeal.instance.GetDistance() > 100)
            {
                Dialog.instance.ShowTutorial(TutorialTrigger.NorthernLights, null);
            }
        }
    }

    void Update()
    {
        // Called before the pause check, so swipes still count while the time scale is zero or a
        // video is playing.
        AddisonControls();

        if (Time.timeScale == 0 || watchingVideo)
            return;

        PlayerInventory.instance.ConstantGainBoostPower();
        // While the sky tracker is tracking, the boost is ended every frame, and a seal in a state
        // without its own case is switched back to Default.
        if(SkyTracker.instance.isTracking)
        {
            NorthernLightsReleased();
        }

        if (BabySeal.instance != null && BabySeal.instance.isDead)
        {
            if (boostLeftButton.activeSelf)
            {
                boostLeftButton.SetActive(false);
                boostRightButton.SetActive(false);
            }
        }

        // In the GayBot state horizontal speed is kept and only vertical speed is steered. Without
        // gayBotGravity it moves 20% of the way to 0 each frame. While boosting it heads toward
        // 2.5; at 60 fps, 40 × (1/60) ≈ 0.67 of the gap is closed per frame. Otherwise it sinks
        // toward -2.5 and the flame stops.
        if (BabySeal.instance.GetCurrentSealState() == SealState.GayBot && !BabySeal.instance.gayBotGravity)
        {
            BabySeal.instance.GetSealParticles().flameBoost.Play(false);
            BabySeal.instance.rigidBody.velocity = Vector3.Lerp(BabySeal.instance.rigidBody.velocity, new Vector3(BabySeal.instance.rigidBody.velocity.x, 0, 0), 0.2f);
        }
        else if (BabySeal.instance.GetCurrentSealState() == SealState.GayBot && isBoosting)
        {
            BabySeal.instance.GetSealParticles().flameBoost.Play(false);
            BabySeal.instance.rigidBody.velocity = Vector3.Lerp(BabySeal.instance.rigidBody.velocity, new Vector3(BabySeal.instance.rigidBody.velocity.x, 2.5f, 0), 40 * Time.deltaTime);
        }
        else if (BabySeal.instance.GetCurrentSealState() == SealState.GayBot && !isBoosting)
        {
            BabySeal.instance.rigidBody.velocity = Vector3.Lerp(BabySeal.instance.rigidBody.velocity, new Vector3(BabySeal.instance.rigidBody.velocity.x, -2.5f, 0), 5 * Time.deltaTime);
            BabySeal.instance.GetSealParticles().flameBoost.Stop(false);
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            BoostDownPressed();
        }

        if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            BoostDownReleased();
        }


        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            NorthernLightsPressed();
        }


        if (Input.GetKeyDown(KeyCode.E))
        {
            PerfectThrow();
        }
        
    }

    public void ToggleMenuButton(bool showMenuButton)
    {
        // Pause and menu buttons are always shown one at a time.
        pauseButton.SetActive(!showMenuButton);
        menuButton.SetActive(showMenuButton);
    }

    public void ShowChallenge()
    {
        // Started by name so PowerPressed can stop it with StopCoroutine using the same string.
        StartCoroutine("ChallengeSequence");
    }

    /// <summary>
    /// Gives the loaded gift to ChallengeRecorder. If there is a challenge, it shows the panel for
    /// 3 s, asks for the Challenges tutorial, waits 1 s, hides the panel and waits out the tween
    /// before clearing challengeShowing. With no challenge it ends at once.
    /// </summary>
    IEnumerator ChallengeSequence()
    {
        Gift gift = Gift.Load();
        ChallengeRecorder.instance.SetGift(gift);

        if(!gift.IsNoChallenge())
        {
            challengePanel.Hide(true);
            challengePanel.Show(false);
            challengePanel.SetupDisplay(gift);
            challengeShowing = true;

            yield return new WaitForSeconds(3);
            Dialog.instance.ShowTutorial(TutorialTrigger.Challenges, null);


            yield return new WaitForSeconds(1);
            challengePanel.Hide();
            yield return new WaitForSeconds(challengePanel.showTween.duration);
            challengeShowing = false;
        }
    }

    /// <summary>
    /// Ignored during panel transitions, pause or a video. Every accepted press plays the sounds,
    /// readies the walrus and hides menu items, but only one made while speedActive is true charges
    /// the bar.
    /// </summary>
    public void PowerPressed()
    {
        if (PanelManager.instance.inTransition || Time.timeScale == 0 || watchingVideo)
            return;

        if (speedActive)
        {
            powerIsPressed = true;
        }

        SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_PowerSelected, 0, false);
        SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_WalrusKookookachu, 0, false);

        CloseMissPopup();
        Walrus.instance.PrepareSwing();
        menuButton.SetActive(false);
        watchAdButton.SetActive(false);
        BackButtonManager.Instance.OnBackButtonPressed(null);
        if(challengeShowing)
        {
            challengeShowing = false;
            StopCoroutine("ChallengeSequence");
            challengePanel.Hide();
        }
    }

    /// <summary>
    /// Needs an earlier accepted press while speedActive is true; otherwise nothing happens. The
    /// swing gets fill × 1000 and three quarters of that, so fill 0.6 gives 600 and 450.
    /// </summary>
    public void PowerReleased()
    {
        if (PanelManager.instance.inTransition || watchingVideo)
            return;

        if (!speedActive || !powerIsPressed || Time.timeScale == 0)
            return;

        powerIsPressed = false;
        speedActive = false;
        powerButton.SetActive(false);

        currentAngle = 45;

        // A release above 97% counts as full power: the bar shakes and takes the lit sprite.
        if (powerSprite.fillAmount > 0.97f)
        {
            isMaxPower = true;
            powerShake.Shake();
            powerSprite.spriteName = "powergauge_Light";
        }

        if (aimSpeed >= 1.18f)
            powerShake.StopShake();

        float launchAngle = currentAngle * 4;
        float power = (powerSprite.fillAmount * maxPower);

        Walrus.instance.SwingClub(power, power * 0.75f);

        // Releasing hides any tutorial panel that is still open.
        ResumeFromTutorial();
    }

    public float GetClubPower()
    {
        return aimSpeed - 0.2f;
    }

    public void AllowBoost()
    {
        boostLeftButton.SetActive(true);
    }

    /// <summary>
    /// The miss popup closes after 2 s, or sooner on the next power press; back leads to the menu
    /// again.
    /// </summary>
    public void MissSwing()
    {
        tutorialMissPanel.SetActive(true);
        Invoke("CloseMissPopup", 2);

        BackButtonManager.Instance.OnBackButtonPressed(ShowMenu);
    }

    public void CloseMissPopup()
    {
        tutorialMissPanel.SetActive(false);
    }

    /// <summary>
    /// Skips the walrus swing and launches the seal directly at half of maxPower on both axes, then
    /// enables the left boost.
    /// </summary>
    public void PerfectThrow()
    {
        speedActive = false;
        powerSlider.gameObject.SetActive(false);
        powerButton.SetActive(false);

        BabySeal.instance.Launch(maxPower * 0.5f, maxPower * 0.5f);
        boostLeftButton.SetActive(true);
    }

    void WentOffScreen()
    {
        // Leaving the screen ends any boost in progress.
        BoostDownReleased();
    }

    /// <summary>
    /// In the Addison state, each moving touch adds |dx| + |dy| of its frame delta, so a delta of
    /// (3, -4) adds 7.
    /// </summary>
    void AddisonControls()
    {
        if (BabySeal.instance.GetCurrentSealState() == SealState.Addison)
        {
            foreach (UnityEngine.Touch touch in Input.touches)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Moved:
                        float swipeMagnitude = Mathf.Abs(touch.deltaPosition.x) + Mathf.Abs(touch.deltaPosition.y);
                        _currentAddison.AddSwipeMagnitude(swipeMagnitude);
                        break;

                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Stricter than the isBoosting field: also needs boost power above the minimum and the Default
    /// state.
    /// </summary>
    public bool IsBoosting()
    {
        return isBoosting &&
            PlayerInventory.instance.GetBoostPower() > GameConstants.northernLightsMinToUse &&
            BabySeal.instance.GetCurrentSealState() == SealState.Default;
    }

    /// <summary>
    /// Ignored while riding a car, when dead, or when the lights power is not ready. Otherwise each
    /// obstacle state handles the press its own way.
    /// </summary>
    public void NorthernLightsPressed()
    {
        if (BabySeal.instance.ridingCar || BabySeal.instance.isDead)
            return;

        if ( !BabySeal.instance.LightsPowerIsReady() )
            return;

        switch ( BabySeal.instance.GetCurrentSealState() )
        {
            case SealState.GayBot:
                isBoosting = true;
                break;

            case SealState.Addison:
                break;

            case SealState.October:
                _currentOctober.AddClick();
                break;

            case SealState.Crad:
                _currentCrad.SetCradPower();
                break;

            default:
                // Tutorial
                if ( isTutorial ) 
                {
                    isTutorial = false;
                    boostRightButton.SetActive(true);
                    boostLeftButton.SetActive(true);
                    ResumeFromTutorial ();
                    BabySealHud.instance.contents.SetActive(true);
                    Time.timeScale = 1; 
                }
                if( SkyTracker.instance.isTracking )
                {
                    return;
                }

                // The flag is set first because IsBoosting checks it; the sound, the Lights pose
                // and the casting start only when power and state also pass.
                isBoosting = true;
                if ( instance.IsBoosting() ) 
                {
                    SoundManager.instance.PlaySoundEffect( GameConstants.SOUND_Puking, 0, false );
                    BabySeal.instance.SetSealPose( SealPose.Lights );
                    CastDownLights.instance.StartCasting();

                }
                break;
        }
    }

    /// <summary>
    /// Every path clears isBoosting. A seal in a state without its own case leaves the Lights pose
    /// for Air and returns to the Default state.
    /// </summary>
    public void NorthernLightsReleased()
    {
        switch (BabySeal.instance.GetCurrentSealState())
        {
            case SealState.GayBot:
                break;

            case SealState.October:
                _currentOctober.ReleaseClick();
                break;

            case SealState.Addison:
                break;

            case SealState.Crad:
                break;

            default:
                // normal
                if ( isBoosting && BabySeal.instance.currentPose == SealPose.Lights )
                {
                    BabySeal.instance.SetSealPose( SealPose.Air );
                }
                BabySeal.instance.SwitchSealState( SealState.Default );
                break;
        }

        isBoosting = false;
    }

    public void BoostDownPressed()
    {
        // Riding a car blocks it; a press during the tutorial leaves it the same way as
        // NorthernLightsPressed.
        if (BabySeal.instance.ridingCar)
            return;

        if (isTutorial)
        {
            isTutorial = false;
            boostRightButton.SetActive(true);
            boostLeftButton.SetActive(true);
            ResumeFromTutorial();
            BabySealHud.instance.contents.SetActive(true);
            Time.timeScale = 1;
        }


        if (SkyTracker.instance.isTracking)
        {
            return;
        }
    }

    public void BoostDownReleased()
    {
        // Shared by key release, going off-screen and PauseGame.
        isBoosting = false;
    }

    /// <summary>
    /// Blocked during a video or transition. It switches to close-style tweens, hides the challenge
    /// panel, shows the main panel with menu music, and sets the menu camera mode.
    /// </summary>
    public void ShowMenu()
    {
        if (watchingVideo || PanelManager.instance.inTransition)
        {
            return;
        }

        powerTween.animationCurve = TweenController.Instance.basicCurve;

        if(challengePanel.isShowing)
        {
            challengePanel.Hide();
        }

        BabySealHud.instance.WillClose();
        PanelManager.instance.ShowPanel(PanelType.Main, true);
        SoundManager.instance.PlayMenuMusic();

        CameraFollow.instance.SetCameraMode(true);
    }

    public void ShowTapTutorial()
    {
        // Each of these three tutorials shows once per device, recorded by a PlayerPrefs flag set
        // to 1.
        if (PlayerPrefs.GetInt("has_tapped", 0) == 1)
            return;

        PlayerPrefs.SetInt("has_tapped", 1);
        tutorialTapPanel.SetActive(true);
    }

    public void ShowSwipeTutorial()
    {
        if (  PlayerPrefs.GetInt("has_swiped", 0) == 1)
         return;

        PlayerPrefs.SetInt("has_swiped", 1);
        tutorialSwipePanel.SetActive(true);
    }

    public void ShowStopTutorial()
    {
        if (PlayerPrefs.GetInt("has_stopped", 0) == 1)
            return;

        PlayerPrefs.SetInt("has_stopped", 1);
        tutorialStopPanel.SetActive(true);
    }

    public void ShowLaunchTutorial(bool first = true)
    {
        // true shows the press panel and false shows the release panel, never both at once.
        tutorialPressPanel.SetActive(first);
        tutorialReleasePanel.SetActive(!first);
    }

    public void ResumeFromTutorial()
    {
        tutorialPressPanel.SetActive(false);
        tutorialReleasePanel.SetActive(false);
        tutorialTapPanel.SetActive(false);
        tutorialSwipePanel.SetActive(false);
        tutorialStopPanel.SetActive(false);
        tutorialMissPanel.SetActive(false);
    }

    /// <summary>
    /// Builds an Android ACTION_SEND plain-text intent with a subject and text, wraps it in a
    /// chooser and starts it from Unity's current activity; it needs the Android Java bridge, so it
    /// only works in an Android build.
    /// </summary>
    public void ShareButton()
    {
        if (watchingVideo)
            return;

        string message = "Trumped";

        string url = "http://game.example/share";

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), message);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), url);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", jChooser);
    }

    public void PauseGame()
    {
        // Only pauses from full speed: any time scale below 1, including 0 for an existing pause,
        // makes it return.
        if (Time.timeScale < 1.0f)
            return;

        Time.timeScale = 0;

        isPaused = true;
        hudObject.SetActive(false);
        pauseObject.SetActive(true);
        BabySealHud.instance.contents.SetActive(false);
        BoostDownReleased();

        BackButtonManager.Instance.OnPopupBackButtonPressed(ResumeGame);
    }

    /// <summary>
    /// Always restores the time scale to 1, whatever it was before the pause.
    /// </summary>
    public void ResumeGame()
    {
        Time.timeScale = 1;

        isPaused = false;
        hudObject.SetActive(true);
        pauseObject.SetActive(false);
        BabySealHud.instance.contents.SetActive(true);
        // Resumed by a button, the pause's back handler would otherwise swallow the next back press.
        BackButtonManager.Instance.OnPopupBackButtonPressed(null);

    }

    /// <summary>
    /// Stops if no rewarded video is ready. After confirmation it shows a loading alert and blocks
    /// the dialog before the video starts.
    /// </summary>
    public void WatchAdButton()
    {
		if (!TelmeTraManager.Instance.IsVideoAvailable())
        {
            Debug.LogError("Rewarded Video not ready");
            return;
        }

        Dialog.instance.ShowConfirmation(GameConstants.DIALOG_AskVideo, delegate ()
        {
            Dialog.instance.ShowAlert("Loading...");
            Dialog.instance.Block(true);

			TelmeTraManager.Instance.ShowVideo();
        });

    }


    /// <summary>
    /// Calling these with no argument clears the reference.
    /// </summary>
    public void SetCurrentAddisonObstacle( ObstacleAddison addison = null )
    {
        this._currentAddison = addison;
    }

    public void SetCurrentCradObstacle( ObstacleCrad crad = null )
    {
        this._currentCrad = crad;
    }

    public void SetCurrentOctoberObstacle( ObstacleOctober october = null )
    {
        this._currentOctober = october;
    }

}
