using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every tuning value, save key, sound key and sprite name the game shares. Arrays named
/// upgradeItem... are indexed by upgrade level 0 to 5; level 0 (nothing bought) is the plain value.
/// </summary>
public static class GameConstants
{
	public static bool VERBOSE_DEBUGGING = false;

	/* Player prefs keys */

	public const string PREF_COINS = "coins";
	public const string PREF_LIGHTS = "lights_power";
	public const string PREF_SETUP_USER = "setup_user";
	public const string PREF_NO_ADS = "no_ads";
	public const string PREF_MUSIC = "music_enabled";
	public const string PREF_SOUND = "sound_enabled";
	public const string PREF_NOTIFICATIONS = "notifications_enabled";
	public const string PREF_INTROVIDEO = "intro_video_played";
	public const string PREF_CONTROLS_TUTORIAL = "controls_tutorial";
	public const string PREF_DAILY_VIDEO_DATE = "daily_video_date";
	public const string PREF_DAILY_VIDEO_AMOUNT = "daily_video_amount";
	public const string PREF_INTERSTITIAL_AD_TIME = "interstitial_ad_time";
	public const string PREF_REDEEM_LEVEL = "redeem_level";

	// Suffixes after a seal or club name.
	public const string PREF_PURCHASED = "_purchased";
	public const string PREF_EQUIPPED = "_equipped";
	public const string PREF_UNLOCKED = "_unlocked";

	// Lifetime stats.
	public const string PREF_TOTAL_DIST = "total_distance";
	public const string PREF_BEST_DIST = "best_distance";
	public const string PREF_BEST_HEIGHT = "best_height";
	public const string PREF_TOTAL_COINS = "total_coins";
	public const string PREF_TOTAL_SNOWMEN = "total_snowmen";
	public const string PREF_TIMES_LAUNCHED = "times_launched";
	public const string PREF_TIMES_BOUNCED = "times_bounced";
	public const string PREF_TIMES_FLAMED = "times_flamed";
	public const string PREF_TIMES_NETTED = "times_netted";
	public const string PREF_TIMES_CONTACTED = "times_contacted";

	// The current challenge and its progress.
	public const string PREF_CHALLENGE_TYPE = "challenge_type";
	public const string PREF_CHALLENGE_AMOUNT = "challenge_amount";
	public const string PREF_CHALLENGE_COMPLETE = "challenge_complete";
	public const string PREF_CHALLENGE_CUR_DIST = "challenge_cur_distance";
	public const string PREF_CHALLENGE_CUR_COINS = "challenge_cur_coins";
	public const string PREF_CHALLENGE_CUR_PENGUINS = "challenge_cur_penguins";
	public const string PREF_CHALLENGE_CUR_PROTESTORS = "challenge_cur_protestors";
	public const string PREF_CHALLENGE_CUR_BIRDS = "challenge_cur_birds";
	public const string PREF_CHALLENGE_CUR_BOUNCE = "challenge_cur_bounce";
	public const string PREF_CHALLENGE_CUR_TPM = "challenge_cur_tpm";
	public const string PREF_CHALLENGE_CUR_EAGLE = "challenge_cur_eagle";
	public const string PREF_CHALLENGE_CUR_POWER = "challenge_cur_power";
	public const string PREF_CHALLENGE_CUR_MISSILE = "challenge_cur_missile";

	/* Sound effect keys (SoundManager.soundEffects) */

	public const string SOUND_MenuClick = "menu_click";
	public const string SOUND_EquipItem = "equip_item";
	public const string SOUND_Purchase = "purchase";
	public const string SOUND_Error = "error";
	public const string SOUND_CoinCollect = "coin_collect";
	public const string SOUND_GunShot = "gun_shot";
	public const string SOUND_PowerSelected = "power_selected";
	public const string SOUND_WalrusKookookachu = "walrus_kookookachu";
	public const string SOUND_ClubSeal = "club_seal";
	public const string SOUND_Skid = "skid";
	public const string SOUND_Bounce = "bounce";
	public const string SOUND_Puking = "puking";
	public const string SOUND_FightCloudNoise = "fight_cloud";
	public const string SOUND_AddisonSwipe = "addison_swipe";
	public const string SOUND_AddisonWoo = "addison_woo";
	public const string SOUND_CradArgh = "crad_argh";
	public const string SOUND_CradThrowGrunt = "crad_throw_grunt";
	public const string SOUND_OctoberPortalClose = "october_portal_close";
	// Seal voices, played through PlaySealSoundEffect.
	public const string SOUND_BabySealOoh = "baby_seal_ooh";
	public const string SOUND_BabySealHey = "baby_seal_hey";
	public const string SOUND_BabySealAah = "baby_seal_aah";
	public const string SOUND_BabySealGrunt1 = "baby_seal_grunt1";
	public const string SOUND_BabySealGrunt2 = "baby_seal_grunt2";
	public const string SOUND_BabySealYeah = "baby_seal_yeah";

