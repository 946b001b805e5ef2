/*
 * Loads and shows one MoPub interstitial at a time through a single object that persists across
 * scenes. Start runs Init only when TelmeTraManager enables interstitials. Init subscribes to the
 * MoPub interstitial events, picks the ad unit id from the screen resolution, waits two frames and
 * makes the first request. Two flags hold the state: a request is pending, or an ad is ready. A
 * load event moves pending to ready, showing clears ready, dismissal clears both and requests
 * again, and failure clears both and retries after 20 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BrinerexInterstitialManager : MonoBehaviour
{

    /// <summary>
    /// Set only when a load event answers a pending request. It is cleared by showing, by failure
    /// and by dismissal.
    /// </summary>
    private bool mopubInterstitialReady = false;
    /// <summary>
    /// True from the MoPub request until its load or failure event arrives, and used to refuse
    /// duplicate requests.
    /// </summary>
    private bool mopubInterstitialRequestPending = false;
    public static BrinerexInterstitialManager instance;

    private const string MoPubYerdyName = "MoPubInterstitial";


    private string unitID = string.Empty;
    // Use this for initialization
    void Awake()
    {
        // Any later copy destroys itself, so the static instance and the event subscriptions stay
        // with the first object.
        if (instance != null)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

    }

    void Start()
    {

        // Reads TelmeTraManager.Instance, which is set in that class's Awake. If interstitials
        // are disabled, no callbacks are subscribed and nothing is ever requested.
        if (TelmeTraManager.Instance.enableInterstitials)
        {
            StartCoroutine(Init());
        }

    }


    IEnumerator Init()
    {
        // These subscriptions are made only here, so no interstitial events are handled unless
        // Init ran.
        MoPubManager.onInterstitialLoadedEvent += onInterstitialLoaded;
        MoPubManager.onInterstitialFailedEvent += onInterstitialFailed;
        MoPubManager.onInterstitialShownEvent += onInterstitialShown;
        MoPubManager.onInterstitialClickedEvent += onInterstitialClicked;
        MoPubManager.onInterstitialDismissedEvent += onInterstitialDismissed;

        unitID = ApiKeys.Instance.MOPUB_INTERSTITIAL_ID(Screen.currentResolution);

        // The two yields delay the first request by two frames after subscribing.
        yield return null;
        yield return null;
        
        RequestInterstitial();
    }

    public bool HasInterstitial()
    {
        return mopubInterstitialReady;
    }


    public void RequestInterstitial()
    {

        // At most one ad is held or in flight. For example, two back-to-back calls make one SDK
        // request, and the second call only logs at the pending check.
        if (mopubInterstitialReady)
        {
            Debug.Log("BrinerexInterstitialManager - mopub ad already loaded, canceling request ");
            return;
        }

        if (mopubInterstitialRequestPending)
        {
            Debug.Log("BrinerexInterstitialManager - mopub ad request still pending ");
            return;
        }

        Debug.Log("BrinerexInterstitialManager - Using mopub interstitial ad unit id: " + unitID);
        MoPub.requestInterstitialAd(unitID);
        // The flag is set after the SDK call, so if requestInterstitialAd throws, the flag stays
        // false.
        mopubInterstitialRequestPending = true;

        LogAdRequest(MoPubYerdyName);
    }


    public bool ShowInterstitial()
    {
        // Show the interstitial if it is ready
        if (mopubInterstitialReady)
        {
            Debug.LogError("BrinerexInterstitialManager - Showing interstitial...");
            MoPub.showInterstitialAd(unitID);
            // Ready is cleared at once, so a second call returns false until a new ad loads. The
            // next request comes from onInterstitialDismissed.
            mopubInterstitialReady = false;

            return true;
        }
        else
        {
            Debug.LogError("BrinerexInterstitialManager - Trying to show interstitial but it is not ready");
        }

        return false;
    }



    private void RetryRequest()
    {
        // Both flags are cleared before the wait so that RequestInterstitial's guards pass when
        // the wait ends.
        mopubInterstitialReady = false;
        mopubInterstitialRequestPending = false;

        StartCoroutine(WaitAndRetry());

    }

    IEnumerator WaitAndRetry()
    {
        Debug.Log("BrinerexInterstitialManager - wait 20 before mopub interstitial request... ");
        // The delay is fixed. Each failure starts the same cycle again, with no limit on the
        // number of tries.
        yield return new WaitForSeconds(20);

        Debug.Log("BrinerexInterstitialManager - request mopub interstitial now... ");
        RequestInterstitial();
    }

    public void onInterstitialLoaded()
    {
        // A load event with no pending request changes no flag and is not logged as a fill, so
        // HasInterstitial stays false for it.
        Debug.Log("BrinerexInterstitialManager - mopub onInterstitialLoaded: ");

        //prevent mopub auto loaded interstitial that we didn't request
        if (mopubInterstitialRequestPending)
        {
            mopubInterstitialReady = true;
            mopubInterstitialRequestPending = false;

            LogAdFill(MoPubYerdyName);
        }

    }

    public void onInterstitialFailed()
    {
        Debug.Log("BrinerexInterstitialManager - mopub onInterstitialFailed: ");
        // Every failure takes the same 20-second retry path, whatever its cause.
        RetryRequest();
    }

    public void onInterstitialShown()
    {
        Debug.Log("BrinerexInterstitialManager - mopub onInterstitialShown: ");
    }

    public void onInterstitialClicked()
    {
        Debug.Log("BrinerexInterstitialManager - mopub onInterstitialClicked: ");
    }

    public void onInterstitialDismissed()
    {
        Debug.Log("BrinerexInterstitialManager - mopub onInterstitialDismissed: ");

        // Resetting both flags lets the request that follows pass its guards, so the next ad is
        // preloaded straight after dismissal.
        mopubInterstitialReady = false;
        mopubInterstitialRequestPending = false;
        RequestInterstitial();
    }

    #region YERDY 

    private void LogAdRequest(string networkName)
    {
    }

    private void LogAdFill(string networkName)
    {
    }

    #endregion //YERDY
}
