using System;
using System.IO;
using Xunit;

public class RunTests
{
	static int Number(string panel, string label)
	{
		return int.Parse(GameRun.Value(panel, label).Replace(" M", "").Replace(" %", ""));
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
			string counting = GameRun.Panel(game.WaitFor(s => GameRun.Panel(s, "GameOver").Contains("Earned:")), "GameOver");
			distance = Number(counting, "Distance");
			Assert.True(distance > 0);
			Assert.Equal(distance, Number(counting, "Best"));
			Assert.Contains("NEW BEST!", counting);
			Assert.Equal(40, Number(counting, "Coins"));
			// One coin per 20 m, rounded down.
			Assert.Equal(distance / 20, Number(counting, "Earned"));
			int collected = Number(counting, "Collected");
			float multiplier = float.Parse(GameRun.Value(counting, "Multiplier"));

			// A first player's gift is free and ready: it is paid at the end of the count.
			string gift = game.WaitFor(s => s.Contains("[DialogBox]"));
			credited = distance / 20 + (int)Math.Ceiling(collected * multiplier) + Number(GameRun.Panel(gift, "DialogBox"), "Amount");
			Assert.Equal(40 + credited, Number(GameRun.Panel(gift, "GameOver"), "Coins"));
			game.Send("wait 1.2\nsend Dialog Close");
			game.WaitFor(s => s.Contains("ReplayButton: PLAY AGAIN"));

			// The buttons answer once the sequence has ended, half a second after they slide in.
			game.Send("wait 1\nsend GameOver CloseViewMenu");
			game.WaitFor(s => s.Contains("[MainMenu]"));
			game.Send("wait 1\nsend MainMenu ShowStats");
			stats = GameRun.Panel(game.WaitFor(s => s.Contains("[Stats]")), "Stats");
			// The seal's voices at the bounces play from their path (they hold no clip).
			Assert.DoesNotContain("Exception", game.Output());
		}
		Assert.Equal(distance, Number(stats, "TotalDistance"));
		Assert.Equal(distance, Number(stats, "BestDistance"));
		Assert.Equal(1, Number(stats, "TimesLaunched"));
		Assert.Equal(credited, Number(stats, "TotalCoins"));
		Assert.Contains("i\tcoins\t" + (40 + credited) + "\n", File.ReadAllText(prefs));

		string again = GameRun.Play("wait 3\nsend MainMenu ShowStats\nwait 1\nscreen", prefs);
		int last = again.LastIndexOf("--- screen ---");
		Assert.Equal(stats, GameRun.Panel(again.Substring(last, again.IndexOf("--- end ---", last) - last), "Stats"));
	}

	[Fact]
	public void AMissLetsThePlayerSwingAgainAndATapSkipsTheCountBeforeRetry()
	{
		using (Session game = new Session(GameRun.NewPrefs(GameRun.TutorialsSeen()))) {
			game.Send(Play + "send Controls PowerPressed\nsend Controls PowerReleased\nwait 0.5");
			string miss = game.Screen();
			Assert.Contains("MISSED! TRY AGAIN", GameRun.Panel(miss, "Controls"));
			Assert.Contains("HOLD TO SWING", GameRun.Panel(miss, "Controls"));
			Assert.Equal(0, Number(GameRun.Panel(miss, "HUD"), "Distance"));

			game.Send("send Controls PowerPressed\nwait 0.2\nsend Controls PowerReleased");
			// The distance section has begun; a tap on the screen skips it and what follows (the
			// coins would count in more than a second later otherwise).
			game.WaitFor(s => GameRun.Panel(s, "GameOver").Contains("Distance:"));
			game.Send("send GameOver CloseView\nwait 0.6");
			string skipped = GameRun.Panel(game.Screen(), "GameOver");
			int distance = Number(skipped, "Distance");
			Assert.True(distance > 0);
			Assert.Equal(distance, Number(skipped, "Best"));
			Assert.Equal(0, Number(skipped, "Earned"));

			game.Send("wait 1.2\nsend Dialog Close");
			game.WaitFor(s => s.Contains("ReplayButton: PLAY AGAIN"));
			game.Send("wait 1\nsend GameOver CloseView");
			string retry = game.WaitFor(s => s.Contains("[Controls]") && !s.Contains("[GameOver]"));
			Assert.Contains("HOLD TO SWING", GameRun.Panel(retry, "Controls"));
			Assert.Equal(0, Number(GameRun.Panel(retry, "HUD"), "Distance"));
			Assert.Equal(distance, Number(GameRun.Panel(retry, "HUD"), "Best"));
		}
	}
}
