/*
 * Drives the store through scripted runs and checks prices, coins, and owned and equipped states,
 * both on the printed rows and in the saved prefs. The last test instead hosts the game in the
 * test process, so it can switch the billing module's next answer to paid.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using System.Linq;
using Xunit;

public class StoreTests
{

	/// <summary>A store row on a printed screen: from its title to the next row's title.</summary>
	static string Row(string screen, string title)
	{
		// The trailing newline makes the title match whole, so "CLUB" does not find a row whose
		// title only starts with it.
		int start = screen.IndexOf("Title: " + title + "\n");
		Assert.True(start >= 0, "no row " + title + " in\n" + screen);
		// Searching from start + 7, the length of "Title: ", skips this row's own title; the last
		// row runs to the end of the screen.
		int end = screen.IndexOf("Title: ", start + 7);
		return screen.Substring(start, (end < 0 ? screen.Length : end) - start);
	}


	static string Prefs(int coins, string more = "")
	{
		// every tutorial seen and the intro played: the menu is up at once
		return GameRun.NewPrefs(GameRun.TutorialsSeen() + GameRun.Int(GameConstants.PREF_INTROVIDEO, 1) + GameRun.Int("coins", coins) + more);
	}

	[Fact]
	public void UpgradeSpendsCoinsAndRaisesTheLevelUpToTheMaximumAndTheNextStartKeepsIt()
	{
		// With Resistance at 4 and 3000 coins, Power 0 to 1 costs 100 and Resistance's last level
		// costs 125 * 16 = 2000. That leaves 3000 − 100 − 2000 = 900, the count the next start
		// shows.
		string prefs = Prefs(3000, GameRun.Int("Resistance_Ugd", 4));
		string output = GameRun.Play(
			"wait 3.5\nscreen\nsend MainMenu ShowStore\nwait 0.85\n" +
			"send UpgradeButton(Clone) ChooseUpgrade\n" +
			// Resistance at level 4 of 5: the last level costs 125 * 16, then a tap spends nothing
			"send UpgradeButton(Clone)#2 ChooseUpgrade\nsend UpgradeButton(Clone)#2 ChooseUpgrade\nscreen\n" +
			// closed before the re-centring the store asked for 1 s after opening
			"send Store CloseStore\nwait 1\nscreen", prefs);
		Assert.DoesNotContain("Exception", output);
		string[] screens = GameRun.Screens(output);
		Assert.Contains("BadgeIcon <badge_new>", screens[0]);
		string store = screens[1];
		Assert.Contains("Coins: " + (3000 - 100 - 2000), store);
		Assert.Contains("Price: 200", Row(store, "POWER"));
		Assert.Contains("Price: MAX", Row(store, "RESISTANCE"));
		Assert.DoesNotContain("CoinIcon", Row(store, "RESISTANCE"));
		Assert.Contains("Price: 150", Row(store, "FAT BIRD"));
		// the store was seen with an upgrade to buy: the menu's badge is gone
		Assert.Contains("[MainMenu]", screens[2]);
		Assert.DoesNotContain("BadgeIcon", screens[2]);
		Assert.Equal("1", GameRun.Pref(prefs, "Power_Ugd"));
		Assert.Equal("5", GameRun.Pref(prefs, "Resistance_Ugd"));

		string next = GameRun.Screens(GameRun.Play("wait 3.5\nsend MainMenu ShowStore\nwait 1\nscreen", prefs)).Last();
		Assert.Contains("Coins: 900", next);
		Assert.Contains("Price: 200", Row(next, "POWER"));
		Assert.Contains("Price: MAX", Row(next, "RESISTANCE"));
	}

	[Fact]
	public void ClubAndCostumeBoughtWithCoinsAreEquippedAndOneOwnedIsEquippedForNothing()
	{
		string prefs = Prefs(2000);
		// The icicle costs 2000 − 1550 = 450 and the second costume 1550 − 950 = 600; choosing the
		// first costume after that leaves 950, so an owned costume is equipped for nothing.
		string output = GameRun.Play(
			"wait 3.5\nsend MainMenu ShowStore\nwait 1\nsend Store ClubsClicked\nwait 0.3\n" +
			"send ClubsButton(Clone)#2 ChooseClub\nwait 0.3\nscreen\n" +
			"send Store CostumesClicked\nwait 0.3\nsend SealButton(Clone)#2 ChooseSeal\nwait 0.3\n" +
			"send SealButton(Clone) ChooseSeal\nwait 0.3\nscreen\n" +
			"send Store CloseStore\nwait 1\nsend MainMenu ShowStats\nwait 1\nscreen", prefs);
		Assert.DoesNotContain("Exception", output);
		string[] screens = GameRun.Screens(output);
		string clubs = screens[0];
		Assert.Contains("Coins: 1550", clubs);
		Assert.Contains("State: Equipped", Row(clubs, "ICICLE"));
		Assert.Contains("Check <unlocked_icon>", Row(clubs, "CLUB"));
		Assert.DoesNotContain("Equipped", Row(clubs, "CLUB"));

		string costumes = screens[1];
		Assert.Contains("Coins: 950", costumes);
		Assert.Contains("State: Equipped", Row(costumes, "LIKES TO FEEL"));
		Assert.Contains("Check <unlocked_icon>", Row(costumes, "LOTS OF APPEAL"));
		Assert.DoesNotContain("Price", Row(costumes, "LOTS OF APPEAL"));

		// Stats' completion: 4 owned (two defaults, the club, the costume) of every seal, club and upgrade
		int all = Enum.GetValues(typeof(SealType)).Length - 1 + Enum.GetValues(typeof(ClubType)).Length - 1
			+ Enum.GetValues(typeof(UpgradeItemType)).Length - 2;
		// The count takes one less of each of the seal and club types and two less of the upgrade
		// types. The 4 owned items make 400 / all percent, rounded up, which would read 14 % if
		// all were 30.
		Assert.Contains("Completed: " + (int)Math.Ceiling(400.0 / all) + " %", screens[2]);

		Assert.Equal("950", GameRun.Pref(prefs, "coins"));
		Assert.Equal("1", GameRun.Pref(prefs, "Icicle_equipped"));
		Assert.Equal("0", GameRun.Pref(prefs, "Club_equipped"));
		Assert.Equal("1", GameRun.Pref(prefs, "LOA_purchased"));
		Assert.Equal("1", GameRun.Pref(prefs, "LTF_equipped"));
		Assert.Equal("0", GameRun.Pref(prefs, "LOA_equipped"));
	}

	[Fact]
	public void ShortOfCoinsTheOfferToBuyCoinsOpensTheCoinTab()
	{
		// 50 coins is short of the 100 the first Power level costs, so choosing it offers to buy
		// coins instead of upgrading.
		string prefs = Prefs(50);
		string output = GameRun.Play(
			"wait 3.5\nsend MainMenu ShowStore\nwait 1\nsend UpgradeButton(Clone) ChooseUpgrade\nwait 0.3\nscreen\n" +
			"send Dialog ConfirmButton\nwait 0.5\nscreen", prefs);
		string[] screens = GameRun.Screens(output);
		Assert.Contains("You do not have enough coins, would you like to purchase some from the store?", screens[0]);
		Assert.Contains("Title: POWER", screens[0]);
		string coinTab = screens[1];
		Assert.DoesNotContain("[DialogBox]", coinTab);
		Assert.DoesNotContain("Title: POWER", coinTab);
		Assert.Contains("Price: $0.99", Row(coinTab, "SMALL COIN PACK"));
		Assert.Contains("Price: $9.99", Row(coinTab, "XL COIN PACK"));
		Assert.Contains("Coins: 50", coinTab);
		Assert.Equal("0", GameRun.Pref(prefs, "Power_Ugd"));
	}

	[Fact]
	public void CoinPackAsksToConfirmAndTheUnpaidAnswerShowsTheAlertAndCreditsNothing()
	{
		string prefs = Prefs(1000);
		string output = GameRun.Play(
			"wait 3.5\nsend MainMenu ShowStore\nwait 1\nsend Store StoreClicked\nwait 0.3\n" +
			"send StoreButton(Clone)#2 PurchaseItem\nwait 0.3\nscreen\nsend Dialog ConfirmButton\nwait 1\nscreen\n" +
			"send Dialog Close\nwait 0.3\nscreen", prefs);
		string[] screens = GameRun.Screens(output);
		Assert.Contains("Are you sure you want to purchase Medium Coin Pack?", screens[0]);
		// Without the switch set, the billing answer is unpaid: the alert shows, and the coins and
		// the saved count stay at 1000.
		Assert.Contains("purchase of coins_medium not paid", output);
		Assert.Contains("There was an issue with your request, please try again", screens[1]);
		Assert.Contains("Coins: 1000", screens[1]);
		Assert.DoesNotContain("[DialogBox]", screens[2]);
		Assert.Equal("1000", GameRun.Pref(prefs, "coins"));
	}

	/// <summary>
	/// The one test that hosts the game in its own process (through the start's Load and Run), so
	/// that its own call can make the billing stand-in's next purchase paid.
	/// </summary>
	[Fact]
	public void PaidCoinPackSetByTheTestCreditsItsCoinsOnce()
	{
		// The prefs file path and the time server are set before Load, so the start reads them.
		PlayerPrefs.filePath = Prefs(1000);
		Environment.SetEnvironmentVariable("TIME_SERVER", "127.0.0.1");
		Program.Load();
		// The splash wait is capped at 100 steps of 0.1 s, about 10 s of game time.
		try {
			// until the splash has gone and the menu has come up
			for (int i = 0; i < 100 && Splash.Instance.tween.gameObject.activeSelf; i++) {
				Program.Run("wait 0.1");
			}
			// StoreButton(Clone)#3 is the large pack, whose amount, checked below, takes 1000 to
			// the 5000 on the label.
			foreach (string line in new[] { "wait 1", "send MainMenu ShowStore", "wait 1", "send Store StoreClicked", "wait 0.3",
				"send StoreButton(Clone)#3 PurchaseItem", "wait 0.3" }) {
				Program.Run(line);
			}
			// The switch is set while the confirm dialog is up, just before the confirm, so this
			// purchase is the one answered paid.
			StandardPurchasingModule.nextPurchasePaid = true;
			Program.Run("send Dialog ConfirmButton");
			Program.Run("wait 1");
			Assert.Equal(1000 + GameConstants.IAP_LargeCoinsAmount, PlayerInventory.instance.GetCoinCount());
			Assert.Equal("5000", StoreHUD.instance.coinsLabel.text);
			Assert.False(Dialog.instance.panel.gameObject.activeSelf);

			// the switch is used up: the next purchase answers unpaid
			Program.Run("send StoreButton(Clone)#3 PurchaseItem");
			Program.Run("send Dialog ConfirmButton");
			Program.Run("wait 1");
			// Still 5000: the unpaid answer credits nothing and leaves the alert up.
			Assert.Equal(5000, PlayerInventory.instance.GetCoinCount());
			Assert.True(Dialog.instance.panel.gameObject.activeSelf);
			Assert.Equal("There was an issue with your request, please try again", Dialog.instance.alertLabel.text);
		} finally {
			// quit runs even when an assertion throws.
			Program.Run("quit");
		}
	}
}
