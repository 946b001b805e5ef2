/*
 * Sets the ad platform, connects Tapjoy and serves as the single entry point to the interstitial
 * and rewarded video managers. Only the first instance survives Awake, and it sets the platform
 * once. Start connects Tapjoy and subscribes to balance responses. Interstitial calls are gated by
 * enableInterstitials, video calls by availability, and any reported currency balance is spent in
 * full.
 */
using System;
using UnityEngine;
using TapjoyUnity;

public class TelmeTraManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in the first instance's Awake, which is why other managers can read it from their
    /// Start.
    /// </summary>
    static TelmeTraManager instance = null;
    public bool enableInterstitials;

    public static TelmeTraManager Instance
    {
        get
        {
            return instance;
        }
    }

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
        
            // Only the surviving instance sets the platform, so it happens once per run.
            SetPlatform();
        }
        
    }

    void Start()
    {
        try {
            // The connect call and the subscriptions have separate try blocks, so a failed connect
            // still attaches the balance handlers.
            Tapjoy.Connect();            
        } catch {
            Debug.LogError("TTC - TelmeTraManager - Tapjoy failed to connect");
        }

        try {
            Tapjoy.OnGetCurrencyBalanceResponse += HandleOnGetCurrencyBalanceResponse;
            Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleOnGetCurrencyBalanceResponseFailure;
        } catch {
            Debug.LogError("TTC - TelmeTraManager - Failed to setup tapjoy callbacks");
        }        
    }

    void SetPlatform() {
        BrinerexAdLib.SetPlatform(TelmeTra.Platform.GOOGLE);
    }

    public bool HasInterstitial() {
        // When interstitials are disabled, the interstitial manager never initialized, so the
        // method answers false without asking it.
        if(!enableInterstitials) {
            return false;
        }
        return BrinerexInterstitialManager.instance.HasInterstitial();
    }

    public void ShowInterstitial() {
        if (!enableInterstitials) {
            return;
        }
        // The availability check calls HasInterstitial, which tests enableInterstitials again. The
        // bool returned by the manager's ShowInterstitial is discarded.
        if(!HasInterstitial()) {
            Debug.Log("[TelmeTraManager] - Tried to show interstitial but none were available");
            return;
        }

        BrinerexInterstitialManager.instance.ShowInterstitial();
    }

    public bool IsVideoAvailable() {
        return BrinerexVideoManager.instance.HasVideo();
    }

    public void ShowVideo() {
        if (!IsVideoAvailable()) {
            Debug.Log("[TelmeTraManager] - Tried to show video but none were available");
            return;
        }

        BrinerexVideoManager.instance.ShowVideo();
    }    

    private void HandleOnGetCurrencyBalanceResponseFailure(String errorMessage)
    {
        Debug.LogError("[TelmeTraManager] - Failed to get Tapjoy currency balance");
    }

    /// <summary>
    /// For example, a reported balance of 5 leads to SpendCurrency(5). This runs after each closed
    /// rewarded video, because OnRewardedClosed requests the balance.
    /// </summary>
    private void HandleOnGetCurrencyBalanceResponse(String currencyName, int balance)
    {
        Debug.LogError("[TelmeTraManager] - Received Tapjoy currency balance of " + balance);

        Tapjoy.SpendCurrency(balance);
    }
}
