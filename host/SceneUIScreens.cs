// The panels PanelManager switches, and the store's row prefabs. Panels run from 2048 x 1536 units
// centred on the screen; the button names are what `send` addresses through their panel's script.
using UnityEngine;

public static partial class SceneUI
{
	/// <summary>
	/// Full-screen offsets: one panel height below the centre, or one panel width to its right or
	/// left. Screens and panels use them as their off-screen end.
	/// </summary>
	static readonly Vector3 below = new Vector3(0f, -1536f, 0f), right = new Vector3(2048f, 0f, 0f), left = new Vector3(-2048f, 0f, 0f);

	/// <summary>
	/// Builds the main menu. Its panel transition is a single slide between one screen height below
	/// and the centre, over 0.35 seconds.
	/// </summary>
	static void BuildMainMenu()
	{
		PanelTransition t;
		GameObject go = Screen("MainMenu", PanelType.Main, true, out t, false);
		t.tweens = new UITweener[] { Slide(go, below, Vector3.zero, 0.35f) };
		mainMenu = go.AddComponent<BabySealMainMenu>();
		Sprite(go, "Logo", "title_logo", 0f, 450f);
		// The label starts as "v"; BabySealMainMenu keeps a reference to it.
		mainMenu.versionLabel = Label(go, "Version", "v", 900f, -720f);
		Button(go, "PlayButton", "PLAY", 0f, 50f);
		GameObject storeButton = Button(go, "StoreMenuButton", "STORE", 0f, -150f);
		// The store button pulses between scale 1 and 1.1, 0.5 seconds each way. In PingPong style
		// it keeps going back and forth.
		mainMenu.storeButtonTweenScale = Scale(storeButton, 1f, 1.1f, 0.5f, UITweener.Style.PingPong);
		StoreBadge badge = storeButton.AddComponent<StoreBadge>();
		// The badge group sits at the store button's upper right, at (120, 40), and holds the
		// "new" icon.
		badge.images = Group(storeButton, "Badge", 120f, 40f);
		Sprite(badge.images, "BadgeIcon", "badge_new");
		Button(go, "SettingsButton", "SETTINGS", -600f, -450f);
		Button(go, "StatsButton", "STATS", -200f, -450f);
		Button(go, "AchievementsButton", "ACHIEVEMENTS", 200f, -450f);
		Button(go, "ShareButton", "SHARE", 600f, -450f);
		Button(go, "FreeCoinsButton", "FREE COINS", 800f, 450f);
	}

	/// <summary>
	/// Settings and Stats both slide between one screen width to the right and the centre, over 0.3
	/// seconds.
	/// </summary>
	static void BuildSettings()
	{
		PanelTransition t;
		GameObject go = Screen("Settings", PanelType.Settings, true, out t, false);
		t.tweens = new UITweener[] { Slide(go, right, Vector3.zero, 0.3f) };
		settings = go.AddComponent<Settings>();
		// SyncVolumeToSoundManager sits on the settings root next to Settings.
		go.AddComponent<SyncVolumeToSoundManager>();
		Label(go, "Title", "SETTINGS", 0f, 600f);
		// The music and sound toggles start on the "on" sprites. Each caption sits 120 units under
		// its toggle.
		settings.musicSprite = Sprite(go, "MusicButton", GameConstants.SPRITE_MusicOn, -300f, 300f);
		Label(go, "MusicCaption", "MUSIC", -300f, 180f);
		settings.soundSprite = Sprite(go, "SoundButton", GameConstants.SPRITE_SoundOn, 300f, 300f);
		Label(go, "SoundCaption", "SOUND", 300f, 180f);
		Label(go, "NotificationsCaption", "NOTIFICATIONS", -150f, 0f);
		// The notifications toggle is a label whose text starts as "ON".
		settings.notificationsSprite = Label(go, "NotificationsButton", "ON", 250f, 0f);
		Button(go, "IntroButton", "WATCH INTRO", 0f, -200f);
		Button(go, "ResetTutorialButton", "RESET TUTORIAL", 0f, -350f);
		Button(go, "BackButton", "BACK", -850f, 650f);
	}

