// Stand-in for the MoPub ads SDK's event hub: the static events the game subscribes to. MoPub raises them.
using System;
using UnityEngine;

public class MoPubManager : MonoBehaviour
{
	public class RewardedVideoData
	{
		public string adUnitId;
		public string currencyType;
		public float amount;
	}

	public static Action onInterstitialLoadedEvent;
	public static Action onInterstitialFailedEvent;
	public static Action onInterstitialShownEvent;
	public static Action onInterstitialClickedEvent;
	public static Action onInterstitialDismissedEvent;

	public static Action<string> onRewardedVideoLoadedEvent;
	public static Action<string> onRewardedVideoFailedEvent;
	public static Action<string> onRewardedVideoExpiredEvent;
	public static Action<string> onRewardedVideoShownEvent;
	public static Action<string> onRewardedVideoFailedToPlayEvent;
	public static Action<RewardedVideoData> onRewardedVideoReceivedRewardEvent;
	public static Action<string> onRewardedVideoClosedEvent;
}
