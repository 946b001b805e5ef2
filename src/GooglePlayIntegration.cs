/*
 * Connects gameplay events to Google Play Games achievements through Unity's Social API.
 * AchievementKeys holds fixed AchievementInfo records, each pairing a Google Play id, a Game
 * Center id and a step count. GooglePlayIntegration is reached through its static Instance. Half a
 * second after Start it activates the platform, and it signs in only on the very first launch or
 * when an earlier sign-in has succeeded. StartGooglePlay runs once more after the second finished
 * run of a launch, under the same conditions. Every unlock and increment is dropped silently until
 * a sign-in has succeeded in this session.
 */
using UnityEngine;

/// <summary>
/// Immutable record: the setters are private, so values are fixed by the constructor and the static
/// instances below are shared read-only.
/// </summary>
public class AchievementInfo {
	public AchievementInfo(string googlePlayId, string gameCenterId, int numSteps) {
		this.GooglePlayID = googlePlayId;
		this.GameCenterID = gameCenterId;
		this.NumSteps = numSteps;
	}
	
	public string GooglePlayID { get; private set; }
	public string GameCenterID { get; private set; }
	public int NumSteps { get; private set; }
}

public static class AchievementKeys
{
	/// <summary>
	/// For distance entries NumSteps is the run distance that must be exceeded. For example, a run
	/// of exactly 5000 unlocks DISTANCE_1 but not DISTANCE_2, because the test is strictly greater
	/// than.
	/// </summary>
	public static readonly AchievementInfo DISTANCE_1 = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_DISTANCE_1", "ach_dist1", 1000);
	public static readonly AchievementInfo DISTANCE_2 = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_DISTANCE_2", "ach_dist2", 5000);
	public static readonly AchievementInfo DISTANCE_3 = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_DISTANCE_3", "ach_dist3", 10000);

	/// <summary>
	/// This class does not read NumSteps for the launch, penguin, poacher and bird entries. Each
	/// matching event raises every tier by one step, so all tiers advance together.
	/// </summary>
	public static readonly AchievementInfo LAUNCHES_1 = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_LAUNCHES_1", "ach_bnb", 500);
	public static readonly AchievementInfo LAUNCHES_2 = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_LAUNCHES_2", "ach_bnb2", 1000);
	public static readonly AchievementInfo LAUNCHES_3 = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_LAUNCHES_3", "ach_bnb3", 10000);

	public static readonly AchievementInfo PENGUINS_1 = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_PENGUINS_1", "ach_png1", 1000);
	public static readonly AchievementInfo PENGUINS_2 = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_PENGUINS_2", "ach_png2", 5000);
	public static readonly AchievementInfo PENGUINS_3 = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_PENGUINS_3", "ach_png3", 10000);

	public static readonly AchievementInfo POACHERS_1 = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_POACHERS_1", "ach_poa1", 1000);
	public static readonly AchievementInfo POACHERS_2 = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_POACHERS_2", "ach_poa2", 5000);

	public static readonly AchievementInfo BIRDS_1 = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_BIRDS_1", "ach_birds1", 1000);
	public static readonly AchievementInfo BIRDS_2 = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_BIRDS_2", "ach_birds2", 5000);

	/// <summary>
	/// FAT_BIRD's count is the number of consecutive runs with a fat-bird hit, and MISS_SEAL
	/// unlocks on the first miss.
	/// </summary>
	public static readonly AchievementInfo FAT_BIRD = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_FAT_BIRD", "ach_fat", 10);
	public static readonly AchievementInfo MISS_SEAL = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_MISS_SEAL", "ach_miss", 1);
	public static readonly AchievementInfo GAY_BOT = new AchievementInfo("GOOGLE_PLAY_ACHIEVEMENT_ID_GAY_BOT", "ach_bot", 100);
}

