// Stand-in for Google Play Games: signs the local player in a frame after Authenticate, records the
// achievements unlocked and incremented (printing each), and prints the achievements screen it would open.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		public string userName { get { return authenticated ? "Player" : string.Empty; } }
		public string id { get { return authenticated ? "player-1" : string.Empty; } }

		/// <summary>
		/// This always signs in a frame later and gives a fixed userName and id, while the real
		/// Play Games sign-in can fail or be cancelled and gives the account's own name and id.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			PlayGamesPlatform.Log("Authenticate");
			SdkRunner.Later(() => {
				authenticated = true;
				PlayGamesPlatform.Log("signed in as " + userName);
				if (callback != null) callback(true);
			});
		}
	}

	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;
		static PlayGamesPlatform instance;
		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
		// Achievement id -> progress (100 is unlocked), and id -> steps incremented.
		public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		public readonly Dictionary<string, int> steps = new Dictionary<string, int>();

		public ILocalUser localUser { get { return user; } }

		internal static void Log(string message) { SdkRunner.Log("PlayGames", message); }

		public static PlayGamesPlatform Activate()
		{
			Log("Activate");
			Social.Active = Instance;
			return Instance;
		}

		public void ReportProgress(string achievementID, double value, Action<bool> callback)
		{
			bool ok = user.authenticated;
			if (ok) {
				progress[achievementID] = Math.Max(value, progress.ContainsKey(achievementID) ? progress[achievementID] : 0);
				Log((value >= 100 ? "achievement unlocked " : "achievement progress ") + achievementID + " " + value);
			} else {
				Log("ReportProgress " + achievementID + " failed: not signed in");
			}
			if (callback != null) SdkRunner.Later(() => callback(ok));
		}

		public void IncrementAchievement(string achievementID, int count, Action<bool> callback)
		{
			bool ok = user.authenticated;
			if (ok) {
				steps[achievementID] = (steps.ContainsKey(achievementID) ? steps[achievementID] : 0) + count;
				Log("achievement incremented " + achievementID + " +" + count + " = " + steps[achievementID]);
			} else {
				Log("IncrementAchievement " + achievementID + " failed: not signed in");
			}
			if (callback != null) SdkRunner.Later(() => callback(ok));
		}

		public void ShowAchievementsUI()
		{
			if (!user.authenticated) {
				Log("ShowAchievementsUI failed: not signed in");
				return;
			}
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, double> p in progress) lines.Add(p.Key + " " + (p.Value >= 100 ? "unlocked" : p.Value + "%"));
			foreach (KeyValuePair<string, int> s in steps) lines.Add(s.Key + " " + s.Value + " steps");
			Log("achievements screen: " + (lines.Count == 0 ? "none yet" : string.Join(", ", lines)));
		}
	}
}
