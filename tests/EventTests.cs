using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>
/// The special characters. Where a character is met depends on the run, so each test drives the
/// start interactively: it launches at full power (with the power upgrade, so the seal reaches the
/// character), looks at the screen until the event display shows, then gives its input.
/// EVENT_CHARACTERS keeps only the character a test plays.
/// </summary>
public class EventTests
{
	sealed class Session : IDisposable
	{
		readonly Process process;
		readonly BlockingCollection<string> lines = new BlockingCollection<string>();
		public readonly string prefs;

		public Session(string characters)
		{
			prefs = GameRun.NewPrefs(GameRun.TutorialsSeen() + GameRun.Int("times_launched", 5)
				+ GameRun.Int("TPMPower_Ugd", 5) + GameRun.Int("Power_Ugd", 5));
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Program).Assembly.Location + "\"");
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			start.Environment["PLAYERPREFS_FILE"] = prefs;
			start.Environment["TIME_SERVER"] = "127.0.0.1";
			start.Environment["EVENT_CHARACTERS"] = characters;
			process = Process.Start(start);
			process.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); };
			process.ErrorDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); };
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			Send("wait 4\nsend MainMenu PlayClicked\nwait 1\nsend Controls PowerPressed\nwait 0.58\nsend Controls PowerReleased");
		}

		public void Send(string commands)
		{
			process.StandardInput.Write(commands + "\n");
			process.StandardInput.Flush();
		}

		public string Screen()
		{
			Send("screen");
			StringBuilder screen = null;
			string line;
			while (lines.TryTake(out line, 60000)) {
				if (line == "--- screen ---") {
					screen = new StringBuilder();
				} else if (line == "--- end ---" && screen != null) {
					return screen.ToString();
				} else if (screen != null) {
					screen.AppendLine(line);
				}
			}
			throw new TimeoutException("no screen");
		}

		/// <summary>The screen once it shows (or no longer shows) the text, looked at every 0.2 s.</summary>
		public string WaitFor(string text, double seconds, bool shown = true)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (clock.Elapsed.TotalSeconds < seconds) {
				Send("wait 0.2");
				string screen = Screen();
				if (screen.Contains(text) == shown) {
					return screen;
				}
			}
			throw new TimeoutException((shown ? "never saw " : "still saw ") + text);
		}

		/// <summary>
		/// The screen once the character's event shows. A run that ends without meeting the
		/// character is played again.
		/// </summary>
		public string WaitForEvent(string character)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (clock.Elapsed.TotalSeconds < 90) {
				Send("wait 0.2");
				string screen = Screen();
				if (screen.Contains("[" + character + "Event]")) {
					return screen;
				}
				if (screen.Contains("[GameOver]")) {
					Send("wait 1\nsend Dialog Close\nwait 0.5\nsend GameOver CloseView\nwait 2\nsend Controls PowerPressed\nwait 0.58\nsend Controls PowerReleased\nwait 2");
				}
			}
			throw new TimeoutException("never met " + character);
		}

		/// <summary>Quits and gives back the saved PlayerPrefs.</summary>
		public string Quit()
		{
			Send("quit");
			process.StandardInput.Close();
			Assert.True(process.WaitForExit(60000));
			return File.ReadAllText(prefs);
		}

		public void Dispose()
		{
			if (!process.HasExited) {
				process.Kill(true);
			}
		}
	}

	/// <summary>
	/// The event freezes the run with its display up and the pause button gone; about two seconds
	/// after the throw the display is gone and the pause button is back (the seal's state is Default
	/// again, so the event is over).
	/// </summary>
	static string PlayEvent(string character, string input, string caption)
	{
		using (Session game = new Session(character)) {
			string during = game.WaitForEvent(character);
			Assert.Contains(caption, during);
			Assert.DoesNotContain("PauseButton", during);
			game.Send(input);
			string after = game.WaitFor("[" + character + "Event]", 15, false);
			Assert.DoesNotContain("[" + character + "Event]", after);
			game.WaitFor("PauseButton: PAUSE", 10);
			return game.Quit();
		}
	}

	static string Repeat(string commands, int times)
	{
		StringBuilder all = new StringBuilder();
		for (int i = 0; i < times; i++) all.Append(commands + "\n");
		return all.ToString().TrimEnd();
	}

	[Fact]
	public void AddisonSpinsUpWithSwipesAndThrowsTheSeal()
	{
		string prefs = PlayEvent("Addison", "wait 0.4\n" + Repeat("swipe 400 0\nwait 0.1", 8), "SWIPE TO SPIN!");
		// Power above the minimum: the tutorial stays seen, and the swipe hint counts as shown.
		Assert.Contains(GameRun.Int("tutorial_addison", 1), prefs);
		Assert.Contains(GameRun.Int("has_swiped", 1), prefs);
	}

	[Fact]
	public void CradStopsHisGaugeOnABoostPressAndThrowsTheSeal()
	{
		string prefs = PlayEvent("Crad", "wait 0.5\nsend Controls NorthernLightsPressed\nsend Controls NorthernLightsReleased", "TAP TO THROW!");
		Assert.Contains(GameRun.Int("tutorial_crad", 1), prefs);
		Assert.Contains(GameRun.Int("has_stopped", 1), prefs);
	}

	[Fact]
	public void OctoberCountsBoostPressesAndThrowsTheSeal()
	{
		string prefs = PlayEvent("October", "wait 0.5\n" + Repeat("send Controls NorthernLightsPressed\nsend Controls NorthernLightsReleased\nwait 0.08", 12), "TAP TAP TAP!");
		Assert.Contains(GameRun.Int("tutorial_october", 1), prefs);
		Assert.Contains(GameRun.Int("has_tapped", 1), prefs);
	}

	/// <summary>
	/// Without input the throw is the weakest, and the character's tutorial and hint flag are
	/// cleared so they show again next time; the event still ends.
	/// </summary>
	[Fact]
	public void WithoutInputTheEventStillEndsAndItsTutorialIsClearedToShowAgain()
	{
		string prefs = PlayEvent("October", "wait 0.1", "TAP TAP TAP!");
		Assert.DoesNotContain("tutorial_october", prefs);
		Assert.DoesNotContain("has_tapped", prefs);
		Assert.Contains(GameRun.Int("tutorial_crad", 1), prefs);
	}
}
