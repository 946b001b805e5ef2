// The scene's managers and world, built in code with the inspector values the scene file would
// hold. The world lives under one root scaled 1/250 (250 local units to a world unit, 175 to a
// metre of distance), as the scripts mix local units (distance, heights, spawn offsets) with world
// units (camera, physics speeds, obstacle culling).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class SceneWorld
{
	/// <summary>
	/// This is 1/250. Only x and y of the world root get this scale; z stays 1 (see Build).
	/// </summary>
	public const float WorldScale = 0.004f;

	// What the UI (and the start) may reference.
	public static GameObject world;
	public static BabySeal seal;
	public static Walrus walrus;
	public static FatBird fatBird;
	public static Camera mainCamera;
	public static CameraFollow cameraFollow;
	public static CameraShake cameraShake;
	public static Ground ground;
	public static CoinManager coinManager;
	public static BestDistanceSign bestDistanceSign;
	public static PoacherEndSequence poacherEndSequence;
	public static CastDownLights castDownLights;
	public static SkyTracker skyTracker;
	public static GaybotFlashRed gaybotFlashRed;
	public static BackgroundManager groundManager;
	public static ObstacleManager terrainObstacles, airObstacles, eventObstacles, fatBirdObstacles;

	public static PlayerInventory playerInventory;
	public static SoundManager soundManager;
	public static ChallengeRecorder challengeRecorder;
	public static TweenController tweenController;
	public static BackButtonManager backButtonManager;
	public static EventManager eventManager;
	public static TelmeTraManager telmeTraManager;
	public static Purchaser purchaser;
	public static LocalNotificationManagerNew notifications;
	public static FetchTime fetchTime;
	public static GooglePlayIntegration googlePlay;
	public static Videos videos;

	/// <summary>
	/// The order matters. BuildManagers creates playerInventory, and BuildCatalogue fills it. world
	/// has to be set by the builders before its scale is applied here, or this line throws.
	/// </summary>
	public static void Build()
	{
		BuildManagers();
		BuildCatalogue();
		BuildWorld();
		BuildObstacles();
		world.transform.localScale = new Vector3(WorldScale, WorldScale, 1f);
	}

	/// <summary>The references from world objects and managers to the UI (run after SceneUI.Build).</summary>
	public static void Link()
	{
		// Copies the three event displays and the max power tween from SceneUI's static fields. If
		// SceneUI has not built them yet, they are copied as null.
		eventManager.addison = SceneUI.addison;
		eventManager.crad = SceneUI.crad;
		eventManager.october = SceneUI.october;
		eventManager.maxPowerTween = SceneUI.maxPowerTween;
	}

	// ---- tools ----

	/// <summary>Kit.Obj with scale one even under the scaled world root.</summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = Kit.Obj(name, parent, active);
		go.transform.localScale = Vector3.one;
		return go;
	}

	static GameObject At(GameObject go, float x, float y)
	{
		// Sets the local position with z 0 and returns the same object, so calls can nest, as in
		// At(Obj(...), x, y).
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	/// <summary>
	/// The size is 100 by 100 unless given. Passing enabled false leaves the sprite hidden. The
	/// scale is reset to one because the sprite sits under the scaled root.
	/// </summary>
	static UISprite Sprite(GameObject parent, string name, string spriteName, int w = 100, int h = 100, bool enabled = true)
	{
		UISprite s = Kit.Sprite(parent, name, spriteName);
		s.transform.localScale = Vector3.one;
		s.width = w;
		s.height = h;
		s.enabled = enabled;
		return s;
	}

	/// <summary>
	/// The size is in the object's local units, with a depth of 1, and cx and cy offset the centre.
	/// A trigger collider reports overlaps without blocking.
	/// </summary>
	static BoxCollider Box(GameObject go, float w, float h, bool trigger, float cx = 0f, float cy = 0f)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = new Vector3(w, h, 1f);
		b.center = new Vector3(cx, cy, 0f);
		b.isTrigger = trigger;
		return b;
	}

	/// <summary>
	/// Creates a child of parent with scale one, adds a component of type T to it and returns that
	/// component.
	/// </summary>
	static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static AnimationCurve Curve(params float[] tv)
	{
		// The numbers are read as time-value pairs: Curve(0, 0, 1, 1) gives the keys (0, 0) and
		// (1, 1). An odd count drops the last number, because tv.Length / 2 rounds down.
		Keyframe[] keys = new Keyframe[tv.Length / 2];
		for (int i = 0; i < keys.Length; i++) {
			keys[i] = new Keyframe(tv[2 * i], tv[2 * i + 1]);
		}
		return new AnimationCurve(keys);
	}

	static AudioClip Clip(string path)
	{
		// Returns null when the resource is missing.
		return Resources.Load(path, typeof(AudioClip)) as AudioClip;
	}

	/// <summary>"LotsOfAppeal" -> "Lots Of Appeal".</summary>
	static string Words(string name)
	{
		// Every capital after the first character gets a space in front of it, so a run of
		// capitals splits letter by letter: "XLCoins" gives "X L Coins". An empty name gives an
		// empty string.
		System.Text.StringBuilder b = new System.Text.StringBuilder();
		foreach (char c in name) {
			if (char.IsUpper(c) && b.Length > 0) b.Append(' ');
			b.Append(c);
		}
		return b.ToString();
	}

	// ---- managers ----

	static void BuildManagers()
	{
		GameObject go = Obj("PlayerInventory");
		playerInventory = go.AddComponent<PlayerInventory>();
		// One ground material shared by everything that uses it. Bounciness comes from
		// GameConstants.standardBounciness, and both frictions are 0.3.
		PhysicMaterial groundMaterial = new PhysicMaterial("Ground");
		groundMaterial.bounciness = GameConstants.standardBounciness;
		groundMaterial.dynamicFriction = 0.3f;
		groundMaterial.staticFriction = 0.3f;
		playerInventory.groundPhysicsMaterial = groundMaterial;

		go = Obj("SoundManager");
		soundManager = go.AddComponent<SoundManager>();
		soundManager.musicSource = Add<AudioSource>(go, "Music");
		// Looping keeps the music track repeating.
		soundManager.musicSource.loop = true;
		soundManager.menuMusic = Clip("Music/MenuMusic");
		soundManager.gameMusic = Clip("Music/GameMusic");
		List<SoundEffect> effects = new List<SoundEffect>();
		List<string> keys = new List<string>();
		// Each public static string field of GameConstants whose name starts with SOUND_ adds its
		// value as a key. A new constant therefore gets an effect entry with no change here.
		foreach (FieldInfo f in typeof(GameConstants).GetFields(BindingFlags.Public | BindingFlags.Static)) {
			if (f.Name.StartsWith("SOUND_") && f.FieldType == typeof(string)) keys.Add((string)f.GetValue(null));
		}
		// "explode" is added when no constant holds that value.
		if (!keys.Contains("explode")) keys.Add("explode");
		foreach (string key in keys) {
			// Null values and repeated keys are skipped, so two constants with the same value give
			// one effect.
			if (key == null || effects.Exists(e => e.key == key)) continue;
			SoundEffect e = new SoundEffect();
			e.key = key;
			// The key also serves as the fallback path when the effect has no clip.
			e.pathIfNoClip = key;
			// The seal's voices are loaded per seal from SealSounds/ (PlaySealSoundEffect): a path only.
			e.clip = key.StartsWith("baby_seal") ? null : Clip("Sounds/" + key);
			// Every effect is given the UI sound type.
			e.soundType = SoundType.UI;
			// Only bounce and coin pickup get random pitch.
			e.randomPitch = key == GameConstants.SOUND_Bounce || key == GameConstants.SOUND_CoinCollect;
			effects.Add(e);
		}
		soundManager.soundEffects = effects.ToArray();

		challengeRecorder = Obj("ChallengeRecorder").AddComponent<ChallengeRecorder>();

		tweenController = Obj("TweenController").AddComponent<TweenController>();
		tweenController.basicCurve = Curve(0, 0, 1, 1);
		// The keys are (0, 0), (0.6, 1.1), (0.8, 0.95) and (1, 1): the curve overshoots to 1.1,
		// dips to 0.95, then settles at 1.
		tweenController.bounceCurve = Curve(0, 0, 0.6f, 1.1f, 0.8f, 0.95f, 1, 1);

		backButtonManager = Obj("BackButtonManager").AddComponent<BackButtonManager>();
		eventManager = Obj("EventManager").AddComponent<EventManager>();
		Obj("SpecialEventData").AddComponent<SpecialEventData>();

		// Ads, offers and the platform: the Tapjoy front first, so its instance is set before the
		// ad managers start.
		go = Obj("TelmeTraManager");
		telmeTraManager = go.AddComponent<TelmeTraManager>();
		telmeTraManager.enableInterstitials = true;
		go.AddComponent<TapjoyUnity.TapjoyCallbacksSample>();
		go = Obj("AdManager");
		go.AddComponent<AdManager>();
		go.AddComponent<BrinerexAdLib>();
		// ApiKeys is added to the ad object only when it is a script.
		AddBehaviour(go, "ApiKeys");
		Obj("BrinerexVideoManager").AddComponent<BrinerexVideoManager>();
		Obj("BrinerexInterstitialManager").AddComponent<BrinerexInterstitialManager>();

		purchaser = Obj("Purchaser").AddComponent<Purchaser>();
		notifications = Obj("LocalNotificationManagerNew").AddComponent<LocalNotificationManagerNew>();

		fetchTime = Obj("FetchTime").AddComponent<FetchTime>();
		string server = Environment.GetEnvironmentVariable("TIME_SERVER");
		// A non-empty TIME_SERVER environment variable replaces the time server; otherwise
		// FetchTime keeps its own value.
		if (!string.IsNullOrEmpty(server)) fetchTime.timeServer = server;

		googlePlay = Obj("GooglePlayIntegration").AddComponent<GooglePlayIntegration>();
		videos = Obj("Videos").AddComponent<Videos>();

		go = Obj("LoadObstacleAnimationAssets");
		LoadObstacleAnimationAssets load = go.AddComponent<LoadObstacleAnimationAssets>();
		// Both lists start empty rather than null.
		load._poacherAnimElements = new List<ObstacleAnimationsElements>();
		load._fatBirdFlyAnimElements = new List<ObstacleAnimationsElements>();
	}

	/// <summary>A game class the scene holds only when it is a script (ApiKeys may be plain).</summary>
	static void AddBehaviour(GameObject go, string typeName)
	{
		// Looks the name up in the assembly that holds PlayerInventory, so the name has to be the
		// full type name as that assembly knows it. No match, an abstract type or a type that is
		// not a MonoBehaviour adds nothing.
		Type t = typeof(PlayerInventory).Assembly.GetType(typeName);
		if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract) go.AddComponent(t);
	}

	// ---- catalogue: plain data on inactive prefabs, and the atlases the names load ----

	static readonly string[] upgradeTexts = {
		"Power", "Launch harder and fly faster.",
		"Resistance", "Keep more speed through bounces.",
		"Fat Bird", "A bigger, faster, stronger fat bird.",
		"Capacity", "Hold more northern lights.",
		"Recharge", "Refill more lights from boost pills.",
		"Coin Value", "Every coin is worth more.",
		"Bomb Frequency", "More exploding penguins.",
		"Bomb Power", "Exploding penguins blast harder.",
		"Cash Frequency", "More coins on the course.",
		"Character Power", "Special characters throw further.",
	};

	/// <summary>
	/// Builds the seal, club, upgrade and coin pack data in that order and hands each array to
	/// playerInventory, which must already exist. It also registers an atlas for every seal and
	/// club name.
	/// </summary>
	static void BuildCatalogue()
	{
		List<SealInfo> seals = new List<SealInfo>();
		foreach (SealType type in Enum.GetValues(typeof(SealType))) {
			// Invalid is skipped. The enum's integer value, not its place in the loop, drives the
			// price and the colour.
			if (type == SealType.Invalid) continue;
			int i = (int)type;
			SealInfo info = Kit.Prefab("SealInfo_" + type).AddComponent<SealInfo>();
			info.sealType = type;
			info.sealName = SealName(type);
			info.displayName = Words(type.ToString());
			info.sealDescription = "A seal that " + Words(type.ToString()).ToLower() + ".";
			info.unlockDescription = "Available in the store.";
			// Value 0 is free; any other value costs 400 + 200 per step, so value 3 costs 1000.
			info.sealPrice = i == 0 ? 0 : 400 + 200 * i;
			// Red steps through 15 values from 0.4 to 1, green falls by 0.5/14 per enum value, and
			// blue steps from 0.5 to 1. Value 1 gives about (0.7, 0.96, 0.64).
			info.lightsColor = new Color(0.4f + 0.6f * ((i * 7) % 15) / 14f, 1f - 0.5f * i / 14f, 0.5f + 0.5f * ((i * 4) % 15) / 14f);
			info.unlockCondition = UnlockCondition.None;
			seals.Add(info);
			// The atlas takes the short name from SealName, not the full type name.
			Atlas(info.sealName);
		}
		playerInventory.sealInfoPrefabs = seals.ToArray();

		List<ClubInfo> clubs = new List<ClubInfo>();
		foreach (ClubType type in Enum.GetValues(typeof(ClubType))) {
			if (type == ClubType.Invalid) continue;
			int i = (int)type;
			ClubInfo info = Kit.Prefab("ClubInfo_" + type).AddComponent<ClubInfo>();
			info.clubType = type;
			info.clubName = type.ToString();
			info.displayName = Words(type.ToString());
			info.clubDescription = "The walrus swings the " + Words(type.ToString()).ToLower() + ".";
			info.unlockDescription = "Available in the store.";
			// Value 0 is free; any other value costs 300 + 150 per step, so value 2 costs 600.
			info.clubPrice = i == 0 ? 0 : 300 + 150 * i;
			info.unlockCondition = UnlockCondition.None;
			clubs.Add(info);
			// Clubs use their full type name for the atlas.
			Atlas(info.clubName);
		}
		playerInventory.clubInfoPrefabs = clubs.ToArray();

		List<UpgradeInfo> upgrades = new List<UpgradeInfo>();
		foreach (UpgradeItemType type in Enum.GetValues(typeof(UpgradeItemType))) {
			// Launched is skipped as well as Invalid.
			if (type == UpgradeItemType.Invalid || type == UpgradeItemType.Launched) continue;
			int i = (int)type;
			UpgradeInfo info = Kit.Prefab("UpgradeInfo_" + type).AddComponent<UpgradeInfo>();
			info.upgradeType = type;
			info.upgradeName = type.ToString();
			// The text table holds two entries per upgrade value, the name and then the
			// description, so value i reads entries 2i and 2i + 1. Values 0 to 9 use the table;
			// higher values fall back to Words and an empty description.
			info.displayName = 2 * i + 1 < upgradeTexts.Length ? upgradeTexts[2 * i] : Words(type.ToString());
			info.upgradeDescription = 2 * i + 1 < upgradeTexts.Length ? upgradeTexts[2 * i + 1] : "";
			int basePrice = 100 + 25 * i;
			// Six levels, each price double the last: value 0 runs from 100 to 3200, and value 4
			// runs from 200 to 6400.
			info.upgradePrices = new int[] { basePrice, basePrice * 2, basePrice * 4, basePrice * 8, basePrice * 16, basePrice * 32 };
			upgrades.Add(info);
		}
		playerInventory.upgradeInfoPrefabs = upgrades.ToArray();

		// Four parallel arrays, read at the same index. The loop runs to ids.Length, so the other
		// arrays need at least that many entries.
		string[] ids = { GameConstants.IAP_SmallCoins, GameConstants.IAP_MediumCoins, GameConstants.IAP_LargeCoins, GameConstants.IAP_XLCoins };
		string[] names = { "Small", "Medium", "Large", "XL" };
		float[] prices = { 0.99f, 2.99f, 4.99f, 9.99f };
		int[] amounts = { GameConstants.IAP_SmallCoinsAmount, GameConstants.IAP_MediumCoinsAmount, GameConstants.IAP_LargeCoinsAmount, GameConstants.IAP_XLCoinsAmount };
		StoreItemInfo[] items = new StoreItemInfo[ids.Length];
		for (int i = 0; i < ids.Length; i++) {
			StoreItemInfo info = Kit.Prefab("StoreItemInfo_" + names[i]).AddComponent<StoreItemInfo>();
			info.itemName = names[i] + "Coins";
			info.displayName = names[i] + " Coin Pack";
			info.itemDescription = amounts[i] + " coins";
			info.itemPrice = prices[i];
			// Icon names come from the lowercased size, from "coins_small" to "coins_xl".
			info.iconName = "coins_" + names[i].ToLower();
			info.productID = ids[i];
			items[i] = info;
		}
		playerInventory.itemInfoPrefabs = items;
	}

	/// <summary>Initials of the type ("LikesToFeel" -> "LTF"), or the whole name when it has one capital.</summary>
	public static string SealName(SealType type)
	{
		// Collects the capitals in order. A name with one capital or none comes back unchanged.
		string n = type.ToString(), caps = "";
		foreach (char c in n) if (char.IsUpper(c)) caps += c;
		return caps.Length > 1 ? caps : n;
	}

	static void Atlas(string name)
	{
		// Each name gets its own prefab, named by that name, carrying a UIAtlas.
		Kit.Prefab(name, name).AddComponent<UIAtlas>();
	}
}
