// The obstacle managers and their obstacle prefabs, the coin manager, the fat bird and the special
// characters. Ground obstacles spawn at local y 50 (the managers' default), so their boxes reach
// down to the ground top at 0; air obstacles get a random height.
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneWorld
{
	static ObstacleAnimationsElements Frames(string baseName, int idle, bool hit, bool death, bool hide = false, string color = "")
	{
		ObstacleAnimationsElements e = ScriptableObject.CreateInstance<ObstacleAnimationsElements>();
		e.name = baseName;
		e.framerate = 10;
		e.baseSpriteName = baseName;
		e.usesIdle = idle > 0;
		e.idleSpriteNames = Numbered(baseName + "_idle_", idle);
		e.usesHit = hit;
		e.hitSpriteNames = Numbered(baseName + "_hit_", hit ? 3 : 0);
		e.usesDeath = death;
		e.deathSpriteNames = Numbered(baseName + "_death_", death ? 4 : 0);
		e.hideAfterDeath = hide;
		e.customAnimations = new KeyedAnimations[0];
		e.colorPrefix = color;
		return e;
	}

	static string[] Numbered(string prefix, int n)
	{
		string[] a = new string[n];
		for (int i = 0; i < n; i++) a[i] = prefix + (i + 1).ToString("00");
		return a;
	}

	static ObstacleAnimations Animate(Obstacle o, params ObstacleAnimationsElements[] pool)
	{
		ObstacleAnimations a = o.gameObject.AddComponent<ObstacleAnimations>();
		a.animDataPool = pool;
		a.sprite = (UISprite)o.sprite;
		a.toHide = new GameObject[0];
		return a;
	}

	/// <summary>An obstacle prefab: trigger box, sprite child, and the Obstacle with its settings.</summary>
	static Obstacle Ob(string name, ObstacleType type, int count, float w, float h, string spriteName, float bottom = -50f, float minDistance = 0f, float minSpeed = 0f)
	{
		GameObject go = Kit.Prefab(name);
		Obstacle o = go.AddComponent<Obstacle>();
		o.myType = type;
		o.spawnCount = count;
		o.minDistance = minDistance;
		o.minSpeed = minSpeed;
		o.col = Box(go, w, h, true, 0f, bottom + h / 2f);
		o.sprite = Sprite(go, "Sprite", spriteName, (int)w, (int)h);
		o.sprite.transform.localPosition = new Vector3(0f, bottom + h / 2f, 0f);
		o.disableColliderAfterHit = true;
		o.collection = new Obstacle[0];
		return o;
	}

	static T With<T>(Obstacle o) where T : Component
	{
		return o.gameObject.AddComponent<T>();
	}

	static ObstacleExplode Explode(Obstacle o, ObstacleExplode.ForceCombineMode mode, float x, float y, float minX = 0f, float minY = 0f)
	{
		ObstacleExplode e = With<ObstacleExplode>(o);
		e.forceCombineMode = mode;
		e.explosionForce = new Vector2(x, y);
		e.minimumForce = new Vector2(minX, minY);
		return e;
	}

	static void Sound(Obstacle o, string key, bool sealSound = false)
	{
		ObstacleSounds s = With<ObstacleSounds>(o);
		s.mainSound = key;
		s.minSpeedSound = key;
		s.isSealSound = sealSound;
		s.randomSound = new string[0];
	}

	static void Tutorial(Obstacle o, TutorialTrigger trigger, bool proximity = false)
	{
		ObstacleTutorial t = With<ObstacleTutorial>(o);
		t.trigger = trigger;
		t.usesProximity = proximity;
	}

	static ObstacleManager Manager(string name, float y, bool terrain, float chance, float step, params object[] table)
	{
		ObstacleManager m = At(Obj(name, world), 0f, y).AddComponent<ObstacleManager>();
		m.spawnFromTerrainManager = terrain;
		// No safe drops: the strip is all land, and a safe-drop manager skips its Update, which puts
		// away what the seal has passed (a character left out blocks every later character and poacher).
		m.usesSafeDrop = false;
		m.chanceToSpawn = chance;
		m.incDistToCheck = step;
		List<ObstacleProbabilities> list = new List<ObstacleProbabilities>();
		for (int i = 0; i < table.Length; i += 2) {
			ObstacleProbabilities p = new ObstacleProbabilities();
			p.obstaclePrefab = (Obstacle)table[i];
			p.weight = (float)table[i + 1];
			list.Add(p);
		}
		m.probabilities = list.ToArray();
		return m;
	}

	static void BuildObstacles()
	{
		// Animation assets: the poacher colours and flying birds are also served by folder.
		ObstacleAnimationsElements[] poachers = {
			Frames("poacher", 4, false, true, false, "red_"), Frames("poacher", 4, false, true, false, "blue_"),
		};
		ObstacleAnimationsElements[] birds = { Frames("bird", 4, false, true, true), Frames("bird_alt", 4, false, true, true) };
		for (int i = 0; i < poachers.Length; i++) Resources.Register("ObstacleAnimations/Poachers/Poacher" + (i + 1), poachers[i]);
		for (int i = 0; i < birds.Length; i++) Resources.Register("ObstacleAnimations/FlyingBirds/Bird" + (i + 1), birds[i]);

		// Coins: the single coin the spawner pools, and the one that coin collections lay out.
		GameObject coinManagerObject = Obj("CoinManager", world);
		coinManager = coinManagerObject.AddComponent<CoinManager>();
		coinManager.coin = Coin("Coin").gameObject;
		coinManager.collectionCoin = Coin("CollectionCoin").gameObject;
		coinManager.coinSpawner = Obj("CoinSpawner", coinManagerObject).AddComponent<SpawnCoinOnCurve>();
		coinManager.curves = new List<AnimationCurve> { Curve(0, 0, 0.5f, 1, 1, 0), Curve(0, 0, 1, 1), Curve(0, 1, 1, 0), Curve(0, 0.5f, 0.25f, 1, 0.75f, 0, 1, 0.5f) };
		coinManager.eventCoinCurve = Curve(0, 0, 0.5f, 0.1f, 1, 0);

		// Ground obstacles, laid per ground segment.
		Obstacle penguin = Penguin("Penguin", ObstacleType.Penguin, "penguin", 0.9f, 5f);
		Obstacle penguinAlt1 = Penguin("PenguinAlt1", ObstacleType.PenguinAlt1, "penguin_alt1", 0.9f, 5f);
		Obstacle penguinAlt2 = Penguin("PenguinAlt2", ObstacleType.PenguinAlt2, "penguin_alt2", 0.85f, 6f);

		Obstacle money = Penguin("MoneyPenguin", ObstacleType.PenguinCarryMoney, "penguin_money", 0.9f, 4f);
		With<ObstacleGiveMoney>(money).giveCoins = 5;
		Tutorial(money, TutorialTrigger.CashPenguin);

		Obstacle bomb = Ob("BombPenguin", ObstacleType.PenguinCarryBomb, 3, 90f, 110f, "penguin_bomb", -50f, 5f);
		bomb.isSupporter = true;
		Explode(bomb, ObstacleExplode.ForceCombineMode.Add, 4f, 10f).shakeCamera = true;
		With<ObstaclePauseOnExplode>(bomb).duration = 0.2f;
		Sound(bomb, "explode");
		Tutorial(bomb, TutorialTrigger.BombPenguin);

		Obstacle trampoline = Ob("TrampolinePenguin", ObstacleType.PenguinCarryTrampoline, 2, 140f, 90f, "penguin_trampoline", -50f, 10f);
		trampoline.isSupporter = true;
		trampoline.disableColliderAfterHit = false;
		ObstacleBounce bounce = With<ObstacleBounce>(trampoline);
		bounce.bounciness = new Vector2(1.05f, 1.2f);
		bounce.shouldBounceUp = true;
		Sound(trampoline, GameConstants.SOUND_Bounce);
		Tutorial(trampoline, TutorialTrigger.Trampoline);

		Obstacle hole = Ob("Hole", ObstacleType.Hole1, 2, 160f, 40f, "hole", -60f, 150f);
		hole.gameObject.tag = "Hole";
		With<ObstacleHole>(hole);

		// An ice wall slows a fast seal and stops a slow one ("Wall": the scripts log every object
		// named with "Ice").
		Obstacle wall = Ob("Wall", ObstacleType.Icewall, 2, 80f, 700f, "ice_wall", -50f, 15f, 5f);
		wall.disableColliderAfterHit = true;
		With<ObstacleSlowdown>(wall).slowDownFactor = 0.7f;
		With<ObstacleSwitchSealSpriteTo>(wall).sealPose = SealPose.Wall;
		With<ObstacleUIWarning>(wall).waitTime = 1f;
		Sound(wall, GameConstants.SOUND_Bounce);

		Obstacle poacher = Ob("PoacherUnarmed", ObstacleType.PoacherUnarmed, 2, 100f, 160f, "poacher", -50f, 0f);
		Animate(poacher, poachers);
		With<ObstacleRun>(poacher).runsWhenDead = true;
		With<TackleDeadSeal>(poacher);
		With<ObstacleRandomize>(poacher);
		Sound(poacher, GameConstants.SOUND_GunShot);
		Tutorial(poacher, TutorialTrigger.Poacher);
		// The catch comes last: the end sequence puts the poacher away, and the hit's animation,
		// sound and tutorial cannot start on a put-away object.
		Explode(poacher, ObstacleExplode.ForceCombineMode.Catch, 0f, 0f);

		Obstacle groundCoins = Collection("GroundCoins");

		terrainObstacles = Manager("TerrainManager", 0f, true, 0.25f, 300f,
			penguin, 4f, penguinAlt1, 2f, penguinAlt2, 2f, money, 1.5f, bomb, 1.5f, trampoline, 1f,
			hole, 0.3f, wall, 0.5f, poacher, 1f, groundCoins, 1f);

		// Air obstacles, rolled while the seal flies, at random heights ahead of it.
		Obstacle bird = Ob("ExplodingBird", ObstacleType.ExplosiveBird, 4, 110f, 90f, "bird", -45f, 3f);
		Explode(bird, ObstacleExplode.ForceCombineMode.Add, 2f, 8f).playSealParticles = true;
		Animate(bird, birds);
		With<ObstacleTranslateYBySin>(bird).amplitude = 0.4f;
		Sound(bird, "explode");
		Tutorial(bird, TutorialTrigger.Bird);

		Obstacle pill = Ob("BoostPill", ObstacleType.Pill, 3, 60f, 60f, "pill", -30f);
		pill.disableSpriteAfterHit = true;
		With<ObstacleCollect>(pill).myType = CollectableType.Power;
		Sound(pill, GameConstants.SOUND_CoinCollect);
		Tutorial(pill, TutorialTrigger.NorthernLightsRecharge);

		Obstacle superPill = Ob("SuperPill", ObstacleType.SuperPill, 2, 70f, 70f, "pill_super", -35f, 10f);
		superPill.disableSpriteAfterHit = true;
		ObstacleRechargeNorthernLights recharge = With<ObstacleRechargeNorthernLights>(superPill);
		recharge.refillAmount = 100;
		recharge.fixedAmount = 50;
		Sound(superPill, GameConstants.SOUND_CoinCollect);

		Obstacle jet = Ob("Gaybot", ObstacleType.Gaybot, 1, 200f, 100f, "gaybot", -50f, 20f);
		jet.isVehicle = true;
		jet.disableSpriteAfterHit = true;
		With<ObstacleGayBot>(jet);
		Tutorial(jet, TutorialTrigger.Gaybot);

		Obstacle airCoins = Collection("AirCoins");

		airObstacles = Manager("AirManager", 0f, false, 0.35f, 500f,
			bird, 3f, pill, 2f, superPill, 1f, jet, 0.5f, airCoins, 2f);
		airObstacles.randomizeHeight = true;
		airObstacles.minHeight = 300f;
		airObstacles.maxHeight = 1400f;

		// The special characters, laid on the ground; their chance comes from the upgrades. The
		// environment variable EVENT_CHARACTERS (names, e.g. "Crad") keeps only those in the table,
		// so a test meets the character it plays.
		string only = System.Environment.GetEnvironmentVariable("EVENT_CHARACTERS");
		List<object> characters = new List<object>();
		foreach (SealState state in new[] { SealState.Addison, SealState.Crad, SealState.October }) {
			if (string.IsNullOrEmpty(only) || only.Contains(state.ToString())) {
				characters.Add(Character(state.ToString(), (ObstacleType)System.Enum.Parse(typeof(ObstacleType), state.ToString()), state));
				characters.Add(1f);
			}
		}
		eventObstacles = Manager("EventObstacleManager", 0f, true, 0.05f, 400f, characters.ToArray());
		eventObstacles.isEventManager = true;
		seal.eventObstacleManager = eventObstacles;

		// The fat bird hovers ahead of the start: the initial obstacle of its own manager, placed at
		// local x 400 of it, and never rolled again.
		fatBirdObstacles = Manager("FatBirdManager", 400f, true, 0f, 10000f);
		fatBirdObstacles.transform.localPosition = new Vector3(500f, 400f, 0f);
		GameObject fb = Obj("FatBird", fatBirdObstacles.gameObject);
		Obstacle fat = fb.AddComponent<Obstacle>();
		fat.myType = ObstacleType.ExplosiveBird;
		fat.isBirdUpgrade = true;
		fat.disableColliderAfterHit = true;
		fat.collection = new Obstacle[0];
		fat.col = Box(fb, 260f, 240f, true);
		fat.sprite = Sprite(fb, "Sprite", "fatbird", 260, 240);
		Explode(fat, ObstacleExplode.ForceCombineMode.Multiply, 1.6f, 1.5f, 12f, 8f).shakeCamera = true;
		Animate(fat, Frames("fatbird", 4, true, false));
		Animation anim = fb.AddComponent<Animation>();
		anim.AddClip(new AnimationClip { name = "FirstBirdIdle", length = 1f }, "FirstBirdIdle");
		anim.AddClip(new AnimationClip { name = "FirstBirdFlap", length = 0.5f }, "FirstBirdFlap");
		fatBird = fb.AddComponent<FatBird>();
		fatBird.animationClip = anim;
		fatBirdObstacles.initialObstacle = fat;
		Sound(fat, GameConstants.SOUND_BabySealOoh, true);
		Tutorial(fat, TutorialTrigger.FatBird);

		// INITIAL_OBSTACLE (an obstacle prefab's name, e.g. "Hole") puts a copy of that prefab in
		// the fat bird's place, the one spot every full launch meets (at local x 400 of the other
		// managers it would sit beside the seal, under the launch or below the air heights): the
		// initial obstacle of the fat bird's manager, while the fat bird sits the run out. A runner
		// stands still there: the seal sits still until the launch.
		string initial = System.Environment.GetEnvironmentVariable("INITIAL_OBSTACLE");
		foreach (ObstacleManager m in new[] { terrainObstacles, airObstacles }) {
			foreach (ObstacleProbabilities p in m.probabilities) {
				if (p.obstaclePrefab.name == initial) {
					Obstacle copy = (Obstacle)Object.Instantiate(p.obstaclePrefab);
					copy.transform.parent = fatBirdObstacles.transform;
					copy.gameObject.SetActive(false);
					ObstacleRun run = copy.GetComponent<ObstacleRun>();
					if (run != null) run.enabled = false;
					fatBirdObstacles.initialObstacle = copy;
					fat.col.enabled = false;
					fat.sprite.enabled = false;
				}
			}
		}
	}

	static Obstacle Penguin(string name, ObstacleType type, string spriteName, float x, float y)
	{
		Obstacle o = Ob(name, type, 4, 80f, 100f, spriteName);
		// Penguins take a little speed and send the seal up again (Multiply: x at most times x, y at
		// least minY).
		Explode(o, ObstacleExplode.ForceCombineMode.Multiply, x, 1.2f, 3f, y);
		Animate(o, Frames(spriteName, 4, true, true));
		With<OnHitSwitchTo>(o.sprite.gameObject);
		Sound(o, GameConstants.SOUND_Bounce);
		Tutorial(o, TutorialTrigger.Penguins);
		return o;
	}

	static T With<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	static Obstacle Coin(string name)
	{
		Obstacle o = Ob(name, ObstacleType.Coin, 0, 40f, 40f, "coin", -20f);
		o.gameObject.tag = "Coin";
		o.isCoins = true;
		o.disableSpriteAfterHit = true;
		With<ObstacleCollect>(o).myType = CollectableType.Coin;
		With<ObstacleRun>(o).enabled = false;
		Sound(o, GameConstants.SOUND_CoinCollect);
		return o;
	}

	static Obstacle Collection(string name)
	{
		GameObject go = Kit.Prefab(name);
		Obstacle o = go.AddComponent<Obstacle>();
		o.myType = ObstacleType.CoinCollection;
		o.isCoins = true;
		o.spawnCount = 2;
		o.collection = new Obstacle[0];
		With<ObstacleCollectionSpawner>(o).seperation = 60f;
		return o;
	}

	static Obstacle Character(string name, ObstacleType type, SealState state)
	{
		// A tall catch box: the seal mostly bounces low over the ground when it reaches a character.
		Obstacle o = Ob(name, type, 1, 160f, 600f, name.ToLower() + "_run_01", -50f, 40f);
		o.isCharacter = true;
		With<StartSpecialEvent>(o).eventTag = state;
		With<ObstacleRun>(o);
		Tutorial(o, type == ObstacleType.Addison ? TutorialTrigger.Addison : type == ObstacleType.Crad ? TutorialTrigger.Crad : TutorialTrigger.October);

		Transform launch = At(Obj("LaunchPoint", o.gameObject), 120f, 250f).transform;
		UISprite held = Sprite(o.gameObject, "Seal", GameConstants.sealIdlePose, 80, 64, false);
		string prefix = name.ToLower() + "_";
		if (type == ObstacleType.Addison) {
			ObstacleAddison a = With<ObstacleAddison>(o);
			a.sealLaunchPoint = launch;
			a.seal = held;
			a.runningAnimation = Part(o, "Running", prefix + "run_01");
			a.mainBodyAnimation = Part(o, "Body", prefix + "spin_01");
			a.frontAnimation = Part(o, "Front", prefix + "front_01");
			a.backAnimation = Part(o, "Back", prefix + "back_01");
		} else if (type == ObstacleType.Crad) {
			ObstacleCrad c = With<ObstacleCrad>(o);
			c.sealLaunchPoint = launch;
			c.seal = held;
			c.runningAnimation = Part(o, "Running", prefix + "run_01");
			c.mainBodyAnimation = Part(o, "Body", prefix + "event_01");
			c.armAnimation = Part(o, "Arm", prefix + "arm_01");
		} else {
			ObstacleOctober october = With<ObstacleOctober>(o);
			october.sealLaunchPoint = launch;
			october.seal = held;
			october.runningAnimation = Part(o, "Running", prefix + "run_01");
			october.bodyAnimation = Part(o, "Body", prefix + "portal_01");
		}
		return o;
	}

	static EventAnimation Part(Obstacle o, string name, string spriteName)
	{
		UISprite s = Sprite(o.gameObject, name, spriteName, 220, 260);
		s.transform.localPosition = new Vector3(0f, 80f, 0f);
		EventAnimation e = s.gameObject.AddComponent<EventAnimation>();
		e.sprite = s;
		return e;
	}
}
