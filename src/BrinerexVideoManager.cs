/*
 * Loads and shows MoPub rewarded videos through a single object that persists across scenes, and
 * passes rewards on to the game. Init runs SDK initialization, event subscription and the ad unit
 * id lookup once per run, behind a static flag. After two frames it requests a video. The same
 * pending and ready flags as the interstitial flow limit the manager to one video at a time.
 * Failure, expiry and play failure restore game state through ResumeFromAd and retry after 20
 * seconds. Closing resets the flags, requests the next video, restores game state, records the
 * watched ad and asks Tapjoy for the currency balance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TapjoyUnity;

public class BrinerexVideoManager : MonoBehaviour
{

    public delegate void VideoCompletedDelegate();
    /// <summary>
    /// Invoked from OnRewardedReward for each reward event. Other code assigns the handlers.
    /// </summary>
    public static VideoCompletedDelegate videoCompleted;

    bool mopubVideoReady = false;
    bool mopubVideoRequestPending = false;
    private const string MoPubYerdyName = "MoPubRewardedVideo";
    /// <summary>
    /// Static so the setup inside the guard runs once per run even if Init runs again. The unitID
    /// assignment is inside that same guard.
    /// </summary>
    private static bool hasInit = false;

    bool rewardReady = false;

    string unitID = string.Empty;

    public static BrinerexVideoManager instance = null;

    void Awake()
    {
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

    // Use this for initialization
    void Start()
    {

        StartCoroutine(Init());
    }


    IEnumerator Init()
    {
        if (!hasInit)
        {
            hasInit = true;

            // Each setup step has its own try block, so a throw during SDK initialization still
            // lets the callbacks attach and the first request go out.
            try {
                MoPub.initializeRewardedVideo();
            } catch {
                Debug.LogError("TTC - BrinerexVideoManager - Failed to inititalize rewarded video");
            }
            

            try {
                MoPubManager.onRewardedVideoLoadedEvent += OnRewardedLoaded;
                MoPubManager.onRewardedVideoFailedEvent += OnRewardedFailed;
                MoPubManager.onRewardedVideoExpiredEvent += OnRewardedExpired;
                MoPubManager.onRewardedVideoFailedToPlayEvent += OnRewardedFailedToPlay;
                MoPubManager.onRewardedVideoReceivedRewardEvent += OnRewardedReward;
                MoPubManager.onRewardedVideoClosedEvent += OnRewardedClosed;
                MoPubManager.onRewardedVideoShownEvent += OnRewardedShown;
            } catch {
                Debug.LogError("TTC - BrinerexVideoManager - Failed to assign mopub callbacks");
            }
            unitID = ApiKeys.Instance.MOPUB_REWARDED_ID(Screen.currentResolution);
        }

        // The first request waits two frames after setup.
        yield return null;
        yield return null;

        try {
            RequestVideo();
        } catch {
            Debug.LogError("TTC - BrinerexVideoManager - Failed to request video");
        }
    }

    public bool HasVideo() {
        return mopubVideoReady;
    }

    public void RequestVideo()
    {
        // A call while a video is ready or a request is in flight only logs, so at most one video
        // is held or requested.
        if (mopubVideoReady)
        {
            Debug.Log("BrinerexVideoManager - mopub ad already loaded, canceling request ");
            return;
        }

        if (mopubVideoRequestPending)
        {
            Debug.Log("BrinerexVideoManager - mopub ad request still pending ");
            return;
        }

        Debug.Log("BrinerexVideoManager - Requesting rewarded video using mopub rewarded video ad unit id: " + unitID);
        MoPub.requestRewardedVideo(unitID);
        mopubVideoRequestPending = true;

        LogAdRequest(MoPubYerdyName);
    }


    public bool ShowVideo()
    {
        // Show the rewarded video if it is ready
        if (mopubVideoReady)
        {
            Debug.LogError("BrinerexVideoManager - Showing rewarded video...");
			MoPub.showRewardedVideo(unitID);
            // The watching flag and PauseMusic(false) are undone with false and PauseMusic(true)
            // in OnRewardedClosed and ResumeFromAd.
            BabySealControls.instance.watchingVideo = true;
            SoundManager.instance.PauseMusic(false);
            // No new request is made here. The next one comes from the close, failure or expiry
            // handlers.
            mopubVideoReady = false;

			return true;
        }
        else
        {
            Debug.LogError("BrinerexVideoManager - Trying to show rewarded video but it is not ready");
        }

		return false;
    }



    private void RetryRequest()
    {
        // Both flags are cleared first, so the delayed RequestVideo passes its guards.
        mopubVideoReady = false;
        mopubVideoRequestPending = false;

        StartCoroutine(WaitAndRetry());

    }

    IEnumerator WaitAndRetry()
    {
        Debug.Log("BrinerexVideoManager - wait 20 seconds before mopub video request... ");
        yield return new WaitForSeconds(20);

        Debug.Log("BrinerexVideoManager - request mopub video now... ");
        RequestVideo();

    }


    public void OnRewardedLoaded(string val)
    {

        // A load with no pending request leaves both flags unchanged, so HasVideo stays false for
        // it.
        Debug.Log("BrinerexVideoManager - mopub onRewardedLoaded: " + val);

        //prevent mopub auto loaded rewarded video that we didn't request
        if (mopubVideoRequestPending)
        {
            mopubVideoReady = true;
            mopubVideoRequestPending = false;

            LogAdFill(MoPubYerdyName);
        }

    }

    public void OnRewardedFailed(string val)
    {
        Debug.Log("BrinerexVideoManager - mopub onRewardedFailed: " + val);
        // For example, a play failure after ShowVideo clears the watching flag, unblocks and
        // closes the dialog, then waits 20 seconds before requesting again.
        ResumeFromAd();
        RetryRequest();

    }

    public void OnRewardedExpired(string val)
    {
        Debug.Log("BrinerexVideoManager - mopub onRewardedExpired: " + val);
        ResumeFromAd();
        RetryRequest();

    }

    public void OnRewardedFailedToPlay(string val)
    {
        Debug.Log("BrinerexVideoManager - mopub onRewardedFailedToPlay: " + val);
        ResumeFromAd();
        RetryRequest();

    }

    public void OnRewardedReward(MoPubManager.RewardedVideoData reward)
    {
        // The reward event is separate from closing. The delegate fires here, while the watched-ad
        // tracking and the balance query happen in OnRewardedClosed.
        Debug.Log("[BrinerexVideoManager] - Received award for unit ID " + reward.adUnitId +  " of amount " + reward.amount);
        videoCompleted();
    }

    public void OnRewardedClosed(string val)
    {
        Debug.Log("BrinerexVideoManager - mopub onRewardedClosed: " + val);
        // The flags are reset and the next video is requested before game state is restored, so
        // preloading starts as soon as the ad closes.
        mopubVideoReady = false;
        mopubVideoRequestPending = false;
        RequestVideo();
        BabySealControls.instance.watchingVideo = false;
        Dialog.instance.Block(false);
        SoundManager.instance.PauseMusic(true);
        PlayerInventory.instance.TrackAdWatched();
        // Triggers the balance callback in TelmeTraManager, which spends the returned balance.
        Tapjoy.GetCurrencyBalance();
    }

    /// <summary>
    /// Undoes the state changes made by ShowVideo and also closes the dialog, which
    /// OnRewardedClosed does not do.
    /// </summary>
    public void ResumeFromAd()
    {
        BabySealControls.instance.watchingVideo = false;
        Dialog.instance.Block(false);
        SoundManager.instance.PauseMusic(true);
        Dialog.instance.Close();
    }

    public void OnRewardedShown(string val)
    {
        Debug.Log("BrinerexVideoManager - mopub onRewardedShown: " + val);
    }


    #region YERDY 

    private void LogAdRequest(string networkName)
    {
        // Nothing is logged while the device reports no network reachability, so offline requests
        // and fills are not counted.
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            YerdyHandler.Instance.LogAdRequest(networkName);
        }
    }

    private void LogAdFill(string networkName)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable) {
        	YerdyHandler.Instance.LogAdFill(networkName);
        }
    }

    #endregion //YERDY

}
