using System.Collections;
using TimeTools;
using UnityEngine;

/// <summary>
/// Drives the player character through a run: launch, flight, ground bounces, boosting, the jet
/// ride and the stop that ends the run. Only one is expected per scene, since Awake overwrites the
/// static instance.
/// </summary>
public class BabySeal : MonoBehaviour
{
    public static BabySeal instance;
    public Vector3 debugVelocity;

    [HideInInspector] public bool isFlying;
    [HideInInspector] public bool isDead;
    [HideInInspector] public bool hitWater;
    [HideInInspector] public bool ridingCar;
    [HideInInspector] public bool hitWall;
    [HideInInspector] public bool hitFatBird;

    public UISprite sprite;
    public UISprite ridingSprite;
    public Collider sealCollider;
    public BoxCollider gayBotCollider;
    public Rigidbody rigidBody;

    [HideInInspector] public bool gayBotGravity = true;

    public Transform startTrans;
    public UITexture background;
    public BoxCollider startPlatformCollider;
    public ObstacleManager eventObstacleManager;

    [HideInInspector] public float step;
    [HideInInspector] public float lastXPos;
    private int lastAirPoseIndex;
    
    private SealParticles _sealParticles;
    private Vector3 _previousFrameVelocity;

    private Transform currentCarPos;


    [Header("Gaybot Stuff")]
    public UISprite gayBotSprite;
    public AudioSource gayBotJetAudio;
    
    TimeControls _tc;

    public SealState _currentState;
    
    private GameObject _currentSpecialEventUI;

    [Space(10f)]
    public Ground ground;

    public HoldRotation squisher;

    private bool falling;

    public float maxSpeedBonus;

    public GameObject deathPoacherPrefab;

