using System;
using System.IO;
using System.Text;
using Xunit;

/// <summary>
/// The special characters. Where a character is met depends on the run, so each test drives the
/// start interactively: it launches at full power (with the power upgrade, so the seal reaches the
/// character), looks at the screen until the event display shows, then gives its input.
/// EVENT_CHARACTERS keeps only the character a test plays.
/// </summary>
public class EventTests
{
	/// <summary>The start with only that character, launched at full power.</summary>
	static Session Launch(string character, string prefs)
	{
		Session game = new Session(prefs, "EVENT_CHARACTERS=" + character);
		game.Send("wait 4\nsend MainMenu PlayClicked\nwait 1\nsend Controls PowerPressed\nwait 0.58\nsend Controls PowerReleased");
		return game;
	}

	/// <summary>
	/// The screen once the character's event shows. A run that ends without meeting the
	/// character is played again; about two runs in five miss it, so several may be needed.
	/// </summary>
	static string WaitForEvent(Session game, string character)
	{
		return game.WaitFor(screen => {
			if (screen.Contains("[GameOver]")) {
				game.Send("wait 1\nsend Dialog Close\nwait 0.5\nsend GameOver CloseView\nwait 2\nsend Controls PowerPressed\nwait 0.58\nsend Controls PowerReleased\nwait 2");
			} else if (screen.Contains("[DialogBox]")) {
				game.Send("wait 1.2\nsend Dialog Close");
			}
			return screen.Contains("[" + character + "Event]");
		}, 240);
	}

	static readonly string Upgraded = GameRun.Int("times_launched", 5) + GameRun.Int("TPMPower_Ugd", 5) + GameRun.Int("Power_Ugd", 5);

	/// <summary>
	/// The event freezes the run with its display up and the pause button gone; about two seconds
	/// after the throw the display is gone and the pause button is back (the seal's state is Default
	/// again, so the event is over). Gives back the saved PlayerPrefs.
	/// </summary>
	static string PlayEvent(string character, string input, string caption)
	{
		string prefs = GameRun.NewPrefs(GameRun.TutorialsSeen() + Upgraded);
		using (Session game = Launch(character, prefs)) {
			string during = WaitForEvent(game, character);
			Assert.Contains(caption, during);
			Assert.DoesNotContain("PauseButton", during);
			game.Send(input);
			string after = game.WaitFor(s => !s.Contains("[" + character + "Event]"), 15);
			Assert.DoesNotContain("[" + character + "Event]", after);
			game.WaitFor(s => s.Contains("PauseButton: PAUSE"), 10);
			game.Quit();
		}
		return File.ReadAllText(prefs);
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

	/// <summary>
	/// A tutorial that opens in the seconds after the throw (a new player's sky tutorial) holds the
	/// event's end back only while it is up: once it is closed, the event ends.
	/// </summary>
	[Fact]
	public void ATutorialOpenedAfterTheThrowHoldsTheEventsEndOnlyWhileItIsUp()
	{
		string sky = GameRun.Int(GameConstants.tutorials[TutorialTrigger.NorthernLightsRecharge].pref, 1);
		for (int tries = 1; ; tries++) {
			using (Session game = Launch("Addison", GameRun.NewPrefs(GameRun.TutorialsSeen().Replace(sky, "") + Upgraded))) {
				// A run that ends, or shows the sky tutorial, before the character starts over with
				// the tutorial still unseen.
				string met = game.WaitFor(s => s.Contains("[AddisonEvent]") || s.Contains("[GameOver]") || s.Contains("[DialogBox]"), 90);
				if (!met.Contains("[AddisonEvent]") && tries < 8) continue;
				Assert.Contains("[AddisonEvent]", met);
				game.Send("wait 0.4\n" + Repeat("swipe 400 0\nwait 0.1", 8));
				string tutorial = game.WaitFor(s => s.Contains("[DialogBox]") || s.Contains("PauseButton: PAUSE"), 15);
				Assert.Contains("Fly high into the sky", tutorial);
				game.Send("wait 1.2\nsend Dialog Close");
				string after = game.WaitFor(s => s.Contains("PauseButton: PAUSE"), 10);
				Assert.DoesNotContain("[AddisonEvent]", after);
				return;
			}
		}
	}
}