	static void BuildStats()
	{
		PanelTransition t;
		GameObject go = Screen("Stats", PanelType.Stats, true, out t, false);
		t.tweens = new UITweener[] { Slide(go, right, Vector3.zero, 0.3f) };
		stats = go.AddComponent<StatsHUD>();
		Label(go, "Title", "STATS", 0f, 600f);
		// Each Stat call places one row. Rows 0 to 6 run from y 400 down to y -320.
		stats.totalCoins = Stat(go, "TotalCoins", "TOTAL COINS", 0);
		stats.totalDistance = Stat(go, "TotalDistance", "TOTAL DISTANCE", 1);
		stats.maxDistance = Stat(go, "BestDistance", "BEST DISTANCE", 2);
		stats.maxHeight = Stat(go, "BestHeight", "BEST HEIGHT", 3);
		stats.snowmenDestroyed = Stat(go, "SnowmenDestroyed", "SNOWMEN DESTROYED", 4);
		stats.timesLaunched = Stat(go, "TimesLaunched", "TIMES LAUNCHED", 5);
		stats.completedPercent = Stat(go, "Completed", "COMPLETED", 6);
		Button(go, "BackButton", "BACK", -850f, 650f);
	}

	/// <summary>A caption and the label that holds its value.</summary>
	static UILabel Stat(GameObject parent, string name, string caption, int row)
	{
		// The caption at x -300 and the value at x 300 share the row's y, which is 400 - row *
		// 120: row 0 sits at 400 and row 3 at 40. The value label starts at "0" and is returned so
		// StatsHUD can update it.
		Label(parent, name + "Caption", caption, -300f, 400f - row * 120f);
		return Label(parent, name, "0", 300f, 400f - row * 120f);
	}

	/// <summary>
	/// Builds the store: a header with the title, the coin count and the back button, then four
	/// tabs. Each tab is paired with a page whose grid StoreHUD fills with rows.
	/// </summary>
	static void BuildStore()
	{
		PanelTransition t;
		GameObject go = Screen("Store", PanelType.Store, true, out t, false);
		t.tweens = new UITweener[] { Slide(go, below, Vector3.zero, 0.35f) };
		store = go.AddComponent<StoreHUD>();
		Label(go, "Title", "STORE", 0f, 650f);
		Sprite(go, "CoinIcon", "coin", 700f, 650f);
		store.coinsLabel = Label(go, "Coins", "0", 820f, 650f);
		Button(go, "BackButton", "BACK", -850f, 650f);

		// The tabs sit at y 480, with x running from -600 to 600 in steps of 400.
		store.upgradesBG = Tab(go, "UpgradesTab", "UPGRADES", -600f);
		store.clubsBG = Tab(go, "ClubsTab", "CLUBS", -200f);
		// The "new" markers hang from the clubs and costumes tab sprites, at offset (120, 40).
		store.newClubIcon = Sprite(store.clubsBG.gameObject, "NewClub", "new_icon", 120f, 40f, false).gameObject;
		store.sealsBG = Tab(go, "CostumesTab", "COSTUMES", 200f);
		store.newSealIcon = Sprite(store.sealsBG.gameObject, "NewCostume", "new_icon", 120f, 40f, false).gameObject;
		store.itemsBG = Tab(go, "CoinsTab", "COINS", 600f);

		// Page returns the page object and hands back its grid through out, one call per tab.
		store.upgrades = Page(go, "Upgrades", out store.upgradeGrid);
		store.clubs = Page(go, "Clubs", out store.clubsGrid);
		store.seals = Page(go, "Costumes", out store.sealsGrid);
		store.items = Page(go, "CoinPacks", out store.itemsGrid);

		// The level pips, from the first level up.
		store.pipColors = new Color[] {
			new Color(0.3f, 0.8f, 1f), new Color(0.3f, 1f, 0.5f), new Color(1f, 0.9f, 0.2f),
			new Color(1f, 0.55f, 0.1f), new Color(1f, 0.2f, 0.2f),
		};
	}

	static UISprite Tab(GameObject parent, string name, string caption, float x)
	{
		// The caption is a child of the tab background, so it moves with the background.
		UISprite bg = Sprite(parent, name, "tab_bg", x, 480f);
		Label(bg.gameObject, "Caption", caption);
		return bg;
	}