    public SealPose currentPose;
    private System.DateTime launchTime;
    public float baseLightsPower;
    public float maxLightsPower;
    public float minLightsPower;
    private float randTime;
    private int idlePose;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        EventManager.onEventStart += SwitchSealState;
    }

    void OnDisable()
    {
        EventManager.onEventStart -= SwitchSealState;
    }

    void Start()
    {
        _tc = gameObject.AddMissingComponent<TimeControls>();
        _sealParticles = GetComponent<SealParticles>();
        ChangeSealAtlas(PlayerInventory.instance.GetSealName());
        // Delayed half a second so the start marker records the position after the scene has
        // settled, not the spawn position.
        Invoke("SetPos", 0.5f);
    }

    public void SetPos()
    {
        startTrans.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }

    public void Reset()
    {
        EventManager.instance.AnnounceNewRound();
        // Coroutines started by name can only be stopped by name, so these strings must match the
        // method names exactly.
        StopCoroutine("WallSequence");
        StopCoroutine("WaterSequence");
        
        IgnoreSeal();
        gayBotSprite.enabled = false;
        ground.UpdateGroundPhysics();
        SetSealPose(SealPose.Idle);

        transform.position = startTrans.position;
        transform.localRotation = Quaternion.identity;
        rigidBody.angularVelocity = Vector3.zero;
        rigidBody.velocity = Vector3.zero;
        rigidBody.useGravity = true;
        rigidBody.constraints = GameConstants.standardConstraints;
        rigidBody.isKinematic = false;
        sealCollider.enabled = true;
        sealCollider.material.bounciness = GameConstants.standardBounciness;
        sprite.enabled = true;
        ridingSprite.enabled = false;
        startPlatformCollider.enabled = true;

        isFlying = false;
        isDead = false;
        hitWater = false;
        ridingCar = false;
        hitWall = false;
        hitFatBird = false;
        // Reset leaves this false even though the field's initial value is true.
        gayBotGravity = false;

        ChallengeRecorder.instance.ResetRun();
        BestDistanceSign.instance.SetBestSign();

        PlayerInventory.instance.SetMinBoostPower();
        PlayerInventory.instance.SetUpgradedFriction();
        EventManager.instance.Reset();

        BabySealControls.instance.Init();
        BabySealHud.instance.ResetDistance();
        CameraFollow.instance.Resume();

        Walrus.instance.Init();
        _sealParticles.smokeTrail.Stop(false);
        _sealParticles.fightCloud.Stop(false);

        Input.multiTouchEnabled = false;

        _currentState = SealState.Default;
        // Runs after EventManager and the controls are reset so the new round starts with a full
        // boost.
        PlayerInventory.instance.SetMaxBoostPower();
    }

    public void Launch(float xForce, float yForce)
    {
        xForce *= PlayerInventory.instance.GetClubModifierX();
        yForce *= PlayerInventory.instance.GetClubModifierY();

        // Floor on horizontal force is applied after the club modifier, so a weak swing still
        // moves forward at least 20 before the 0.6 scaling below, which makes 12.
        if (xForce < 20)
        {
            xForce = 20;
        }


        // The power bar picks the launch effect: below 0.5 nothing, from 0.5 up to 0.97 a smoke
        // trail, and from 0.97 to 1 a shake with a stronger trail.
        if (BabySealControls.instance.powerSprite.fillAmount < 0.5f)
        {
        } 
        else if(BabySealControls.instance.powerSprite.fillAmount < 0.97f)
        {
            _sealParticles.smokeTrail.Play(2.5f, 0);
            
        }
        else if (BabySealControls.instance.powerSprite.fillAmount <= 1f)
        {
            BabySealHud.instance.ShakeAll(0.2f);
            BabySealControls.instance.isMaxPower = false;
            _sealParticles.smokeTrail.Play(1, 1);
           
        }
        
        Invoke("DelayPauseAppearance", 1f);

        launchTime = System.DateTime.Now;
        CameraFollow.instance.Hang(0.6f);
        xForce = xForce * 0.6f;
        yForce = yForce * 0.8f;

        rigidBody.AddForce(new Vector3(xForce, yForce, 0));
        // Torque is always negative on z, so the spin direction is fixed and only its strength
        // varies.
        rigidBody.AddTorque(new Vector3(0, 0, Random.Range(-50f, -150f)));
        // Random start index; SetSealPose advances it by one before use, so the first air pose is
        // the one after this index.
        lastAirPoseIndex = Random.Range(0, GameConstants.sealAirPoses.Length);
        SetSealPose(SealPose.Air);

        WatchSeal();
        startPlatformCollider.enabled = false;
        Input.multiTouchEnabled = true;

        PlayerInventory.instance.AddLaunchToTotal();
        YerdyHandler.Instance.LogFeature("Launched_Seal");
    }

    public void DelayPauseAppearance()
    {
        BabySealControls.instance.pauseButton.SetActive(true);
        BackButtonManager.Instance.OnBackButtonPressed(BabySealControls.instance.PauseGame);
    }

    /// <summary>
    /// Same as StopSeal except the end screen is not shown.
    /// </summary>
    public void RestartSeal()
    {
        // Lifts the character to local y 30 and clears its velocity so it rests above the ground.
        transform.localPosition = new Vector3(transform.localPosition.x, 30f, 0f);
        transform.localRotation = Quaternion.identity;
        rigidBody.velocity = Vector3.zero;
        rigidBody.constraints = GameConstants.standardConstraints;

        BabySealControls.instance.isBoosting = false;
        EventManager.instance.AnnounceSealDied();

        isDead = true;
        isFlying = false;

        IgnoreSeal();
        SetSealPose(SealPose.Stopped);
    }

    public void StopSeal()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, 30f, 0f);
        transform.localRotation = Quaternion.identity;
        rigidBody.velocity = Vector3.zero;
        rigidBody.constraints = GameConstants.standardConstraints;

        BabySealControls.instance.isBoosting = false;
        EventManager.instance.AnnounceSealDied();

        isDead = true;
        isFlying = false;

        IgnoreSeal();
        Invoke("ShowEndGameScreen", 1.5f);
        SetSealPose(SealPose.Stopped);
    }

    /// <summary>
    /// Stops any running watchers first so a second call never leaves duplicate coroutines running.
    /// </summary>
    public void WatchSeal()
    {
        IgnoreSeal();
        StartCoroutine("WatchForEndOfFlight");
        StartCoroutine("WatchForStopOfFlight");
    }

    public void IgnoreSeal()
    {
        StopCoroutine("WatchForEndOfFlight");
        StopCoroutine("WatchForStopOfFlight");
    }

    /// <summary>
    /// Ends the flight after three straight slow frames, where vertical speed is under 0.5 and
    /// total speed is under 2. While local y stays above 76 the loop never exits, so a mid-air
    /// stall cannot end the run.
    /// </summary>
    IEnumerator WatchForStopOfFlight()
    {
        int stillFrameCount = 0;
        // One second of grace so the near-zero speed right at launch does not count as stopped.
        yield return new WaitForSeconds(1f);
        while ((stillFrameCount < 3 && (!hitWater) && !isDead) || transform.localPosition.y > 76f)
        {
            yield return null;
            if (Mathf.Abs(rigidBody.velocity.y) < 0.5f && rigidBody.velocity.magnitude < 2)
            {
                stillFrameCount++;
            }
            else
            {
                stillFrameCount = 0;
            }
        }

        FreezeSeal();
    }

    public void CatchSeal()
    {
        IgnoreSeal();
        StopSeal();
        FreezeSeal();
    }

    public void FreezeSeal()
    {
        transform.localRotation = Quaternion.identity;
        rigidBody.constraints = GameConstants.skidConstraints;
        PlayerInventory.instance.SetSkidFriction();

        // Still moving right means it skids: it is marked dead now and fully stopped two seconds
        // later by KillSeal.
        if (rigidBody.velocity.x > 1)
        {
            rigidBody.constraints = GameConstants.skidConstraints;
            Invoke("KillSeal", 2f);
            isDead = true;
            BabySealControls.instance.isBoosting = false;
            SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_Skid, 0, false);
        }
        else
        {
            SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_ClubSeal, 0, false);
        }
        SetSealPose(SealPose.Stopped);
    }


    void KillSeal()
    {
        rigidBody.velocity = new Vector3(0, 0, 0);
        rigidBody.constraints = GameConstants.skidConstraints;
    }

    /// <summary>
    /// Sets isFlying at the start, then ends the run once speed stays under 0.05 for five frames,
    /// or when water or death cuts the loop short.
    /// </summary>
    IEnumerator WatchForEndOfFlight()
    {
        isFlying = true;
        int stillFrameCount = 0;

        yield return new WaitForSeconds(0.5f);
        while (stillFrameCount < 5 && !hitWater && !isDead)
        {
            yield return null;
            if (Mathf.Abs(rigidBody.velocity.magnitude) < 0.05f)
            {
                stillFrameCount++;
            }
            else
            {
                stillFrameCount = 0;
            }
        }

        SealDeath();
        SetSealPose(SealPose.Stopped);
        yield return new WaitForSeconds(1f);
        isFlying = false;
        yield return new WaitForSeconds(0.5f);
        ShowEndGameScreen();
    }

    void OnCollisionEnter(Collision collision)
    {
        // && binds tighter than ||, so in EventWindDown state any collision, not only with Ground,
        // triggers the bounce.
        if (collision.gameObject.CompareTag("Ground") && !hitWater && GetCurrentSealState() == SealState.Default
            || GetCurrentSealState() == SealState.EventWindDown)
        {
            LaunchUp(80f);
            // Landing after an event wind-down puts the state back to Default.
            SwitchSealState(SealState.Default);

            if (rigidBody.velocity.magnitude > 2.5f)
            {
                CameraShake.instance.ShakeCamera(0.07f, 0.1f);
            }
        }
    }
    
    IEnumerator WaterSequence()
    {
        rigidBody.velocity = Vector3.zero;
        rigidBody.isKinematic = true;
        hitWater = true;
        sprite.enabled = false;

        float elapsedTime = 0f;
        float yTarget = -15f;
        float yPos = -100f;
        float xPos = transform.localPosition.x;

        yield return new WaitForSeconds(1f);
        transform.localPosition = new Vector3(xPos, yPos, 0f);
        sprite.enabled = true;
        SetSealPose(SealPose.Water);

        // The lerp factor grows by half the frame time each frame, so the rise from -100 to -15
        // eases in and ends within about two seconds.
        while (Mathf.Abs(yPos - yTarget) > 0.1f && hitWater)
        {
            yPos = Mathf.Lerp(yPos, yTarget, elapsedTime);
            transform.localPosition = new Vector3(xPos, yPos, 0f);
            elapsedTime += Time.deltaTime / 2f;
            yield return new WaitForEndOfFrame();
        }

        elapsedTime = 0f;
        bool isUp = false;
        // Bobs between -15 and -30 until hitWater is cleared from outside.
        while (hitWater)
        {
            yTarget = isUp ? -15f : -30f;
            // The wider 1-unit tolerance here lets each bob leg finish before the lerp slows to a
            // crawl.
            while (Mathf.Abs(yPos - yTarget) > 1f)
            {
                yPos = Mathf.Lerp(yPos, yTarget, elapsedTime);
                transform.localPosition = new Vector3(xPos, yPos, 0f);
                elapsedTime += Time.deltaTime / 2f;
                yield return new WaitForEndOfFrame();
            }
            elapsedTime = 0f;
            isUp = !isUp;
        }
    }

    public void HitWall()
    {
        StartCoroutine("WallSequence");
    }

    IEnumerator WallSequence()
    {
        IgnoreSeal();
        rigidBody.velocity = Vector3.zero;
        rigidBody.isKinematic = true;
        hitWall = true;
        transform.localRotation = Quaternion.identity;
        SwitchSealState(SealState.EventWindDown);

        float fallSpeed = 0;
        // Drop speed grows each frame until local y reaches 40.
        while (transform.localPosition.y > 40f)
        {
            fallSpeed += Time.deltaTime;
            transform.Translate(0f, -fallSpeed, 0f);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        rigidBody.isKinematic = false;
        SetSealPose(SealPose.Stopped);
        SealDeath();

        yield return new WaitForSeconds(1f);
        isFlying = false;
        yield return new WaitForSeconds(0.5f);
        ShowEndGameScreen();
    }
    
    public void ActivateDangerCar(Transform pos)
    {
    }

    public void FollowCar()
    {
    }

    /// <summary>
    /// Puts the character on the jet vehicle at the given transform. The flight watchers are
    /// stopped so the jet ride cannot end the run early.
    /// </summary>
    public void ActivateGayBot(Transform pos)
    {
        sprite.enabled = false;
        ridingSprite.enabled = true;
        gayBotGravity = false;
        rigidBody.useGravity = false;
        GaybotFlashRed.instance.StartFlash();
        gayBotCollider.enabled = true;
        IgnoreSeal();
        GetSealParticles().gayBotJetStream.Play(false);
        rigidBody.isKinematic = false;
        transform.position = pos.position;
        transform.rotation = pos.rotation;
        gayBotSprite.enabled = true;
        SwitchSealState(SealState.GayBot);
        SetSealPose(SealPose.Cart);
        // Starts at the speed cap, so the FixedUpdate clamp does not reduce it.
        rigidBody.velocity = new Vector3(PlayerInventory.instance.GetMaxSpeed(), 0f, 0f);
        rigidBody.constraints = RigidbodyConstraints.FreezeRotation;
        BabySealControls.instance.pauseButton.SetActive(false);
        // Clears the back-button handler so the game cannot be paused during the ride.
        // DeactivateGayBot restores it.
        BackButtonManager.Instance.OnBackButtonPressed(null);
        GooglePlayIntegration.Instance.RideGaybot();
    }

    public void StartGaybotSequence()
    {
        gayBotJetAudio.volume = SoundManager.instance.GetSoundVolume();
        gayBotJetAudio.Play();        
        StartCoroutine(GaybotSequence());
    }

    /// <summary>
    /// Uses unscaled real time, so time-scale changes do not change the ride length. Gravity turns
    /// on after 0.5 s, and the ride ends after gaybotDuration.
    /// </summary>
    public System.Collections.IEnumerator GaybotSequence()
    {
        float gravityOnTime = Time.realtimeSinceStartup + 0.5f;
        float endTime = Time.realtimeSinceStartup + GameConstants.gaybotDuration;

        CoinManager.instance.SpawnCoins(transform.position + new Vector3(5, 0, 0), new Vector2(1, 3), null);
        
        while (Time.realtimeSinceStartup < gravityOnTime)
        {
		    yield return 0;
        }

        EnableGravity();

        while (Time.realtimeSinceStartup < endTime)
        {
		    yield return 0;
        }

        DeactivateGayBot();
    }

    public void DisableGravity()
    {
        gayBotGravity = false;
        rigidBody.useGravity = false;
    }    

    public void EnableGravity()
    {
        gayBotGravity = true;
        rigidBody.useGravity = true;
    }

    public void DeactivateGayBot()
    {
        sprite.enabled = true;
        ridingSprite.enabled = false;
        // Restarts the flight watchers that ActivateGayBot stopped, so the run can end normally
        // after the ride.
        WatchSeal();
        GaybotFlashRed.instance.EndFlash();
        gayBotCollider.enabled = false;
        rigidBody.isKinematic = false;
        gayBotSprite.enabled = false;
        SetSealPose(SealPose.Lights);
        // Fixed exit boost of 30 right and 30 up.
        rigidBody.velocity = new Vector3(30f, 30f, 0f);
        rigidBody.constraints = GameConstants.standardConstraints;
        SwitchSealState(SealState.Default);
        GetSealParticles().gayBotJetStream.Stop(false);
        GetSealParticles().flameBoost.Stop(false);
        GetSealParticles().explosion1.Play(false);
        CoinManager.instance.DisableAllCoins();
        SoundManager.instance.PlaySoundEffect("explode", 0, false);
        BabySealControls.instance.pauseButton.SetActive(true);
        BackButtonManager.Instance.OnBackButtonPressed(BabySealControls.instance.PauseGame);
        BabySealControls.instance.BoostDownReleased();
    }

    public void SealDeath()
    {
        BabySealControls.instance.isBoosting = false;
        EventManager.instance.AnnounceSealDied();
        isDead = true;
    }

    void ShowEndGameScreen()
    {
        BabySealHud.instance.WillClose();
        PanelManager.instance.ShowPanel(PanelType.GameOver, true, null);
        SoundManager.instance.PlayMenuMusic();
    }

    public void RefreshFromStore()
    {
        foreach (ObstacleManager obs in ObstacleManager.instances)
        {
            obs.Init();
        }
        Reset();
    }

    public void EndRun()
    {
        foreach (BackgroundManager bm in BackgroundManager.instances)
        {
            bm.Init();
        }
        foreach (ObstacleManager om in ObstacleManager.instances)
        {
            om.Init();
        }
        foreach (ParallaxBackground pb in ParallaxBackground.instances)
        {
            pb.Init();
        }
        Reset();
    }

    void Update()
    {
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.A))
        {
            Dialog.instance.ShowRewarded("Debug Reward", "4");
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            rigidBody.velocity = Vector3.zero;

        }
