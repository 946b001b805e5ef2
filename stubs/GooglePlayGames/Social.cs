// Stand-in for the engine's sign-in front (UnityEngine.Social, UnityEngine.SocialPlatforms): calls go to the
// active platform, which PlayGamesPlatform.Activate sets; with none active they fail.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ShowAchievementsUI();
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		/// <summary>
		/// This starts as null, while Unity's Social.Active falls back to a default platform when
		/// none has been set.
		/// </summary>
		public static ISocialPlatform Active;

		class NoUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public string userName { get { return string.Empty; } }
			public string id { get { return string.Empty; } }
			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("[Social] Authenticate: no sign-in platform active");
				if (callback != null) callback(false);
			}
		}
		static readonly NoUser noUser = new NoUser();

		public static ILocalUser localUser { get { return Active != null ? Active.localUser : noUser; } }

		public static void ShowAchievementsUI()
		{
			if (Active != null) Active.ShowAchievementsUI();
			else Debug.Log("[Social] ShowAchievementsUI: no sign-in platform active");
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (Active != null) Active.ReportProgress(achievementID, progress, callback);
			else {
				Debug.Log("[Social] ReportProgress " + achievementID + ": no sign-in platform active");
				if (callback != null) callback(false);
			}
		}
	}
}
