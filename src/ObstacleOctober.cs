/*
 * Runs the October event character. Each spawn resets it and plays its running animation. When the
 * seal hits it, it spawns coins, waits for the tutorial panel to close, then plays a portal
 * animation while holding the seal. Taps are counted only between frames 4 and 26 of that
 * animation. ReleaseSeal launches the seal with a speed that grows with the clamped tap count and
 * ends the event, and FinishedThrow returns to running.
 */
using UnityEngine;
using System.Collections;

public class ObstacleOctober : MonoBehaviour {

    /// <summary>
    /// Holds whichever instance ran Start last; each pooled copy overwrites it.
    /// </summary>
    public static ObstacleOctober october;

    public Transform sealLaunchPoint;

    public EventAnimation bodyAnimation;
    public EventAnimation runningAnimation;

    public UISprite seal;

    public bool allowInteraction;

    /// <summary>
    /// Raw tap count, which may exceed the limit; GetClickCount clamps it.
    /// </summary>
    public int _clickCount;

    private StartSpecialEvent eventStarter;

    void Start() {
        october = this;

        eventStarter = GetComponent<StartSpecialEvent>();
    }

    /// <summary>
    /// Subscribing only while enabled keeps parked pool copies from reacting, and the paired
    /// removal prevents duplicate handlers after re-enabling.
    /// </summary>
    void OnEnable() {
        EventManager.onEventEnd += Reset;
    }

    void OnDisable() {
        EventManager.onEventEnd -= Reset;
    }

    /// <summary>
    /// The state argument is ignored. Releasing isHolding lets ObstacleManager.Update park the
    /// obstacle again.
    /// </summary>
    void Reset(SealState state) {
        GetComponent<Obstacle>().isHolding = false;
        allowInteraction = false;

        _clickCount = 0;
    }

    void ObstacleInit() {
        Reset(SealState.October);

        StartRun();
    }

    void HitBySeal(BabySeal seal) {
        CoinManager.instance.SpawnEventCoins(sealLaunchPoint.position);

        StartCoroutine(HoldDelay());

        BabySealControls.instance.SetCurrentOctoberObstacle(this);
    }

    public void StartRun() {
        bodyAnimation.Stop();
        bodyAnimation.gameObject.SetActive(false);

        runningAnimation.gameObject.SetActive(true);

        seal.enabled = false;

        runningAnimation.StartAnimationWithFrames(GameConstants.ANIMATION_OctoberRun);
    }

    /// <summary>
    /// Waits one frame, then keeps waiting while the tutorial panel is shown, before starting the
    /// hold.
    /// </summary>
    IEnumerator HoldDelay() {
        yield return null;

        while (Dialog.instance.tutorialPanel.activeSelf) {
            yield return null;
        }

        StartHold();
    }

    public void StartHold() {
        runningAnimation.Stop();
        runningAnimation.gameObject.SetActive(false);

        bodyAnimation.gameObject.SetActive(true);

        SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_OctoberPortalClose);

        GetComponent<Obstacle>().isHolding = true;

        // Frames 4 and 26 open and close the window in which AddClick counts taps.
        bodyAnimation.AddAction(RegisterForTaps, 4);
        bodyAnimation.AddAction(UnregisterForTaps, 26);

        bodyAnimation.StartAnimationWithFrames(GameConstants.ANIMATION_OctoberPortal, ReleaseSeal, FinishedThrow, loop:false);
    }

    public void ReleaseSeal() {
        BabySeal.instance.transform.position = sealLaunchPoint.position;
        BabySeal.instance.sprite.enabled = true;

        // The direction is (2,1,0) normalized, about (0.894, 0.447, 0). The speed is 2.625 per tap
        // plus 7.5, so 0 taps gives 7.5 and 4 taps gives 18.
        BabySeal.instance.rigidBody.velocity = new Vector3(2, 1, 0).normalized * (2.625f * GetClickCount() + 7.5f);
        BabySeal.instance.maxSpeedBonus = 10f;

        // With no taps, the October tutorial pref and the "has_tapped" key are deleted.
        if (GetClickCount() < 1) {
            PlayerPrefs.DeleteKey(GameConstants.tutorials[TutorialTrigger.October].pref);
            PlayerPrefs.DeleteKey("has_tapped");
        }

        BabySeal.instance.GetSealParticles().portalTrail.Play(2);

        SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_OctoberPortalClose);

        Time.timeScale = 1f;

        BabySealControls.instance.ResumeFromTutorial();

        eventStarter.EndSpecialEvent();
    }

    public void RegisterForTaps() {
        EventManager.instance.october.gauge.SetActive(true);
        BabySealControls.instance.ShowTapTutorial();

        allowInteraction = true;
    }

    public void UnregisterForTaps() {
        BabySealControls.instance.ResumeFromTutorial();

        allowInteraction = false;
    }

    public void FinishedThrow() {
        _clickCount = 0;

        StartRun();
    }

    /// <summary>
    /// Ignored outside the tap window. Otherwise the running count goes to the event gauge.
    /// </summary>
    public void AddClick() {
        if (!allowInteraction) { return; }
        ++_clickCount;

        EventManager.instance.october.AddPower(_clickCount);
    }

    public void ReleaseClick() {
        if (!allowInteraction) { return; }
    }

    /// <summary>
    /// Clamps the count to 0..numberOfOctoberTaps; for example, with a limit of 4, 7 taps gives 4.
    /// </summary>
    public int GetClickCount() {
        return Mathf.Clamp(_clickCount, 0, GameConstants.numberOfOctoberTaps);
    }
}