	/// <summary>A tab's page: a vertical grid of rows 275 apart that centres on a row.</summary>
	static GameObject Page(GameObject parent, string name, out UIGrid grid)
	{
		// Pages sit at y 250, below the tab row.
		GameObject page = Group(parent, name, 0f, 250f, false);
		grid = Obj("Grid", page).AddComponent<UIGrid>();
		grid.arrangement = UIGrid.Arrangement.Vertical;
		// Rows are 275 units apart and 1600 wide. UICenterOnChild on the grid object centres the
		// scroll on the nearest row.
		grid.cellHeight = 275f;
		grid.cellWidth = 1600f;
		grid.gameObject.AddComponent<UICenterOnChild>();
		return page;
	}

	// ---- the store's rows: prefabs that StoreHUD instantiates by Resources path ----

	static void BuildRows()
	{
		// These prefabs are templates, not live rows. All four share one layout: the icon at x
		// -650, the title 70 units above the description at x -200, and the price at x 600.
		GameObject go = Kit.Prefab("UpgradeButton", "UpgradeButton");
		UpgradeItem u = go.AddComponent<UpgradeItem>();
		u.icon = Texture(go, "Icon", 200, 200, -650f, 0f);
		u.title = Label(go, "Title", "", -200f, 70f);
		u.description = Label(go, "Description", "", -200f, 0f);
		u.upgradeLevelSpriteArray = Pips(go, -300f, -80f, true);
		u.coinIcon = Sprite(go, "CoinIcon", "coin", 450f, 0f).gameObject;
		u.price = Label(go, "Price", "", 600f, 0f);

		go = Kit.Prefab("ClubsButton", "ClubsButton");
		ClubItem c = go.AddComponent<ClubItem>();
		c.texture = Texture(go, "Icon", 200, 200, -650f, 0f);
		c.title = Label(go, "Title", "", -200f, 70f);
		c.description = Label(go, "Description", "", -200f, 0f);
		c.upgradeLevelSpriteArray = Pips(go, -300f, -80f, false);
		c.coinIcon = Sprite(go, "CoinIcon", "coin", 450f, 0f).gameObject;
		c.price = Label(go, "Price", "", 600f, 0f);
		// Clubs and costumes add a lock sprite at the upper right and a state label under the
		// price.
		c.check = Sprite(go, "Check", "lock_icon", 700f, 70f);
		c.state = Label(go, "State", "", 600f, -70f);

		go = Kit.Prefab("SealButton", "SealButton");
		SealItem s = go.AddComponent<SealItem>();
		s.icon = Texture(go, "Icon", 200, 200, -650f, 0f);
		// The costume's icon pulses while its unlock is new.
		s.newTween = Scale(s.icon.gameObject, 1f, 1.15f, 0.4f, UITweener.Style.PingPong);
		s.title = Label(go, "Title", "", -200f, 70f);
		s.description = Label(go, "Description", "", -200f, 0f);
		s.coinIcon = Sprite(go, "CoinIcon", "coin", 450f, 0f).gameObject;
		s.price = Label(go, "Price", "", 600f, 0f);
		s.check = Sprite(go, "Check", "lock_icon", 700f, 70f);
		s.state = Label(go, "State", "", 600f, -70f);

		go = Kit.Prefab("StoreButton", "StoreButton");
		StoreItem i = go.AddComponent<StoreItem>();
		i.texture = Texture(go, "Icon", 200, 200, -650f, 0f);
		i.title = Label(go, "Title", "", -200f, 70f);
		i.description = Label(go, "Description", "", -200f, 0f);
		i.price = Label(go, "Price", "", 600f, 0f);
		// Coin packs have no coin icon next to the price. The Owned mark sits where the other rows
		// put their lock.
		i.equipped = Sprite(go, "Owned", "checkmark_icon", 700f, 70f, false).gameObject;
	}

	// ---- game over ----

