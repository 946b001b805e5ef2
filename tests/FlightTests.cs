using System.Text.RegularExpressions;
using Xunit;

public class FlightTests
{
	const string Launch = "wait 3.5\nsend MainMenu PlayClicked\nwait 1\nsend Controls PowerPressed\nwait 0.57\nsend Controls PowerReleased\n";

	/// <summary>A launch with INITIAL_OBSTACLE set: the seal meets that obstacle where the fat bird hovers.</summary>
	static string Meeting(string obstacle, string commands)
	{
		return GameRun.Play(Launch + commands, GameRun.NewPrefs(GameRun.TutorialsSeen()), "127.0.0.1", "INITIAL_OBSTACLE=" + obstacle);
	}

	[Fact]
	public void TheLightsBoostOnlyFromTwoSecondsAfterTheLaunchAndStopOnRelease()
	{
		string output = GameRun.Play(Launch +
			"wait 0.3\nkey LeftArrow\nwait 0.3\nscreen\n" +
			"wait 2.2\nkey LeftArrow\nwait 0.4\nscreen\n" +
			"send Controls NorthernLightsReleased\nwait 1.2\nscreen",
			GameRun.NewPrefs(GameRun.TutorialsSeen()));
		// The flash marks boost power being consumed.
		Assert.DoesNotContain("LightsFlash", GameRun.Screens(output)[0]);
		Assert.Contains("LightsFlash <lights_flash>", GameRun.Screens(output)[1]);
		Assert.DoesNotContain("LightsFlash", GameRun.Screens(output)[2]);
	}

	/// <summary>
	/// The back button closes a page as its button does: a press within the page's first 1.1 s is
	/// refused and leaves the page answering back, so the next press closes it into the run.
	/// </summary>
	[Fact]
	public void TutorialsChainTheirPagesAndCloseOnlyAfterASecond()
	{
		string output = GameRun.Play(
			"wait 3.5\nsend MainMenu PlayClicked\nwait 2.5\nscreen\n" +
			"send Dialog Close\nwait 0.2\nsend Dialog Close\nkey Escape\nwait 0.2\nscreen\n" +
			"wait 1\nkey Escape\nwait 1.5\nscreen");
		Assert.Contains("Welcome! Help the walrus", GameRun.Screens(output)[0]);
		string second = GameRun.Screens(output)[1];
		Assert.DoesNotContain("Welcome!", second);
		Assert.Contains("Hold the button to charge the power bar", second);
		string run = GameRun.Screens(output)[2];
		Assert.DoesNotContain("[DialogBox]", run);
		Assert.DoesNotContain("[MainMenu]", run);
		Assert.Contains("PowerButton: HOLD TO SWING", run);

		// A chain whose next page was seen before ends at this page: its close shuts the dialog.
		string prefs = GameRun.NewPrefs(GameRun.TutorialsSeen() + GameRun.Int(GameConstants.PREF_INTROVIDEO, 1) +
			GameRun.Int(GameConstants.tutorials[TutorialTrigger.Store2].pref, 0));
		string[] store = GameRun.Screens(GameRun.Play("wait 3.5\nsend MainMenu ShowStore\nwait 4\nscreen\nsend Dialog Close\nwait 0.3\nscreen", prefs));
		Assert.Contains("Upgrades make every launch go farther.", store[0]);
		Assert.DoesNotContain("[DialogBox]", store[1]);
		Assert.Contains("[Store]", store[1]);
	}

	static int Distance(string screen)
	{
		return int.Parse(Regex.Match(screen, @"\[HUD\]\s+Distance: (\d+) M").Groups[1].Value);
	}

	[Theory]
	[InlineData("Penguin")]
	[InlineData("MoneyPenguin")]
	[InlineData("AirCoins")]
	public void AnObstacleMetInFlightActsOnTheSeal(string obstacle)
	{
		string output = Meeting(obstacle, "wait 0.7\nscreen");
		string before = output.Substring(0, output.IndexOf("--- screen ---"));
		string first = GameRun.Screens(output)[0];
		switch (obstacle) {
		case "Penguin":
			// Knocked over and counted.
			Assert.Contains("SwitchSprite", before);
			Assert.Contains("GOOGLE_PLAY_ACHIEVEMENT_ID_PENGUINS_1 +1 = 1", before);
			break;
		case "MoneyPenguin":
			// Pays out: the run's coin count and its popup.
			Assert.Contains("Coins: 1", first);
			Assert.Contains("Amount: +1", first);
			break;
		case "AirCoins":
			// Collected, and the HUD popup counts them.
			Assert.Matches(@"Coins: [1-9]", first);
			Assert.Matches(@"Amount: \+[1-9]", first);
			break;
		}
	}

	[Fact]
	public void AnUnarmedPoacherCatchesTheSealAndCarriesItOff()
	{
		string output = Meeting("PoacherUnarmed", "wait 0.6\nscreen\nwait 3\nscreen");
		string caught = GameRun.Screens(output)[0], after = GameRun.Screens(output)[1];
		// The run ends where the seal was caught; the poacher runs to it, then carries the bag.
		Assert.True(Distance(caught) < 8);
		Assert.Contains("[PoacherEndSequence]", caught);
		Assert.Contains("TextureNoBag", caught);
		Assert.Contains("TextureWithBag", after);
		Assert.DoesNotContain("TextureNoBag", after);
		Assert.Contains("GAME OVER", after);
		Assert.DoesNotContain("Coroutine couldn't be started", output);
	}

	[Fact]
	public void TheJetRideFlashesRedRushesOnAndBoostsTheSealOutOfView()
	{
		string output = Meeting("Gaybot", "wait 0.6\nscreen\nwait 4\nscreen\nwait 2.6\nscreen");
		string riding = GameRun.Screens(output)[0], late = GameRun.Screens(output)[1], after = GameRun.Screens(output)[2];
		Assert.Contains("GOOGLE_PLAY_ACHIEVEMENT_ID_GAY_BOT +1 = 1", output);
		Assert.Contains("RedOverlay", riding);
		Assert.Contains("RedOverlay", late);
		Assert.True(Distance(late) > 100);
		// The ride ends after five seconds: the flash stops and the exit boost sends the seal
		// above the view, where the sky tracker shows its altitude.
		Assert.DoesNotContain("RedOverlay", after);
		Assert.Matches(@"\[SkyTracker\]\s+Altitude: \d+ M", after);
	}
}
