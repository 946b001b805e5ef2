using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class RunTests
{
	/// <summary>
	/// The start in a fresh process, fed a command at a time, so a test can wait for what the screen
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
			while (true) {
				lock (output) {
					if (screens > before) {
						string text = output.ToString();
						int start = text.LastIndexOf("--- screen ---");
						return text.Substring(start, text.LastIndexOf("--- end ---") - start);
					}
				}
				if (clock.Elapsed.TotalSeconds > 30) throw new TimeoutException("no screen:\n" + output);
				Thread.Sleep(10);
			}
		}

		/// <summary>Lets the game run until the screen shows what is asked (at most a minute).</summary>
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

		public void Dispose()
		{
			Send("quit");
			process.StandardInput.Close();
			if (!process.WaitForExit(20000)) process.Kill(true);
		}
	}

	/// <summary>One panel of a screen: its header line up to the next panel's.</summary>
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

	static int Number(string panel, string label)
	{
		return int.Parse(Value(panel, label).Replace(" M", "").Replace(" %", ""));
	}

	const string Play = "wait 3\nsend MainMenu PlayClicked\nwait 1\n";

	[Fact]
	public void ARunCreditsWhatTheGameOverScreenShowsAndItsTotalsOutlastARestart()
	{
		string prefs = GameRun.NewPrefs(GameRun.TutorialsSeen() + GameRun.Int(GameConstants.PREF_COINS, 40));
		int distance, credited;
		string stats;
		using (Session game = new Session(prefs)) {
			game.Send(Play + "send Controls PowerPressed\nwait 0.5\nsend Controls PowerReleased");
			// The coin section opens on the earned figures before they count into the balance.
			string counting = Panel(game.WaitFor(s => Panel(s, "GameOver").Contains("Earned:")), "GameOver");
			distance = Number(counting, "Distance");
			Assert.True(distance > 0);
			Assert.Equal(distance, Number(counting, "Best"));
			Assert.Contains("NEW BEST!", counting);
			Assert.Equal(40, Number(counting, "Coins"));
			// One coin per 20 m, rounded down.
			Assert.Equal(distance / 20, Number(counting, "Earned"));
			int collected = Number(counting, "Collected");
			float multiplier = float.Parse(Value(counting, "Multiplier"));

			// A first player's gift is free and ready: it is paid at the end of the count.
			string gift = game.WaitFor(s => s.Contains("[DialogBox]"));
			credited = distance / 20 + (int)Math.Ceiling(collected * multiplier) + Number(Panel(gift, "DialogBox"), "Amount");
			Assert.Equal(40 + credited, Number(Panel(gift, "GameOver"), "Coins"));
			game.Send("wait 1.2\nsend Dialog Close");
			game.WaitFor(s => s.Contains("ReplayButton: PLAY AGAIN"));

			// The buttons answer once the sequence has ended, half a second after they slide in.
			game.Send("wait 1\nsend GameOver CloseViewMenu");
			game.WaitFor(s => s.Contains("[MainMenu]"));
			game.Send("wait 1\nsend MainMenu ShowStats");
			stats = Panel(game.WaitFor(s => s.Contains("[Stats]")), "Stats");
		}
		Assert.Equal(distance, Number(stats, "TotalDistance"));
		Assert.Equal(distance, Number(stats, "BestDistance"));
		Assert.Equal(1, Number(stats, "TimesLaunched"));
		Assert.Equal(credited, Number(stats, "TotalCoins"));
		Assert.Contains("i\tcoins\t" + (40 + credited) + "\n", File.ReadAllText(prefs));

		string again = GameRun.Play("wait 3\nsend MainMenu ShowStats\nwait 1\nscreen", prefs);
		int last = again.LastIndexOf("--- screen ---");
		Assert.Equal(stats, Panel(again.Substring(last, again.IndexOf("--- end ---", last) - last), "Stats"));
	}

	[Fact]
	public void AMissLetsThePlayerSwingAgainAndATapSkipsTheCountBeforeRetry()
	{
		using (Session game = new Session(GameRun.NewPrefs(GameRun.TutorialsSeen()))) {
			game.Send(Play + "send Controls PowerPressed\nsend Controls PowerReleased\nwait 0.5");
			string miss = game.Screen();
			Assert.Contains("MISSED! TRY AGAIN", Panel(miss, "Controls"));
			Assert.Contains("HOLD TO SWING", Panel(miss, "Controls"));
			Assert.Equal(0, Number(Panel(miss, "HUD"), "Distance"));

			game.Send("send Controls PowerPressed\nwait 0.2\nsend Controls PowerReleased");
			// The distance section has begun; a tap on the screen skips it and what follows (the
			// coins would count in more than a second later otherwise).
			game.WaitFor(s => Panel(s, "GameOver").Contains("Distance:"));
			game.Send("send GameOver CloseView\nwait 0.6");
			string skipped = Panel(game.Screen(), "GameOver");
			int distance = Number(skipped, "Distance");
			Assert.True(distance > 0);
			Assert.Equal(distance, Number(skipped, "Best"));
			Assert.Equal(0, Number(skipped, "Earned"));

			game.Send("wait 1.2\nsend Dialog Close");
			game.WaitFor(s => s.Contains("ReplayButton: PLAY AGAIN"));
			game.Send("wait 1\nsend GameOver CloseView");
			string retry = game.WaitFor(s => s.Contains("[Controls]") && !s.Contains("[GameOver]"));
			Assert.Contains("HOLD TO SWING", Panel(retry, "Controls"));
			Assert.Equal(0, Number(Panel(retry, "HUD"), "Distance"));
			Assert.Equal(distance, Number(Panel(retry, "HUD"), "Best"));
		}
	}
}
