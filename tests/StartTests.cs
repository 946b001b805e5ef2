/*
 * Checks the start up to the main menu, quitting, what send may reach, and a failed time fetch, by
 * running scripts through GameRun.
 */
using System.Diagnostics;
using System.Linq;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartReachesTheMainMenuAndTriesTheIntroOnTheFirstLaunchOnly()
	{
		string prefs = GameRun.NewPrefs();
		string first = GameRun.Play("wait 5\nscreen", prefs);
		string menu = GameRun.Screens(first).Last();
		Assert.Contains("[MainMenu]", menu);
		Assert.Contains("Version: v 1.0", menu);
		Assert.DoesNotContain("Splash", menu);
		Assert.Contains("PlayFullScreenMovie intro.mp4", first);
		Assert.Contains("FetchTimeThread.Run() stop NORMAL", first);

		// The same prefs file is used on a second start: the intro was recorded as played, so it
		// is not tried again.
		string second = GameRun.Play("wait 5\nscreen", prefs);
		Assert.Contains("[MainMenu]", GameRun.Screens(second).Last());
		Assert.DoesNotContain("intro.mp4", second);
	}

	[Fact]
	public void QuitFromTheMenuEndsTheProgramAfterConfirming()
	{
		Stopwatch clock = Stopwatch.StartNew();
		string output = GameRun.Play("wait 5\nsend MainMenu QuitGame\nwait 0.5\nsend Dialog ConfirmButton\nwait 60\nscreen");
		// The script still had a 60 s wait and a screen after the confirm; ending in under 40 s
		// with no screen printed means the program quit on the confirm.
		Assert.True(clock.Elapsed.TotalSeconds < 40);
		Assert.DoesNotContain("--- screen ---", output);
	}

	[Fact]
	public void BackButtonOnTheMenuAsksToQuit()
	{
		string output = GameRun.Play("wait 5\nkey Escape\nwait 0.5\nscreen");
		Assert.Contains("Are you sure you wish to quit?", GameRun.Screens(output).Last());
	}

	/// <summary>send is a button's click: no argument, and only to the UI, so it cannot pay for coins.</summary>
	[Fact]
	public void SendReachesOnlyTheUIAndTakesNoArgument()
	{
		string prefs = GameRun.NewPrefs(GameRun.Int("coins", 50));
		string output = GameRun.Play("wait 4\nsend Store PurchaseItem coins_xl\nsend PlayerInventory EarnCoins 5000\n"
			+ "send PlayerInventory EnableNoAds\nsend MainMenu ShowStats\nwait 1\nscreen", prefs);
		Assert.Contains("bad command: send Store PurchaseItem coins_xl", output);
		Assert.Contains("not a UI object PlayerInventory", output);
		Assert.Contains("[Stats]", GameRun.Screens(output).Last());
		string saved = System.IO.File.ReadAllText(prefs);
		// The coins line is still the one written at the start and no no-ads key was added, so
		// none of the rejected sends changed the inventory.
		Assert.Contains(GameRun.Int("coins", 50), saved);
		Assert.DoesNotContain(GameConstants.PREF_NO_ADS, saved);
	}

	[Fact]
	public void WithoutATimeServerTheFetchFailsAndTheGameGoesOn()
	{
		string output = GameRun.Play("wait 5\nscreen", null, "127.0.0.2");
		Assert.Contains("FetchTimeThread.Run() stop SOCKET EXCEPTION", output);
		Assert.Contains("[MainMenu]", GameRun.Screens(output).Last());
	}
}
