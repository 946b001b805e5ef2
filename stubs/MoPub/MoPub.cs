// Stand-in for the MoPub ads SDK's calls: every requested ad loads a frame later; a shown rewarded video is
// shown, rewards and closes over the next frames; a shown interstitial is shown and dismissed.
using System.Collections.Generic;

public static class MoPub
{
	// Ad units with a loaded ad.
	public static readonly HashSet<string> loadedInterstitials = new HashSet<string>();
	public static readonly HashSet<string> loadedRewardedVideos = new HashSet<string>();
	// What a finished rewarded video pays.
	public static string rewardCurrency = "Coins";
	public static float rewardAmount = 1f;

	static void Log(string message) { SdkRunner.Log("MoPub", message); }

	public static void initializeRewardedVideo()
	{
		Log("initializeRewardedVideo");
	}

	/// <summary>
	/// The ad always loads a frame later, while the real MoPub SDK can fail to load an ad and then
	/// raises its failure event, which this stub never raises.
	/// </summary>
	public static void requestInterstitialAd(string adUnitId)
	{
		Log("requestInterstitialAd " + adUnitId);
		SdkRunner.Later(() => {
			loadedInterstitials.Add(adUnitId);
			Log("interstitial loaded " + adUnitId);
			if (MoPubManager.onInterstitialLoadedEvent != null) MoPubManager.onInterstitialLoadedEvent();
		});
	}

	public static void showInterstitialAd(string adUnitId)
	{
		Log("showInterstitialAd " + adUnitId);
		if (!loadedInterstitials.Remove(adUnitId)) {
			Log("no interstitial loaded for " + adUnitId);
			return;
		}
		SdkRunner.Later(() => {
			Log("interstitial shown " + adUnitId);
			if (MoPubManager.onInterstitialShownEvent != null) MoPubManager.onInterstitialShownEvent();
		});
		SdkRunner.Later(() => {
			Log("interstitial dismissed " + adUnitId);
			if (MoPubManager.onInterstitialDismissedEvent != null) MoPubManager.onInterstitialDismissedEvent();
		}, 2);
	}

	/// <summary>
	/// Like interstitials, a rewarded video here never fails to load, while the real SDK can report
	/// a load failure.
	/// </summary>
	public static void requestRewardedVideo(string adUnitId)
	{
		Log("requestRewardedVideo " + adUnitId);
		SdkRunner.Later(() => {
			loadedRewardedVideos.Add(adUnitId);
			Log("rewarded video loaded " + adUnitId);
			if (MoPubManager.onRewardedVideoLoadedEvent != null) MoPubManager.onRewardedVideoLoadedEvent(adUnitId);
		});
	}

	public static void showRewardedVideo(string adUnitId)
	{
		Log("showRewardedVideo " + adUnitId);
		if (!loadedRewardedVideos.Remove(adUnitId)) {
			SdkRunner.Later(() => {
				Log("rewarded video failed to play " + adUnitId);
				if (MoPubManager.onRewardedVideoFailedToPlayEvent != null) MoPubManager.onRewardedVideoFailedToPlayEvent(adUnitId);
			});
			return;
		}
		SdkRunner.Later(() => {
			Log("rewarded video shown " + adUnitId);
			if (MoPubManager.onRewardedVideoShownEvent != null) MoPubManager.onRewardedVideoShownEvent(adUnitId);
		});
		SdkRunner.Later(() => {
			Log("rewarded video reward " + rewardAmount + " " + rewardCurrency + " for " + adUnitId);
			MoPubManager.RewardedVideoData data = new MoPubManager.RewardedVideoData { adUnitId = adUnitId, currencyType = rewardCurrency, amount = rewardAmount };
			if (MoPubManager.onRewardedVideoReceivedRewardEvent != null) MoPubManager.onRewardedVideoReceivedRewardEvent(data);
		}, 2);
		SdkRunner.Later(() => {
			Log("rewarded video closed " + adUnitId);
			if (MoPubManager.onRewardedVideoClosedEvent != null) MoPubManager.onRewardedVideoClosedEvent(adUnitId);
		}, 3);
	}
}