#endif

        // Eases the bonus toward zero at a rate scaled by frame time.
        maxSpeedBonus = Mathf.Lerp(maxSpeedBonus, 0f, 1f * Time.deltaTime);

        if (!ridingCar)
        {
            EmergencyChecks();
        }

        if (GetCurrentSealState() == SealState.GayBot)
        {
            // While on the jet ride, local y is held at 500 or above.
            rigidBody.transform.localPosition = new Vector3(rigidBody.transform.localPosition.x, Mathf.Clamp(rigidBody.transform.localPosition.y, 500f, Mathf.Infinity), rigidBody.transform.localPosition.z);
        }

        // On the change from rising to falling, the air pose switches to the next one, but only
        // above local y 650 and in Default or EventWindDown state.
        if (rigidBody.velocity.y > 0 && falling)
        {
            falling = false;
        }
        
        else if(rigidBody.velocity.y <= 0 && !falling)
        {
            falling = true;
            if ((GetCurrentSealState() == SealState.Default || GetCurrentSealState() == SealState.EventWindDown) && transform.localPosition.y > 650)
            {
                SetSealPose(SealPose.Air);
            }
            
            
        }

        // Falling below local y 0 puts it back at 100 with velocity (30, 100), so it stays in
        // play; the water sequence sinks and bobs it below 0 on purpose.
        if (transform.localPosition.y < 0 && !hitWater)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 100f, transform.localPosition.z);
            rigidBody.velocity = new Vector3(30f, 100f, 0f);
        }

        ColorSky();
    }

    void EmergencyChecks()
    {
        // Leftward velocity is zeroed, so horizontal motion is never backward.
        if (rigidBody.velocity.x < 0)
        {
            Vector3 velocity = rigidBody.velocity;
            velocity.x = 0;
            rigidBody.velocity = velocity;
        }

        if (transform.position.y < -50f)
        {
            SealDeath();
        }

        if (ridingCar)
        {
            if (currentCarPos != null)
            {
                transform.position = currentCarPos.position;
            }
        }
    }

    void ColorSky()
    {
        // Darkening starts at local y 1167. Each 2633 units above that adds 0.25, up to 0.5, so
        // the sky goes no darker than half brightness.
        float colorVal = Mathf.Clamp((-367f + transform.localPosition.y - 800f) / 2633f * 0.25f, 0f, 0.5f);
        colorVal = 1f - colorVal;
        background.color = new Color(colorVal, colorVal, colorVal);
    }

    void FixedUpdate()
    {
        // Records best height from world y plus 10.
        PlayerInventory.instance.CheckBestHeight((int)rigidBody.transform.position.y + 10);
        _previousFrameVelocity = GetComponent<Rigidbody>().velocity;

        if (rigidBody.velocity.magnitude > PlayerInventory.instance.GetMaxSpeed())
        {
            rigidBody.velocity = rigidBody.velocity.normalized * (PlayerInventory.instance.GetMaxSpeed());
        }
        // Upward speed cannot exceed 0.7 times horizontal speed. For example, with x at 20, y is
        // held to 14 or less. When x is 0 or less, y cannot be positive.
        rigidBody.velocity = new Vector3(rigidBody.velocity.x, Mathf.Clamp(rigidBody.velocity.y, float.NegativeInfinity, rigidBody.velocity.x * 0.7f), 0);

        rigidBody.angularDrag = transform.position.y < -10.4f ? GameConstants.groundAngularDrag : GameConstants.airAngularDrag;

        if (!ridingCar && BabySealControls.instance.IsBoosting())
        {
            HandleNorthernLights();
        }
        step = transform.position.x - lastXPos;
        lastXPos = transform.position.x;
    }

    public bool LightsPowerIsReady()
    {
        var ts = System.DateTime.Now - launchTime;
        return ts.TotalSeconds > 2;
    }

    /// <summary>
    /// Boost lift grows linearly as the distance below, from CastDownLights, shrinks. At distance 0
    /// it gives maxLightsPower. Past maxLightDistance it gives baseLightsPower while under 100, and
    /// 0 beyond that.
    /// </summary>
    private void HandleNorthernLights()
    {
        PlayerInventory.instance.ConsumeBoostPower();
        float newLightsPower = 0;

        newLightsPower = minLightsPower + (maxLightsPower - minLightsPower) * (GameConstants.maxLightDistance - CastDownLights.instance.distance) / GameConstants.maxLightDistance;
        newLightsPower = Mathf.Clamp(newLightsPower, minLightsPower, maxLightsPower);
        if ((CastDownLights.instance.distance > GameConstants.maxLightDistance) && (CastDownLights.instance.distance < 100f)) { newLightsPower = baseLightsPower; }
        else if ((CastDownLights.instance.distance > GameConstants.maxLightDistance)) { newLightsPower = 0; }
        // Close to the surface below, downward speed is cancelled so the boost holds the character
        // up.
        if (rigidBody.velocity.y < 0 && (CastDownLights.instance.distance < GameConstants.maxLightDistance)) { rigidBody.velocity = new Vector3(rigidBody.velocity.x, 0.01f, rigidBody.velocity.z); }

        // Turns the sprite upside down while boosting.
        rigidBody.rotation = Quaternion.Euler(new Vector3(0, 0, 180f));
        rigidBody.AddForce(5, newLightsPower, 0f, ForceMode.Force);
    }

    public int GetDistance()
    {
        // Distance units are 175 local units from x 280. For example, x 1155 gives 5. Values are
        // truncated toward zero.
        return (int) ((transform.localPosition.x - 280f) / 175f);
    }

    public int GetHeight()
    {
        // Height uses the same 175-unit scale from y 370.
        return (int) ((transform.localPosition.y - 370f) / 175f);
    }

    public float GetXSpeed()
    {
        return rigidBody.velocity.x;
    }

    public void Bounce(bool willChain = false, bool comingFromGround = false)
    {
        if (!isDead)
        {
            rigidBody.constraints = GameConstants.standardConstraints;
            if (GetCurrentSealState() == SealState.Default || GetCurrentSealState() == SealState.EventWindDown)
            {
                SetSealPose(SealPose.Air);
            }
        }
    }

    public void LaunchUp(float upwardForce)
    {
        rigidBody.AddForce(new Vector3(0, upwardForce, 0));
    }

    public void GroundBounce()
    {
        Bounce(false, true);
        ChallengeRecorder.instance.BounceOffGround();
        PlayerInventory.instance.AddBounceToTotal();
        if (rigidBody.velocity.magnitude > 2.5f)
        {
            squisher.Squish();
        }
    }

    public void ChangeSealAtlas(string currentSealName)
    {
        // The resource must exist and carry a UIAtlas component, otherwise a
        // NullReferenceException is thrown here.
        GameObject sealObject = Resources.Load(currentSealName) as GameObject;
        UIAtlas sealAtlas = sealObject.GetComponent<UIAtlas>();
        sprite.atlas = sealAtlas;
        ridingSprite.atlas = sealAtlas;
        eventObstacleManager.SwapSeal(sealAtlas);
        SkyTracker.instance.ChangeSealAtlas(currentSealName);
        SetSealPose(SealPose.Idle);
    }

    public void SwitchSealState(SealState state)
    {
        _currentState = state;

        switch (state)
        {
            case SealState.Addison:
                _currentSpecialEventUI = EventManager.instance.addison.gameObject;
                break;
            case SealState.Crad:
                _currentSpecialEventUI = EventManager.instance.crad.gameObject;
                break;
            case SealState.October:
                _currentSpecialEventUI = EventManager.instance.october.gameObject;
                break;
            default:
                _currentSpecialEventUI = null;
                break;
        }
    }

    public void SetSealPose(SealPose pose)
    {
        currentPose = pose;
        string poseName = string.Empty;
        switch (pose)
        {
            case SealPose.Idle:
                poseName = GameConstants.sealIdlePose;
                break;
            case SealPose.Air:
                lastAirPoseIndex = (lastAirPoseIndex + 1) % (GameConstants.sealAirPoses.Length);
                poseName = GameConstants.sealAirPoses[lastAirPoseIndex];
                break;
            case SealPose.Stopped:
                poseName = GameConstants.sealStopPose;
                break;
            case SealPose.Lights:
                poseName = GameConstants.sealLightsPose;
                break;
            case SealPose.Water:
                poseName = GameConstants.sealWaterPose;
                break;
            case SealPose.Fire:
                poseName = GameConstants.sealFirePose;
                break;
            case SealPose.Wall:
                poseName = GameConstants.sealWallPose;
                break;
            case SealPose.Cart:
                poseName = GameConstants.sealCarPose;
                break;
        }
        // Boosting overrides any requested pose with the lights pose.
        if (BabySealControls.instance.IsBoosting())
        {
            poseName = GameConstants.sealLightsPose;
        }
        sprite.spriteName = poseName;
    }

    public GameObject GetCurrentSpecialEventUI()
    {
        return _currentSpecialEventUI;
    }

    public SealState GetCurrentSealState()
    {
        return _currentState;
    }

    public SealParticles GetSealParticles()
    {
        return _sealParticles;
    }
}
