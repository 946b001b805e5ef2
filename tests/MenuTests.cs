/*
 * Plays scripted sessions through GameRun and reads the printed screens, the log and the prefs
 * file a run left behind. Number pulls a labelled integer out of a screen, so distances and stats
 * can be compared across screens.
 */
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// A swing held for 0.58 s that launches the seal, so that Distance keeps growing after it.
	/// </summary>
	const string Launch = "wait 4\nsend MainMenu PlayClicked\nwait 1.5\nsend Controls PowerPressed\nwait 0.58\nsend Controls PowerReleased\n";


	/// <summary>The number a label shows, as "Distance: 42 M".</summary>
	static int Number(string screen, string label)
	{
		// The \b stops a label from matching inside a longer one: in "BestDistance: 120 M" the
		// label Distance finds nothing. A missing label leaves the group empty, and int.Parse then
		// throws and fails the test.
		return int.Parse(Regex.Match(screen, "\\b" + label + ": (\\d+)").Groups[1].Value);
	}

	[Fact]
	public void SoundMusicAndNotificationTogglesAreKeptAcrossARestart()
	{
		string prefs = GameRun.NewPrefs(GameRun.TutorialsSeen());
		// The first run only flips all three toggles; the second start with the same file must
		// show all three off.
		GameRun.Play("wait 4\nsend MainMenu ShowSettings\nwait 1.5\nsend Settings ToggleMusic\nsend Settings ToggleSound\nsend Settings ToggleNotifications\nwait 0.3", prefs);

		string output = GameRun.Play("wait 4\nsend MainMenu ShowSettings\nwait 1.5\nscreen\nkey Escape\nwait 1.5\n"
			+ "send MainMenu PlayClicked\nwait 1.5\nsend Controls PauseGame\nwait 0.3\nscreen", prefs);
		string[] screens = GameRun.Screens(output);
		Assert.Contains("MusicButton <music_off>", screens[0]);
		Assert.Contains("SoundButton <sound_off>", screens[0]);
		Assert.Contains("NotificationsButton: OFF", screens[0]);
		Assert.Contains("[PauseMenu]", screens[1]);
		Assert.Contains("MusicButton <music_off>", screens[1]);
		Assert.Contains("SoundButton <sound_off>", screens[1]);
	}

	[Fact]
	public void PauseByButtonOrBackStopsTheRunAndResumeBoostOrRestartGoOn()
	{
		// The eight screens, in order: running, paused, just resumed, a second later, paused by
		// Escape, resumed by Escape, after a boost from the pause menu, and after a restart.
		string output = GameRun.Play(Launch + "wait 1.5\nscreen\n"
			+ "send Controls PauseGame\nwait 1\nscreen\nsend Controls ResumeGame\nscreen\n"
			+ "wait 1\nscreen\n"
			+ "key Escape\nwait 0.3\nscreen\nkey Escape\nwait 0.3\nscreen\n"
			+ "send Controls PauseGame\nsend PauseMenu BoostLeft\nwait 0.3\nscreen\n"
			+ "send Controls PauseGame\nsend PauseMenu RestartGame\nwait 1.5\nscreen", GameRun.NewPrefs(GameRun.TutorialsSeen()));
		string[] screens = GameRun.Screens(output);
		Assert.Equal(8, screens.Length);

		// Paused: only the pause menu, and the seal has not moved on over the second's pause (a slow
		// frame on resume may carry it a few metres) when the run resumes.
		Assert.Contains("[PauseMenu]", screens[1]);
		Assert.DoesNotContain("[HUD]", screens[1]);
		Assert.InRange(Number(screens[2], "Distance") - Number(screens[0], "Distance"), 0, 8);
		Assert.DoesNotContain("[PauseMenu]", screens[2]);
		Assert.True(Number(screens[3], "Distance") > Number(screens[2], "Distance"));

		// The back button pauses (also after a resume by button) and resumes.
		Assert.Contains("[PauseMenu]", screens[4]);
		Assert.DoesNotContain("[PauseMenu]", screens[5]);
		Assert.Contains("PauseButton: PAUSE", screens[5]);

		// A boost from the pause menu resumes with the controls and the HUD back.
		Assert.DoesNotContain("[PauseMenu]", screens[6]);
		Assert.Contains("PauseButton: PAUSE", screens[6]);
		Assert.Contains("Distance:", screens[6]);

		// Restart: a new run, back at the swing.
		Assert.DoesNotContain("[PauseMenu]", screens[7]);
		Assert.Contains("PowerButton: HOLD TO SWING", screens[7]);
		Assert.Equal(0, Number(screens[7], "Distance"));
	}

	[Fact]
	public void BackButtonClosesADialogFirstThenSettingsAndStats()
	{
		// Erase progress opens a dialog over Settings; the first Escape must close only the
		// dialog, and the second must close the settings.
		string output = GameRun.Play("wait 4\nsend MainMenu ShowSettings\nwait 1.5\nsend Settings EraseProgress\nwait 0.3\n"
			+ "key Escape\nwait 0.5\nscreen\nkey Escape\nwait 1.5\nscreen\n"
			+ "send MainMenu ShowStats\nwait 1.5\nscreen\nkey Escape\nwait 1.5\nscreen");
		string[] screens = GameRun.Screens(output);
		Assert.Contains("[Settings]", screens[0]);
		Assert.DoesNotContain("[DialogBox]", screens[0]);
		Assert.Contains("[MainMenu]", screens[1]);
		Assert.DoesNotContain("[Settings]", screens[1]);
		Assert.Contains("[Stats]", screens[2]);
		Assert.Contains("[MainMenu]", screens[3]);
		Assert.DoesNotContain("[Stats]", screens[3]);
	}

	[Fact]
	public void AMissedSwingUnlocksItsAchievementAndTheRunIsCountedOnceInTheStats()
	{
		string prefs = GameRun.NewPrefs(GameRun.TutorialsSeen());
		// A press and release with no wait between them gives the miss that the first screen
		// shows; the later swing and the 8 s wait let the run end so that its stats are saved.
		string run = GameRun.Play("wait 4\nsend MainMenu PlayClicked\nwait 1.5\n"
			+ "send Controls PowerPressed\nsend Controls PowerReleased\nwait 1\nscreen\n"
			+ "send Controls PowerPressed\nwait 0.1\nsend Controls PowerReleased\nwait 8", prefs);
		Assert.Contains("MISSED! TRY AGAIN", GameRun.Screens(run)[0]);
		Assert.Contains("[PlayGames] achievement unlocked GOOGLE_PLAY_ACHIEVEMENT_ID_MISS_SEAL", run);

		// A best distance equal to the total and a launch count of 1 show that the one run was
		// stored once.
		string stats = GameRun.Screens(GameRun.Play("wait 4\nsend MainMenu ShowStats\nwait 1.5\nscreen", prefs))[0];
		Assert.Contains("[Stats]", stats);
		Assert.True(Number(stats, "BestDistance") > 0);
		Assert.Equal(Number(stats, "BestDistance"), Number(stats, "TotalDistance"));
		Assert.Equal(1, Number(stats, "TimesLaunched"));
	}

	[Fact]
	public void AchievementsButtonSignsInFirstWhenThePlayerWasNotSignedInAtLaunch()
	{
		// With the launch's sign-in attempt marked done, the first Authenticate in the log must
		// come after the button press, and the achievements screen must come after that.
		string prefs = GameRun.NewPrefs(GameRun.TutorialsSeen() + GameRun.Int("GooglePlayGamesHasDoneInitialAttempt", 1));
		string output = GameRun.Play("wait 3\nsend MainMenu ShowGPAchievements\nwait 0.5", prefs);
		int press = output.IndexOf("> send MainMenu ShowGPAchievements");
		int signIn = output.IndexOf("[PlayGames] Authenticate");
		Assert.True(press >= 0 && signIn > press);
		Assert.True(output.IndexOf("[PlayGames] achievements screen", signIn) > signIn);
	}
}