	/// <summary>
	/// Seals with voice clips of their own, loaded as SealSounds/[seal name]_[clip].
	/// </summary>
	public static readonly List<string> SpecificSoundsSeals = new List<string> { "NIN", "NS" };

	public const float musicVolume = 0.6f;

	/* Sprites */

	public const string SPRITE_Lock = "lock_icon";
	public const string SPRITE_Check = "checkmark_icon";
	public const string SPRITE_MusicOn = "music_on";
	public const string SPRITE_MusicOff = "music_off";
	public const string SPRITE_SoundOn = "sound_on";
	public const string SPRITE_SoundOff = "sound_off";

	// Seal poses, sprite names in each seal's atlas.
	public const string sealIdlePose = "idle";
	public static readonly string[] sealAirPoses = { "air1", "air2", "air3" };
	public const string sealStopPose = "stopped";
	public const string sealLightsPose = "lights";
	public const string sealWaterPose = "water";
	public const string sealFirePose = "fire";
	public const string sealWallPose = "wall";
	public const string sealCarPose = "cart";

	public static readonly Color darkGrey = new Color(0.3f, 0.3f, 0.3f, 1f);

	/* Special character frames (EventAnimation plays about 12 a second) */

	public static readonly string[] ANIMATION_AddisonRun = Frames("addison_run_", 8);
	// Swipes are taken from frame 2 to frame 23.
	public static readonly string[] ANIMATION_AddisonSpin = Frames("addison_spin_", 30);
	public static readonly string[] ANIMATION_CradRun = Frames("crad_run_", 8);
	// Taps are taken from frame 0 to frame 20.
	public static readonly string[] ANIMATION_CradEvent = Frames("crad_event_", 26);
	public static readonly string[] ANIMATION_CradInterrupt = Frames("crad_interrupt_", 10);
	public static readonly string[] ANIMATION_CradArm = Frames("crad_arm_", 8);
	public static readonly string[] ANIMATION_OctoberRun = Frames("october_run_", 8);
	// Taps are taken from frame 4 to frame 26.
	public static readonly string[] ANIMATION_OctoberPortal = Frames("october_portal_", 32);

	/* Store and rewards */

	public const string IAP_NoAds = "remove_ads";
	public const string IAP_SmallCoins = "coins_small";
	public const string IAP_MediumCoins = "coins_medium";
	public const string IAP_LargeCoins = "coins_large";
	public const string IAP_XLCoins = "coins_xl";
	public const int IAP_SmallCoinsAmount = 500;
	public const int IAP_MediumCoinsAmount = 1500;
	public const int IAP_LargeCoinsAmount = 4000;
	public const int IAP_XLCoinsAmount = 10000;

	public const int START_COINS = 0;
	public const int videoRewardAmount = 50;
	// Gift rewards after the first one, which always pays 100.
	public static readonly int[] randomCoinRewardAmounts = { 50, 75, 100, 150, 200, 250 };

	public const string DIALOG_AskVideo = "Watch a short video for free coins?";
	public const string introVideoName = "intro";

	/* Notifications */

	public const string challengeReadyTitle = "Challenge ready";
	public const string challengeReadyMessage = "A new challenge is waiting for you. Complete it to win coins!";
	public const string rewardReadyTitle = "Free gift";
	public const string rewardReadyMessage = "Your free gift is ready. Come and collect it!";
	public const string dayReminderTitle = "The walrus is waiting";
	public const string dayReminderMessage = "Come back and see how far you can launch today!";
	public const string sevenDayReminderTitle = "We miss you";
	public const string sevenDayReminderMessage = "It has been a week. Your best distance is waiting to be beaten!";

	/* Boost (northern lights). Consumed per physics step while boosting, refilled per frame. */

	public const float MAX_NORTHERN_LIGHTS = 1000f;
	public const float START_NORTHERN_LIGHTS = 500f;
	// Each round starts with at least this share of the capacity.
	public const float northernLightsStartPercent = 0.25f;
	public const float northernLightsMinToUse = 1f;
	// 5 a step at 50 steps a second: a full bar lasts 4 seconds.
	public const float northernLightsConsumeRate = 5f;
	public const float northernLightsAlwaysRefillRate = 0.25f;
	public const float northernLightsRefillRate = 5f;
	public const float northernLightsPowerupAmount = 200f;
	// World units below the seal that the lights reach.
	public const float maxLightDistance = 5f;

	/* Physics */