public class GooglePlayIntegration : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the most recently awakened component is the one other scripts reach.
	/// </summary>
	public static GooglePlayIntegration Instance;

	/// <summary>
	/// PlayerPrefs keys that persist across launches and are never cleared here. The first is
	/// written just before the first automatic sign-in, the second after any successful one.
	/// </summary>
	const string HasDoneInitialAttempt = "GooglePlayGamesHasDoneInitialAttempt";
	const string HasLoggedIn = "GooglePlayGamesHasLoggedIn";

	/// <summary>
	/// After a failed sign-in, automatic attempts stop for the rest of this session, although
	/// PressedUIButton can still retry.
	/// </summary>
	private bool authenticationFailed = false;
	private bool loggedIn = false;
	private int inARow = 0;

	/// <summary>
	/// Counts finished runs in this launch so that StartGooglePlay can be run again at
	/// launchesBeforeGPConnect.
	/// </summary>
	private int attemptsThisLaunch = 0;
	
	private void Awake()
	{
		Instance = this;
	}
	
	private void Start()
	{
		// Called by method name, so renaming StartGooglePlay breaks this delayed call without a
		// compile error.
		Invoke("StartGooglePlay", 0.5f);
	}
	
	private int consecutiveBirdHits = 0;

	int launchesBeforeGPConnect = 2;
	
	private void StartGooglePlay()
	{
		Debug.Log("Starting Google Play, attemptsThisLaunch = " + attemptsThisLaunch);
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		GooglePlayGames.PlayGamesPlatform.Activate();

		// On a first launch neither key exists, so this is true. On a later launch after a failed
		// or dismissed first attempt only HasDoneInitialAttempt exists, so it is false. Once any
		// sign-in has succeeded, it stays true on every launch.
		bool shouldAuthenticate = !PlayerPrefs.HasKey(HasDoneInitialAttempt) || PlayerPrefs.HasKey(HasLoggedIn);

		if (shouldAuthenticate && !loggedIn && !authenticationFailed) {
			// Written before the attempt, so even a first attempt that fails or is abandoned stops
			// automatic prompts on later launches.
			PlayerPrefs.SetInt(HasDoneInitialAttempt, 1);
			Authenticate();
		}
	}
	
	private void Authenticate(bool showAchievements = false)
	{
		// The callback sets both flags, so a later success also clears authenticationFailed and
		// lets automatic attempts resume.
		Social.localUser.Authenticate((bool success) => {
			loggedIn = success;
			authenticationFailed = !success;
			if (success) {
				PlayerPrefs.SetInt(HasLoggedIn, 1);
				if (showAchievements) {
					Social.ShowAchievementsUI();
				}
			}
		});
	}
	
	/// <summary>
	/// When signed out, a button press starts a sign-in and opens the achievements UI only if that
	/// sign-in succeeds.
	/// </summary>
	public void PressedUIButton()
	{
		if (loggedIn) {
			Social.ShowAchievementsUI();
		} else {
			Authenticate(true);
		}
	}
	
	private void UnlockAchievement(AchievementInfo achievementKey)
	{
		if (loggedIn) {
			// A progress of 100.0 reports the achievement as fully unlocked. The outcome callback
			// ignores failures.
			Social.ReportProgress(achievementKey.GooglePlayID, 100.0, (bool success) => {});
		}
	}
	
	private void IncrementAchievement(AchievementInfo achievementKey)
	{
		if (loggedIn) {
			// Adds one step per call and ignores the result. When signed out, the step is lost
			// rather than queued.
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(achievementKey.GooglePlayID, 1, (bool success) => {});
		}
	}
	
	public void EndOfRunDistance(int distance)
	{
		attemptsThisLaunch++;
		
		// Equality makes this fire once per launch, on the second finished run, because the
		// counter only grows.
		if (attemptsThisLaunch == launchesBeforeGPConnect) {
			StartGooglePlay();
		}
		
		// The three thresholds are checked independently. A 12000 run reports all three, and every
		// later qualifying run reports them again.
		if (distance > AchievementKeys.DISTANCE_1.NumSteps)
			UnlockAchievement(AchievementKeys.DISTANCE_1);
		if (distance > AchievementKeys.DISTANCE_2.NumSteps)
			UnlockAchievement(AchievementKeys.DISTANCE_2);
		if (distance > AchievementKeys.DISTANCE_3.NumSteps)
			UnlockAchievement(AchievementKeys.DISTANCE_3);
	}
	
	public void LaunchSeal()
	{
		IncrementAchievement(AchievementKeys.LAUNCHES_1);
		IncrementAchievement(AchievementKeys.LAUNCHES_2);
		IncrementAchievement(AchievementKeys.LAUNCHES_3);
	}
	
	public void MissSeal()
	{
		UnlockAchievement(AchievementKeys.MISS_SEAL);
	}
	
	public void KnockPenguin()
	{
		IncrementAchievement(AchievementKeys.PENGUINS_1);
		IncrementAchievement(AchievementKeys.PENGUINS_2);
		IncrementAchievement(AchievementKeys.PENGUINS_3);
	}
	
	public void TransformPoacher()
	{
		IncrementAchievement(AchievementKeys.POACHERS_1);
		IncrementAchievement(AchievementKeys.POACHERS_2);
	}
	
	public void ExplodeBird()
	{
		IncrementAchievement(AchievementKeys.BIRDS_1);
		IncrementAchievement(AchievementKeys.BIRDS_2);
	}
	
	public void RideGaybot()
	{
		IncrementAchievement(AchievementKeys.GAY_BOT);
	}
	
	public void HitFatBird(bool didHitThisRun)
	{
		// A miss resets the streak. For example, hit, hit, miss, hit gives 1, 2, 0, 1.
		consecutiveBirdHits = didHitThisRun ? consecutiveBirdHits + 1 : 0;
		// Uses >=, so the tenth consecutive hit run and every later hit run in the same streak
		// report the unlock again.
		if (consecutiveBirdHits >= AchievementKeys.FAT_BIRD.NumSteps)
			UnlockAchievement(AchievementKeys.FAT_BIRD);
	}
}
