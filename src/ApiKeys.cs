using UnityEngine;

/// <summary>
/// The ad unit ids. Screens at least 1200 pixels on their short side count as tablets and use
/// the tablet units.
/// </summary>
public class ApiKeys
{
	private static ApiKeys instance;

	public static ApiKeys Instance {
		get {
			if (instance == null) {
				instance = new ApiKeys();
			}
			return instance;
		}
	}

	private const string INTERSTITIAL_PHONE = "interstitial-phone-unit";
	private const string INTERSTITIAL_TABLET = "interstitial-tablet-unit";
	private const string REWARDED_PHONE = "rewarded-phone-unit";
	private const string REWARDED_TABLET = "rewarded-tablet-unit";

	public string MOPUB_INTERSTITIAL_ID(Resolution resolution)
	{
		return IsTablet(resolution) ? INTERSTITIAL_TABLET : INTERSTITIAL_PHONE;
	}

	public string MOPUB_REWARDED_ID(Resolution resolution)
	{
		return IsTablet(resolution) ? REWARDED_TABLET : REWARDED_PHONE;
	}

	private bool IsTablet(Resolution resolution)
	{
		return Mathf.Min(resolution.width, resolution.height) >= 1200;
	}
}