	// Free in x and y and about z, as the game plays in the x/y plane.
	public const RigidbodyConstraints standardConstraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
	// Slides along the ground: no more bounces and no spin.
	public const RigidbodyConstraints skidConstraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
	public const float standardBounciness = 0.5f;
	public const float airAngularDrag = 0.1f;
	public const float groundAngularDrag = 5f;

	/// <summary>
	/// Where the transform's rigidbody will be after the given seconds, under gravity if it uses it.
	/// </summary>
	public static Vector3 PredictPoint(Transform target, float time)
	{
		Rigidbody body = target.GetComponent<Rigidbody>();
		if (body == null) {
			return target.position;
		}
		Vector3 gravity = body.useGravity ? Physics.gravity : Vector3.zero;
		return target.position + body.velocity * time + gravity * (0.5f * time * time);
	}

	/* World */

	// Calls of SealIncoming before an obstacle under the lights is hit (a boosting seal passes a
	// penguin in two or three frames).
	public const int framesToHit = 1;
	public const float gaybotDuration = 5f;
	// Local x a start obstacle runs to before it may be put away off screen.
	public const float startingObstacleTravelDistance = 1500f;

	public const float minAddisonPower = 15f;
	public const float maxAddisonPower = 40f;
	public const float numberOfAddisonSwipes = 4f;
	public const int numberOfOctoberTaps = 10;

	/// <summary>
	/// Coin patterns for ObstacleCollectionSpawner, in grid units.
	/// </summary>
	public static readonly List<Vector2[]> coinConfigurations = new List<Vector2[]> {
		new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(2, 0), new Vector2(3, 0), new Vector2(4, 0) },
		new Vector2[] { new Vector2(0, 0), new Vector2(1, 1), new Vector2(2, 1.5f), new Vector2(3, 1), new Vector2(4, 0) },
		new Vector2[] { new Vector2(0, 0), new Vector2(1, 1), new Vector2(1, -1), new Vector2(2, 0) },
		new Vector2[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(2, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(2, 1) },
		new Vector2[] { new Vector2(0, 0), new Vector2(1, 1), new Vector2(2, 2), new Vector2(3, 3) },
	};

	/* Upgrades, by level 0 to 5 */

	// Launch force multipliers (UpgradeItemType.Power).
	public static readonly float[] upgradeItemPowerModifierX = { 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f };
	public static readonly float[] upgradeItemPowerModifierY = { 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f };
	// Seal speed cap in world units a second, and the jet ride's speed (Power).
	public static readonly float[] upgradeItemMaxSpeed = { 40f, 44f, 48f, 52f, 56f, 60f };
	// Coins the jet ride drops (Power).
	public static readonly int[] upgradeItemCoinSpawnAmounts = { 10, 12, 14, 16, 18, 20 };
	// Horizontal and vertical push off obstacles (Resistance).
	public static readonly float[] upgradeItemResistanceModifier = { 1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f };
	public static readonly float[] upgradeItemBouncinessModifier = { 1f, 1.05f, 1.1f, 1.15f, 1.2f, 1.25f };
	// The fat bird (Bird).
	public static readonly float[] upgradeItemBirdSizeModifier = { 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f };
	public static readonly float[] upgradeItemBirdSpeedModifier = { 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f };
	public static readonly float[] upgradeItemBirdPowerModifier = { 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f };
	// Boost capacity (Capacity) and refill from recharge obstacles (Recharge).
	public static readonly float[] upgradeItemLightsCapacityModifier = { 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f };
	public static readonly float[] upgradeItemRefillModifier = { 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f };
	// Collected coin multiplier (Value).
	public static readonly float[] upgradeItemCoinValueModifier = { 1f, 1.25f, 1.5f, 1.75f, 2f, 2.5f };
	// Supporters: how often and how hard (BombFreq, BombPower).
	public static readonly float[] upgradeItemObstacleFrequencyModifier = { 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f };
	public static readonly float[] upgradeItemObstaclePowerModifier = { 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f };
	// Coin pickups weight (CashFreq).
	public static readonly float[] upgradeItemCoinFrequencyModifier = { 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f };
	// Special characters (TPMPower): launch power, and the event managers' spawn chance.
	public static readonly float[] upgradeItemCharacterPowerModifier = { 1f, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f };
	public static readonly float[] upgradeItemCharacterFrequencyModifier = { 0.1f, 0.13f, 0.16f, 0.19f, 0.22f, 0.25f };

	/* Tutorials. The pref is also the name of the tutorial's texture. */

