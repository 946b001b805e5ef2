/*
 * Stores lifetime hit and miss counts in PlayerPrefs.
 */
using UnityEngine;

public static class Stats {
	
	#region Keys

	const string TotalHitsPrefsKey = "TotalHits";
	const string TotalMissesPrefsKey = "TotalMisses";
	
	#endregion
	
	
	public static int TotalHits {
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install reads zero hits.
		get { return PlayerPrefs.GetInt(TotalHitsPrefsKey); }
		set { PlayerPrefs.SetInt(TotalHitsPrefsKey, value); }
	}
	
	public static int TotalMisses {
		get { return PlayerPrefs.GetInt(TotalMissesPrefsKey); }
		set { PlayerPrefs.SetInt(TotalMissesPrefsKey, value); }
	}
	
}
