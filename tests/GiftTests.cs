using System;
using System.IO;
using Xunit;

public class GiftTests
{
	/// <summary>From the menu to a run, and the screen before the swing (the challenge banner).</summary>
	static string Play(Session game)
	{
		// A click while the menu is still in its transition is dropped: click again.
		game.WaitFor(s => {
			if (s.Contains("[Controls]")) return true;
			if (s.Contains("[MainMenu]")) game.Send("send MainMenu PlayClicked");
			return false;
		});
		game.Send("wait 1");
		return game.Screen();
	}

	/// <summary>
	/// Swings, skips the game over count (the tap once the distance shows) and gives back the
	/// screen once the gift's part has played out: the reward dialog, or the buttons when
	/// nothing was paid.
	/// </summary>
	static string RunToGift(Session game)
	{
		game.Send("send Controls PowerPressed\nwait 0.5\nsend Controls PowerReleased");
		game.WaitFor(s => GameRun.Panel(s, "GameOver").Contains("Distance:"));
		game.Send("send GameOver SkipSection");
		return game.WaitFor(s => s.Contains("[DialogBox]") || s.Contains("ReplayButton: PLAY AGAIN"));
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
			Play(game);
			string screen = RunToGift(game);
			string dialog = GameRun.Panel(screen, "DialogBox");
			Assert.Equal("Free Gift", GameRun.Value(dialog, "Title"));
			Assert.Equal("100", GameRun.Value(dialog, "Amount"));
			// The reward panel has moved on to the next gift, which is not ready yet.
			gameOver = GameRun.Panel(screen, "GameOver");
			Assert.Matches(Countdown, GameRun.Value(gameOver, "Time"));
		}
		Assert.Equal(GameRun.Pref(prefs, GameConstants.PREF_COINS), GameRun.Value(gameOver, "Coins"));
		Assert.Equal("1", GameRun.Pref(prefs, GameConstants.PREF_REDEEM_LEVEL));
		Assert.True(DateTime.FromBinary(long.Parse(GameRun.Pref(prefs, "gift_time"))) > DateTime.Now.AddMinutes(5));
	}

	[Fact]
	public void ABounceChallengeKeepsItsProgressAtGameOverAndIsMarkedAndPaidWhenTheNextRunCompletesIt()
	{
		string prefs = GameRun.NewPrefs(GameRun.TutorialsSeen() + GameRun.Int(GameConstants.PREF_COINS, 0)
			+ GiftLines(DateTime.Now.AddMinutes(-1), ChallengeType.Bounce, 1000));
		string screen;
		using (Session game = new Session(prefs)) {
			Play(game);
			screen = RunToGift(game);
		}
		// Ready, not completed: nothing is paid, and the progress is kept for the next run.
		Assert.DoesNotContain("[DialogBox]", screen);
		string gameOver = GameRun.Panel(screen, "GameOver");
		Assert.Equal("Challenge available", GameRun.Value(gameOver, "Time"));
		Assert.Equal("Bounce off the ground 1000 times!", GameRun.Value(gameOver, "Description"));
		Assert.Contains("<lock_icon>", gameOver);
		int bounces = int.Parse(GameRun.Pref(prefs, GameConstants.PREF_CHALLENGE_CUR_BOUNCE));
		Assert.True(bounces > 0);
		Assert.Equal(bounces + "/1000", GameRun.Value(gameOver, "Progress"));
		int coins = int.Parse(GameRun.Pref(prefs, GameConstants.PREF_COINS));

		// One more bounce than the first run made completes the challenge in the second.
		File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("\t" + GameConstants.PREF_CHALLENGE_AMOUNT + "\t1000\n",
			"\t" + GameConstants.PREF_CHALLENGE_AMOUNT + "\t" + (bounces + 1) + "\n"));
		using (Session game = new Session(prefs)) {
			string banner = GameRun.Panel(Play(game), "Controls");
			Assert.Equal(bounces + "/" + (bounces + 1), GameRun.Value(banner, "Progress"));

			screen = RunToGift(game);
			string dialog = GameRun.Panel(screen, "DialogBox");
			Assert.Equal("Challenge Completed", GameRun.Value(dialog, "Title"));
			int paid = int.Parse(GameRun.Value(dialog, "Amount"));
			Assert.Contains(paid, GameConstants.randomCoinRewardAmounts);
			gameOver = GameRun.Panel(screen, "GameOver");
			Assert.Contains("<checkmark_icon>", gameOver);
			Assert.Equal((bounces + 1) + "/" + (bounces + 1), GameRun.Value(gameOver, "Progress"));
			Assert.Matches(Countdown, GameRun.Value(gameOver, "Time"));
			Assert.True(int.Parse(GameRun.Value(gameOver, "Coins")) >= coins + paid);
		}
		// The next gift's challenge (drawn at random, so its completed flag is not known) starts from nothing.
		Assert.Equal("2", GameRun.Pref(prefs, GameConstants.PREF_REDEEM_LEVEL));
		Assert.Equal("0", GameRun.Pref(prefs, GameConstants.PREF_CHALLENGE_CUR_BOUNCE));
	}

	[Fact]
	public void AGiftNotYetReadyShowsItsCountdownPaysNothingAndItsChallengeCountsNothing()
	{
		DateTime ready = DateTime.Now.AddMinutes(10);
		string prefs = GameRun.NewPrefs(GameRun.TutorialsSeen() + GiftLines(ready, ChallengeType.Bounce, 20));
		using (Session game = new Session(prefs)) {
			// The banner at the start of the run counts down to the challenge.
			string banner = GameRun.Panel(Play(game), "Controls");
			Assert.StartsWith("New Challenge in", GameRun.Value(banner, "Description"));
			Assert.DoesNotContain("Progress:", banner);

			string screen = RunToGift(game);
			Assert.DoesNotContain("[DialogBox]", screen);
			string gameOver = GameRun.Panel(screen, "GameOver");
			Assert.Contains("\n  Title: Challenge\n", gameOver);
			Assert.Matches(Countdown, GameRun.Value(gameOver, "Time"));
			Assert.DoesNotContain("Progress:", gameOver);
		}
		Assert.Equal(ready.ToBinary().ToString(), GameRun.Pref(prefs, "gift_time"));
		Assert.Equal("1", GameRun.Pref(prefs, GameConstants.PREF_REDEEM_LEVEL));
		Assert.Equal("0", GameRun.Pref(prefs, GameConstants.PREF_CHALLENGE_CUR_BOUNCE));
	}
}