	public static readonly Dictionary<TutorialTrigger, Tutorial> tutorials = new Dictionary<TutorialTrigger, Tutorial> {
		{ TutorialTrigger.BombPenguin, new Tutorial("tutorial_bomb_penguin", "Bomb Penguin", "Penguins with bombs blow you up and forward. Hit them!") },
		{ TutorialTrigger.CashPenguin, new Tutorial("tutorial_cash_penguin", "Cash Penguin", "Penguins carrying money give you coins when you hit them.") },
		{ TutorialTrigger.PillPenguin, new Tutorial("tutorial_pill_penguin", "Pill Penguin", "Hit the pill penguins to fill up your northern lights.") },
		{ TutorialTrigger.Trampoline, new Tutorial("tutorial_trampoline", "Trampoline", "Land on a trampoline to bounce high into the air.") },
		{ TutorialTrigger.Bird, new Tutorial("tutorial_bird", "Snowbirds", "Fly into the snowbirds to explode them and get a boost.") },
		{ TutorialTrigger.Poacher, new Tutorial("tutorial_poacher", "Poachers", "Watch out for poachers! Their nets end your run.") },
		{ TutorialTrigger.IceWall, new Tutorial("tutorial_ice_wall", "Ice Wall", "An ice wall stops you cold. Fly over it!") },
		{ TutorialTrigger.Gaybot, new Tutorial("tutorial_gaybot", "Gaybot", "Ride the gaybot! Hold the lights button to fly higher.") },
		{ TutorialTrigger.Poacher2, new Tutorial("tutorial_poacher2", "Poachers", "Use your northern lights to fly over the poachers.") },
		{ TutorialTrigger.IceWall2, new Tutorial("tutorial_ice_wall2", "Ice Wall", "Use your northern lights to fly over the ice wall.") },
		{ TutorialTrigger.Penguins, new Tutorial("tutorial_penguins", "Penguins", "Knock over penguins to keep your speed.") },
		{ TutorialTrigger.BoostPenguins, new Tutorial("tutorial_boost_penguins", "Boost Penguins", "Shine your northern lights on penguins to transform them.") },
		{ TutorialTrigger.October, new Tutorial("tutorial_october", "Special Character", "Tap as fast as you can to power up the portal!") },
		{ TutorialTrigger.Addison, new Tutorial("tutorial_addison", "Special Character", "Swipe as fast as you can to spin up more power!") },
		{ TutorialTrigger.Crad, new Tutorial("tutorial_crad", "Special Character", "Tap when the gauge is full to be thrown the farthest!") },
		{ TutorialTrigger.Welcome, new Tutorial("tutorial_welcome", "Welcome", "Welcome! Help the walrus launch the baby seal as far as it can go.", TutorialTrigger.Launch) },
		{ TutorialTrigger.Launch, new Tutorial("tutorial_launch", "Launch", "Hold the button to charge the power bar, and let go when it is full.") },
		{ TutorialTrigger.FatBird, new Tutorial("tutorial_fat_bird", "Fat Bird", "Hit the fat bird for a big bounce.") },
		{ TutorialTrigger.NorthernLights, new Tutorial("tutorial_northern_lights", "Northern Lights", "Hold the lights button to use your northern lights and stay in the air.", TutorialTrigger.NorthernLightsConsume) },
		{ TutorialTrigger.NorthernLightsRecharge, new Tutorial("tutorial_northern_lights_recharge", "Recharge", "Fly high into the sky to recharge your northern lights.") },
		{ TutorialTrigger.TPM, new Tutorial("tutorial_tpm", "Tiny Plastic Men", "Tiny Plastic Men characters grab you and throw you farther.", TutorialTrigger.TPM2) },
		{ TutorialTrigger.Store1, new Tutorial("tutorial_store1", "Store", "You have coins to spend! Visit the store to buy upgrades.") },
		{ TutorialTrigger.Store2, new Tutorial("tutorial_store2", "Upgrades", "Upgrades make every launch go farther.", TutorialTrigger.Store3) },
		{ TutorialTrigger.Store3, new Tutorial("tutorial_store3", "Clubs and Seals", "Unlock new clubs and seal costumes as you play.") },
		{ TutorialTrigger.Challenges, new Tutorial("tutorial_challenges", "Challenges", "Complete challenges to win free gifts.") },
		{ TutorialTrigger.TPM2, new Tutorial("tutorial_tpm2", "Tiny Plastic Men", "Follow the instructions on screen to get the most power.") },
		{ TutorialTrigger.NorthernLightsConsume, new Tutorial("tutorial_northern_lights_consume", "Northern Lights", "The lights run out while you use them. Watch the meter.", TutorialTrigger.NorthernLightsSky) },
		{ TutorialTrigger.NorthernLightsSky, new Tutorial("tutorial_northern_lights_sky", "Northern Lights", "Your lights refill slowly on their own, and fast high in the sky.") },
	};

	static string[] Frames(string prefix, int count)
	{
		string[] frames = new string[count];
		for (int i = 0; i < count; i++) {
			frames[i] = prefix + (i + 1).ToString("00");
		}
		return frames;
	}
}
