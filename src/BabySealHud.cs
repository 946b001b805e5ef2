/*
 * Shows the in-run HUD from PlayerInventory and BabySeal data: current and best distance, coins
 * with a pop animation, the northern-lights gauge and a warning that clears itself. Update redraws
 * the gauge from currentBoostAmount and the distance while the seal flies. UpdateCoinLabel,
 * CoinParticles and CoinDown share the playingCoins flag to grow, hold and shrink the coin
 * counter. CheckScore records a finished distance and saves the inventory.
 */
using System.Collections;
using UnityEngine;


public class BabySealHud : MonoBehaviour
{
    public static BabySealHud instance;

    public GameObject contents;

    public UILabel distance;
    public UILabel maxDistance;

    public UILabel coinsLabel;
    public UILabel bonusCoinsLabel;

    public CollectPopup collectionPopup;

    public UILabel warningLabel;

    public TweenPosition lightsTween;
    public TweenPosition coinsTween;

    public ObjectShake[] shakeObjects;

    public TweenScale coinScaleTween;

    /// <summary>
    /// Cached boost value set by Init and UpdateNorthernLights; the gauge reads this, not the
    /// inventory.
    /// </summary>
    public float currentBoostAmount;

    public UISlider northernLightsSlider;

    /// <summary>
    /// True from the start of CoinParticles until CoinDown is most of the way through shrinking.
    /// </summary>
    bool playingCoins;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        PlayerInventory.instance.ResetCurrentCollectedCoins();
        UpdateBestLabel(PlayerInventory.instance.GetBestDistance());
    }

    public void Init()
    {
        ResetDistance();

        PlayerInventory.instance.ResetCurrentCollectedCoins();
        currentBoostAmount = PlayerInventory.instance.GetBoostPower();

        PlayerInventory.instance.ResetCurrentCollectedCoins();
        coinScaleTween.ResetForForward();
    }

    void OnEnable()
    {
        // On show, the tweens wait half a second and the lights bounce; WillClose removes the
        // delay and uses the basic curve for closing. TweenController is checked because it may
        // not exist yet.
        lightsTween.delay = 0.5f;
        coinsTween.delay = 0.5f;

        if (TweenController.Instance)
        {
            lightsTween.animationCurve = TweenController.Instance.bounceCurve;
        }
    }

    public void WillClose()
    {
        lightsTween.delay = 0;
        coinsTween.delay = 0;

        lightsTween.animationCurve = TweenController.Instance.basicCurve;
    }

    void Update()
    {
        // boost control
        northernLightsSlider.value = currentBoostAmount / PlayerInventory.instance.GetBoostCapacity();

        // distance display
        if (BabySeal.instance != null && BabySeal.instance.isFlying)
        {
            distance.text = BabySeal.instance.GetDistance() + " M";

            // While the sky tracker is tracking and no tutorial panel is open, boost power grows
            // and the recharge tutorial is requested each frame.
            if (SkyTracker.instance.isTracking)
            {
                if (!Dialog.instance.tutorialPanel.activeSelf)
                {
                    PlayerInventory.instance.GainBoostPower();
                    Dialog.instance.ShowTutorial(TutorialTrigger.NorthernLightsRecharge);
                }
            }
        }
    }

    public void ResetDistance()
    {
        distance.text = "0" + " M";
    }

    public void UpdateBestLabel(int distance)
    {
        maxDistance.text = distance + " M";
    }

    public void UpdateNorthernLights(float amount, bool instant = true)
    {
        currentBoostAmount = amount;
    }

    public void ShakeAll(float duration)
    {
        foreach(var o in shakeObjects)
        {
            o.Shake(duration);
        }
    }

    public void UpdateCoinLabel( bool playParticles = true )
    {
        // Skipped while the HUD is inactive, because StartCoroutine fails on an inactive object.
        if (!gameObject.activeSelf)
            return;


        bonusCoinsLabel.text = PlayerInventory.instance.GetCurrentCoinMultiplier().ToString();

        if ( !( playingCoins ) && playParticles )
        {
            StartCoroutine( CoinParticles() );
        }
        else if (playingCoins && playParticles)
        {
            coinsLabel.text = PlayerInventory.instance.GetCurrentCollectedCoins().ToString();
            // A coin that arrives mid-pop restarts CoinDown, so the counter stays large until 0.8
            // s after the last coin.
            StopCoroutine("CoinDown");
            StartCoroutine("CoinDown");
        }
        else
        {
            coinsLabel.text = PlayerInventory.instance.GetCurrentCollectedCoins().ToString();
        }


    }

    IEnumerator CoinParticles()
    {
        playingCoins = true;
        coinScaleTween.ResetForForward();
        coinScaleTween.PlayForward();
        coinsLabel.text = PlayerInventory.instance.GetCurrentCollectedCoins().ToString();

        yield return new WaitForSeconds(coinScaleTween.duration);

        coinsLabel.text = PlayerInventory.instance.GetCurrentCollectedCoins().ToString();
        StopCoroutine("CoinDown");
        StartCoroutine("CoinDown");
    }

    IEnumerator CoinDown()
    {
        yield return new WaitForSeconds(0.8f);
        coinScaleTween.ResetForBackward();
        coinScaleTween.PlayReverse();
        // playingCoins clears at 70% of the shrink, so a coin in the last 30% starts a fresh pop.
        yield return new WaitForSeconds(coinScaleTween.duration * 0.7f);
        playingCoins = false;
    }

    /// <summary>
    /// Every call adds to the total distance; the best changes only when the score is strictly
    /// higher.
    /// </summary>
    public void CheckScore(int score)
    {
        PlayerInventory.instance.AddToTotalDistance(score);

        if (PlayerInventory.instance.GetBestDistance() < score)
        {
            PlayerInventory.instance.SetNewBestDistance(score);
        }

        PlayerInventory.instance.SavePlayerInventory();
    }

    public void PlayClickSound()
    {
        SoundManager.instance.PlaySoundEffect(GameConstants.SOUND_MenuClick);
    }

    public void SetWarning(string message)
    {
        warningLabel.text = message;
        // Restarting the sequence gives each new message a full 3 s before the label clears.
        StopCoroutine("WarningSequence");
        StartCoroutine("WarningSequence");
    }

    IEnumerator WarningSequence()
    {
        yield return new WaitForSeconds(3);
        warningLabel.text = string.Empty;
    }
}
