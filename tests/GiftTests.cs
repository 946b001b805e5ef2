using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class GiftTests
{
	/// <summary>
	/// The start in a fresh process, fed a command at a time, so a test waits for what the screen
	/// shows (a run lasts as long as its bounces do).
	/// </summary>
	sealed class Session : IDisposable
	{
		readonly Process process;
		readonly StringBuilder output = new StringBuilder();
		int screens;

		public Session(string prefs)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Program).Assembly.Location + "\"");
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			start.Environment["PLAYERPREFS_FILE"] = prefs;
			start.Environment["TIME_SERVER"] = "127.0.0.1";
			process = Process.Start(start);
			process.OutputDataReceived += (s, e) => Add(e.Data);
			process.ErrorDataReceived += (s, e) => Add(e.Data);
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
		}

		void Add(string line)
		{
			if (line == null) return;
			lock (output) {
				output.AppendLine(line);
				if (line == "--- end ---") screens++;
			}
		}

		public void Send(string commands)
		{
			process.StandardInput.Write(commands + "\n");
			process.StandardInput.Flush();
		}

		public string Screen()
		{
			int before;
			lock (output) before = screens;
			Send("screen");
			Stopwatch clock = Stopwatch.StartNew();
			while (clock.Elapsed.TotalSeconds < 30) {
				lock (output) {
					if (screens > before) {
						string text = output.ToString();
						int start = text.LastIndexOf("--- screen ---");
						return text.Substring(start, text.LastIndexOf("--- end ---") - start);
					}
				}
				Thread.Sleep(10);
			}
			throw new TimeoutException("no screen:\n" + output);
		}

		public string WaitFor(Func<string, bool> shown)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (clock.Elapsed.TotalSeconds < 60) {
				Send("wait 0.2");
				string screen = Screen();
				if (shown(screen)) return screen;
			}
			throw new TimeoutException("not shown:\n" + output);
		}

		/// <summary>From the menu to a run, and the screen before the swing (the challenge banner).</summary>
		public string Play()
		{
			// A click while the menu is still in its transition is dropped: click again.
			WaitFor(s => {
				if (s.Contains("[Controls]")) return true;
				if (s.Contains("[MainMenu]")) Send("send MainMenu PlayClicked");
				return false;
			});
			Send("wait 1");
			return Screen();
		}

		/// <summary>
		/// Swings, skips the game over count (the tap once the distance shows) and gives back the
		/// screen once the gift's part has played out: the reward dialog, or the buttons when
		/// nothing was paid.
		/// </summary>
		public string RunToGift()
		{
			Send("send Controls PowerPressed\nwait 0.5\nsend Controls PowerReleased");
			WaitFor(s => Panel(s, "GameOver").Contains("Distance:"));
			Send("send GameOver SkipSection");
			return WaitFor(s => s.Contains("[DialogBox]") || s.Contains("ReplayButton: PLAY AGAIN"));
		}

		public void Dispose()
		{
			Send("quit");
			process.StandardInput.Close();
			if (!process.WaitForExit(20000)) process.Kill(true);
		}
	}

	static string Panel(string screen, string name)
	{
		int start = screen.IndexOf("[" + name + "]");
		if (start < 0) return "";
		int end = screen.IndexOf("\n[", start);
		return end < 0 ? screen.Substring(start) : screen.Substring(start, end - start);
	}

	static string Value(string panel, string label)
	{
		Match match = Regex.Match(panel, "\\n  " + label + ": ([^\\n]*)");
		Assert.True(match.Success, label + " not in " + panel);
		return match.Groups[1].Value;
	}

	/// <summary>A value of the PlayerPrefs file (its lines are "type TAB key TAB value").</summary>
	static string Pref(string prefs, string key)
	{
		Match match = Regex.Match(File.ReadAllText(prefs), "^.\\t" + key + "\\t(.*)$", RegexOptions.Multiline);
		return match.Success ? match.Groups[1].Value : null;
	}

	/// <summary>A gift of the given challenge, ready at the given time, as Gift and Challenge save it.</summary>
	static string GiftLines(DateTime time, ChallengeType type, int amount)
	{
		return "s\tgift_time\t" + time.ToBinary() + "\n" + GameRun.Int("gift_displayed_unlock", 0)
			+ GameRun.Int(GameConstants.PREF_CHALLENGE_TYPE, (int)type) + GameRun.Int(GameConstants.PREF_CHALLENGE_AMOUNT, amount)
			+ GameRun.Int(GameConstants.PREF_CHALLENGE_COMPLETE, 0) + GameRun.Int(GameConstants.PREF_REDEEM_LEVEL, 1);
	}

	// The countdown on the gift button, H : MM : SS.
	const string Countdown = "^\\d+ ?: ?\\d\\d ?: ?\\d\\d$";

	[Fact]
	public void ANewPlayersFirstGameOverPaysTheFreeGiftAndTheNextGiftCountsDown()
	{
		string prefs = GameRun.NewPrefs(GameRun.TutorialsSeen());
		string gameOver;
		using (Session game = new Session(prefs)) {
			game.Play();
			string screen = game.RunToGift();
			string dialog = Panel(screen, "DialogBox");
			Assert.Equal("Free Gift", Value(dialog, "Title"));
			Assert.Equal("100", Value(dialog, "Amount"));
			// The reward panel has moved on to the next gift, which is not ready yet.
			gameOver = Panel(screen, "GameOver");
			Assert.Matches(Countdown, Value(gameOver, "Time"));
		}
		Assert.Equal(Pref(prefs, GameConstants.PREF_COINS), Value(gameOver, "Coins"));
		Assert.Equal("1", Pref(prefs, GameConstants.PREF_REDEEM_LEVEL));
		Assert.True(DateTime.FromBinary(long.Parse(Pref(prefs, "gift_time"))) > DateTime.Now.AddMinutes(5));
	}

	[Fact]
	public void ABounceChallengeKeepsItsProgressAtGameOverAndIsMarkedAndPaidWhenTheNextRunCompletesIt()
	{
		string prefs = GameRun.NewPrefs(GameRun.TutorialsSeen() + GameRun.Int(GameConstants.PREF_COINS, 0)
			+ GiftLines(DateTime.Now.AddMinutes(-1), ChallengeType.Bounce, 1000));
		string screen;
		using (Session game = new Session(prefs)) {
			game.Play();
			screen = game.RunToGift();
		}
		// Ready, not completed: nothing is paid, and the progress is kept for the next run.
		Assert.DoesNotContain("[DialogBox]", screen);
		string gameOver = Panel(screen, "GameOver");
		Assert.Equal("Challenge available", Value(gameOver, "Time"));
		Assert.Equal("Bounce off the ground 1000 times!", Value(gameOver, "Description"));
		Assert.Contains("<lock_icon>", gameOver);
		int bounces = int.Parse(Pref(prefs, GameConstants.PREF_CHALLENGE_CUR_BOUNCE));
		Assert.True(bounces > 0);
		Assert.Equal(bounces + "/1000", Value(gameOver, "Progress"));
		int coins = int.Parse(Pref(prefs, GameConstants.PREF_COINS));

		// One more bounce than the first run made completes the challenge in the second.
		File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("\t" + GameConstants.PREF_CHALLENGE_AMOUNT + "\t1000\n",
			"\t" + GameConstants.PREF_CHALLENGE_AMOUNT + "\t" + (bounces + 1) + "\n"));
		using (Session game = new Session(prefs)) {
			string banner = Panel(game.Play(), "Controls");
			Assert.Equal(bounces + "/" + (bounces + 1), Value(banner, "Progress"));

			screen = game.RunToGift();
			string dialog = Panel(screen, "DialogBox");
			Assert.Equal("Challenge Completed", Value(dialog, "Title"));
			int paid = int.Parse(Value(dialog, "Amount"));
			Assert.Contains(paid, GameConstants.randomCoinRewardAmounts);
			gameOver = Panel(screen, "GameOver");
			Assert.Contains("<checkmark_icon>", gameOver);
			Assert.Equal((bounces + 1) + "/" + (bounces + 1), Value(gameOver, "Progress"));
			Assert.Matches(Countdown, Value(gameOver, "Time"));
			Assert.True(int.Parse(Value(gameOver, "Coins")) >= coins + paid);
		}
		// The next gift starts from nothing.
		Assert.Equal("2", Pref(prefs, GameConstants.PREF_REDEEM_LEVEL));
		Assert.Equal("0", Pref(prefs, GameConstants.PREF_CHALLENGE_CUR_BOUNCE));
		Assert.Equal("0", Pref(prefs, GameConstants.PREF_CHALLENGE_COMPLETE));
	}

	[Fact]
	public void AGiftNotYetReadyShowsItsCountdownPaysNothingAndItsChallengeCountsNothing()
	{
		DateTime ready = DateTime.Now.AddMinutes(10);
		string prefs = GameRun.NewPrefs(GameRun.TutorialsSeen() + GiftLines(ready, ChallengeType.Bounce, 20));
		using (Session game = new Session(prefs)) {
			// The banner at the start of the run counts down to the challenge.
			string banner = Panel(game.Play(), "Controls");
			Assert.StartsWith("New Challenge in", Value(banner, "Description"));
			Assert.DoesNotContain("Progress:", banner);

			string screen = game.RunToGift();
			Assert.DoesNotContain("[DialogBox]", screen);
			string gameOver = Panel(screen, "GameOver");
			Assert.Contains("\n  Title: Challenge\n", gameOver);
			Assert.Matches(Countdown, Value(gameOver, "Time"));
			Assert.DoesNotContain("Progress:", gameOver);
		}
		Assert.Equal(ready.ToBinary().ToString(), Pref(prefs, "gift_time"));
		Assert.Equal("1", Pref(prefs, GameConstants.PREF_REDEEM_LEVEL));
		Assert.Equal("0", Pref(prefs, GameConstants.PREF_CHALLENGE_CUR_BOUNCE));
	}
}
