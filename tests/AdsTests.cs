/*
 * Each test writes a PlayerPrefs file through GameRun, runs the game on a command script, and
 * checks the printed screens, the order of lines in the log and the prefs file saved on quit. The
 * helpers build string and date pref lines, read the saved file back, and pull out the JSON array
 * passed to setNotifications after a given command echo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Xunit;

public class AdsTests
{

	/// <summary>
	/// One string pref line: the tag s, the key and the value separated by tabs, which are the same
	/// three fields Prefs splits back apart.
	/// </summary>
	static string Text(string key, string value)
	{
		return "s\t" + key + "\t" + value + "\n";
	}

	/// <summary>
	/// Dates are stored as the Int64 from ToBinary, which the assertions turn back with
	/// DateTime.FromBinary.
	/// </summary>
	static string Date(DateTime date)
	{
		return date.ToBinary().ToString();
	}

	/// <summary>The values of the PlayerPrefs file the start saved on quit.</summary>
	static Dictionary<string, string> Prefs(string path)
	{
		Dictionary<string, string> prefs = new Dictionary<string, string>();
		foreach (string line in File.ReadAllLines(path)) {
			string[] parts = line.Split('\t');
			// Lines without exactly three fields are skipped, and a key that appears twice keeps
			// its last value.
			if (parts.Length == 3) {
				prefs[parts[1]] = parts[2];
			}
		}
		return prefs;
	}

	/// <summary>The notifications handed to the Android bridge, from the JSON printed after the marker.</summary>
	static JsonElement Notifications(string output, string after)
	{
		const string call = "setNotifications(\"";
		// The search for the call starts at the first echo of the marker, so each marker picks the
		// notifications sent after that command; the JSON ends where the quoted argument closes
		// before ", <currentActivity>)".
		int start = output.IndexOf(call, output.IndexOf(after)) + call.Length;
		string json = output.Substring(start, output.IndexOf("\", <currentActivity>)", start) - start);
		return JsonDocument.Parse(json).RootElement;
	}

	/// <summary>
	/// Waits out the start, presses play, lets the run settle and prints one screen, so
	/// Screens(output)[0] is the first in-run screen.
	/// </summary>
	const string StartRun = "wait 5\nsend MainMenu PlayClicked\nwait 1.5\nscreen\n";

	[Fact]
	public void AVideoOnANewDayPaysTheBonusAndHidesTheButton()
	{
		// Ten videos dated yesterday is the count that hits the limit in the next test, but on an
		// earlier day, so the game must reset it.
		string prefs = GameRun.NewPrefs(GameRun.TutorialsSeen() + GameRun.Int("coins", 100)
			+ GameRun.Int(GameConstants.PREF_DAILY_VIDEO_AMOUNT, 10)
			+ Text(GameConstants.PREF_DAILY_VIDEO_DATE, Date(DateTime.Now.AddDays(-1))));
		string output = GameRun.Play(StartRun
			+ "send Controls WatchAdButton\nsend Dialog ConfirmButton\npause\nwait 0.5\nresume\nwait 1.5\nscreen\nquit", prefs);

		// Yesterday's full count was cleared, so the button shows at the start of the run.
		Assert.Contains("WatchAdButton: WATCH AD FOR COINS", GameRun.Screens(output)[0]);
		string reward = GameRun.Screens(output)[1];
		Assert.Contains("Title: Bonus Coins", reward);
		Assert.Contains("Amount: " + GameConstants.videoRewardAmount, reward);
		Assert.DoesNotContain("WatchAdButton", reward);
		// A pause while the video plays leaves the notifications alone.
		string paused = output.Substring(output.IndexOf("> pause"), output.IndexOf("> resume") - output.IndexOf("> pause"));
		// paused is everything the game logged between the echoed pause and resume commands.
		Assert.DoesNotContain("setNotifications", paused);
		// After the video closes the offer wall's balance is fetched and spent.
		int closed = output.IndexOf("[MoPub] rewarded video closed");
		Assert.True(closed > 0);
		Assert.True(output.IndexOf("[Tapjoy] SpendCurrency", closed) > closed);

		// The game rewrote this same file on quit; a count of 1 shows that the old 10 was reset
		// before this video was counted.
		Dictionary<string, string> saved = Prefs(prefs);
		Assert.Equal((100 + GameConstants.videoRewardAmount).ToString(), saved["coins"]);
		Assert.Equal("1", saved[GameConstants.PREF_DAILY_VIDEO_AMOUNT]);
		Assert.Equal(DateTime.Now.Date, DateTime.FromBinary(long.Parse(saved[GameConstants.PREF_DAILY_VIDEO_DATE])).Date);
	}

	[Fact]
	public void TenVideosTodayHideTheWatchAdButton()
	{
		string prefs = GameRun.NewPrefs(GameRun.TutorialsSeen()
			+ GameRun.Int(GameConstants.PREF_DAILY_VIDEO_AMOUNT, 10)
			+ Text(GameConstants.PREF_DAILY_VIDEO_DATE, Date(DateTime.Now)));
		string output = GameRun.Play(StartRun, prefs);

		Assert.Contains("RewardedVideo - Daily Video limit reached", output);
		string controls = GameRun.Screens(output)[0];
		Assert.Contains("PowerButton", controls);
		Assert.DoesNotContain("WatchAdButton", controls);
	}

	/// <summary>
	/// Each game over tries an interstitial: the first stores the time, the second shows the loaded
	/// ad and moves the next allowed time four minutes ahead, the third is too soon.
	/// </summary>
	[Fact]
	public void EachGameOverTriesAnInterstitialFourMinutesApart()
	{
		string prefs = GameRun.NewPrefs(GameRun.TutorialsSeen());
		DateTime before = DateTime.Now;
		string output;
		// One session stays up for all three runs; each loop waits for the swing prompt, swings,
		// closes any dialog that appears on the way to game over, then leaves the game over view.
		using (Session game = new Session(prefs)) {
			game.Send("wait 3\nsend MainMenu PlayClicked");
			for (int run = 0; run < 3; run++) {
				game.WaitFor(s => GameRun.Panel(s, "Controls").Contains("HOLD TO SWING"));
				game.Send("wait 1\nsend Controls PowerPressed\nwait 0.2\nsend Controls PowerReleased");
				game.WaitFor(s => {
					if (s.Contains("[DialogBox]")) game.Send("wait 1.2\nsend Dialog Close");
					return s.Contains("ReplayButton: PLAY AGAIN");
				});
				game.Send("wait 1\nsend GameOver CloseView");
			}
			game.Quit();
			output = game.Output();
		}

		int stored = output.IndexOf("Did not find interstitial time key");
		int shown = output.IndexOf("[MoPub] showInterstitialAd");
		int refused = output.IndexOf("Not long enough between ads");
		// IndexOf finds the first of each line, and the LastIndexOf checks below show that the
		// show and the refusal each happen once, so the three game overs give store, show, refuse
		// in that order.
		Assert.True(output.IndexOf("TrackState GameOver") < stored && stored < shown && shown < refused, output);
		Assert.Equal(shown, output.LastIndexOf("[MoPub] showInterstitialAd"));
		Assert.Equal(refused, output.LastIndexOf("Not long enough between ads"));

		DateTime next = DateTime.FromBinary(long.Parse(Prefs(prefs)[GameConstants.PREF_INTERSTITIAL_AD_TIME]));
		// The saved time is the show time plus four minutes, so it falls between the test start
		// and the test end, each moved four minutes ahead.
		Assert.InRange(next, before.AddMinutes(4), DateTime.Now.AddMinutes(4));
	}

	[Fact]
	public void WithNetworkTimeThePauseSchedulesTheRemindersAndTurningThemOffClearsThem()
	{
		// A gift_time two hours ahead gives the first reminder the 2 * 3600 s offset checked
		// below.
		string prefs = GameRun.NewPrefs(GameRun.TutorialsSeen() + GameRun.Int(GameConstants.PREF_CHALLENGE_TYPE, 0)
			+ Text("gift_time", Date(DateTime.Now.AddHours(2))));
		long before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		string output = GameRun.Play("wait 5\npause\nwait 0.2\nresume\nsend MainMenu ShowSettings\nwait 1\n"
			+ "send Settings ToggleNotifications\nwait 0.2\nquit", prefs);
		long after = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

		int fetched = output.IndexOf("FetchTimeThread.Run() stop NORMAL");
		Assert.True(fetched > 0 && fetched < output.IndexOf("> pause"));
		JsonElement scheduled = Notifications(output, "> pause");
		Assert.Equal(3, scheduled.GetArrayLength());
		// Times are milliseconds; the game passes seconds through a float, which rounds to minutes.
		string[] titles = { GameConstants.rewardReadyTitle, GameConstants.dayReminderTitle, GameConstants.sevenDayReminderTitle };
		// For i = 2 the time must lie between before + 604500 and after + 605100 seconds: a week
		// of 604800 s, with 300 s either way for the float rounding.
		long[] offsets = { 2 * 3600, 24 * 3600, 7 * 24 * 3600 };
		for (int i = 0; i < 3; i++) {
			JsonElement notification = scheduled[i];
			Assert.Equal(i + 1, notification.GetProperty("notificationId").GetInt32());
			Assert.Equal(titles[i], notification.GetProperty("title").GetString());
			long at = notification.GetProperty("notifyTime").GetInt64() / 1000;
			Assert.InRange(at, before + offsets[i] - 300, after + offsets[i] + 300);
		}

		// Turning notifications off sends an empty list, and the quit after it sends one too,
		// instead of the three reminders again.
		Assert.Equal(0, Notifications(output, "> send Settings ToggleNotifications").GetArrayLength());
		Assert.Equal(0, Notifications(output, "> quit").GetArrayLength());
	}
}