	static void BuildGameOver()
	{
		// Builds the game over screen: the distance panel, the coin panel, the gift and unlock
		// panels, and the button row. It then lists one tween per stage.
		PanelTransition t;
		GameObject go = Screen("GameOver", PanelType.GameOver, true, out t);
		gameOver = go.AddComponent<GameOverHUD>();
		Label(go, "Title", "GAME OVER", 0f, 650f);

		gameOver.distances = Group(go, "DistancePanel", -450f, 350f);
		Label(gameOver.distances, "DistanceCaption", "DISTANCE", -200f, 80f);
		gameOver.distanceLabel = Label(gameOver.distances, "Distance", "0 M", -200f, 0f);
		Label(gameOver.distances, "BestCaption", "BEST", 200f, 80f);
		gameOver.bestLabel = Label(gameOver.distances, "Best", "0 M", 200f, 0f);
		// "NEW BEST!" sits under the best value and scales in from 0 to 1 over 0.3 seconds.
		UILabel newBest = Label(gameOver.distances, "NewBest", "NEW BEST!", 200f, -90f, false);
		gameOver.newBestTween = Scale(newBest.gameObject, 0f, 1f, 0.3f);

		gameOver.coins = Group(go, "CoinsPanel", 450f, 350f);
		Label(gameOver.coins, "CoinsCaption", "COINS", 0f, 120f);
		Sprite(gameOver.coins, "CoinIcon", "coin", -120f, 40f);
		// The coin total, with the distance bonus, collected coins and multiplier listed under it,
		// 70 units apart from y -50 down.
		gameOver.coinsLabel = Label(gameOver.coins, "Coins", "0", 0f, 40f);
		Label(gameOver.coins, "EarnedCaption", "DISTANCE BONUS", -150f, -50f);
		gameOver.earnedLabel = Label(gameOver.coins, "Earned", "0", 150f, -50f);
		Label(gameOver.coins, "CollectedCaption", "COLLECTED", -150f, -120f);
		gameOver.collectedLabel = Label(gameOver.coins, "Collected", "0", 150f, -120f);
		Label(gameOver.coins, "MultiplierCaption", "MULTIPLIER x", -150f, -190f);
		gameOver.multiplierLabel = Label(gameOver.coins, "Multiplier", "1", 150f, -190f);

		GiftPanel gift = Group(go, "Gift", -450f, -200f).AddComponent<GiftPanel>();
		gameOver.giftPanel = gift;
		// Sliding builds the reward panel inside the gift group and gives it the left offset.
		RewardPanel reward = Sliding<RewardPanel>(gift.gameObject, "Reward", 0f, 0f, left);
		gift.rewardPanel = reward;
		reward.title = Label(reward.gameObject, "Title", "Free Gift", 0f, 80f);
		SealsButton rewardButton = Sprite(reward.gameObject, "RewardButton", "gift_box", 0f, -20f).gameObject.AddComponent<SealsButton>();
		rewardButton.bg = rewardButton.GetComponent<UISprite>();
		rewardButton.label = Label(rewardButton.gameObject, "Time", "", 0f, -80f);
		// Tapping the gift redeems it when it is ready.
		rewardButton.target = go;
		// The message goes to the game over root, the object that carries GameOverHUD.
		rewardButton.message = "RedeemReward";
		reward.rewardButton = rewardButton;
		// At x 900 inside the gift group, which sits at x -450, the challenge panel ends up at x
		// 450 on screen.
		gift.challengePanel = Challenge(gift.gameObject, 900f, 0f);

		// The unlock panel sits at (450, -200), level with the gift, and gets the right offset.
		UnlockPanel unlock = Sliding<UnlockPanel>(go, "Unlock", 450f, -200f, right);
		gameOver.unlockPanel = unlock;
		Label(unlock.gameObject, "UnlockCaption", "NEW UNLOCK!", 0f, 120f);
		unlock.unlockedTex = Texture(unlock.gameObject, "Image", 200, 200, 0f, 0f);
		unlock.unlockedName = Label(unlock.gameObject, "Name", "", 0f, -120f);

		gameOver.buttons = Group(go, "Buttons", 0f, -550f);
		Button(gameOver.buttons, "MenuButton", "MENU", -500f, 0f);
		Button(gameOver.buttons, "ReplayButton", "PLAY AGAIN", 0f, 0f);
		GameObject storeButton = Button(gameOver.buttons, "StoreButton", "STORE", 500f, 0f);
		// The same pulse as the main menu's store button.
		gameOver.storeButtonTweenScale = Scale(storeButton, 1f, 1.1f, 0.5f, UITweener.Style.PingPong);

		// One tween a stage: distances, coins, gift (the gift panels slide themselves), buttons.
		gameOver.gameoverTweens = new TweenPosition[] {
			SlideIn(gameOver.distances, left, 0.4f),
			SlideIn(gameOver.coins, right, 0.4f),
			Slide(gift.gameObject, gift.transform.localPosition, gift.transform.localPosition, 0.4f),
			SlideIn(gameOver.buttons, new Vector3(0f, -600f, 0f), 0.4f),
		};
	}
}
