// The world: camera, seal, walrus, ground, backgrounds and the effects around them. Positions are
// local units under the world root (ground top at y 0, the seal starting at x 280, distance 0).
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneWorld
{
	static UITexture skyTexture;

	static void BuildWorld()
	{
		world = Obj("World");
		world.transform.localPosition = new Vector3(0f, -11f, 0f);

		// Camera rig: CameraFollow moves the rig, CameraShake jiggles the camera inside it.
		GameObject rig = Obj("CameraRig");
		rig.transform.localPosition = new Vector3(2f, -9.6f, 0f);
		GameObject camObject = Obj("Main Camera", rig);
		camObject.tag = "MainCamera";
		mainCamera = camObject.AddComponent<Camera>();
		mainCamera.orthographic = true;
		mainCamera.orthographicSize = 2f;
		cameraShake = rig.AddComponent<CameraShake>();
		cameraShake._mainCamera = mainCamera;
		cameraFollow = rig.AddComponent<CameraFollow>();
		cameraFollow.cam = mainCamera;
		cameraFollow.offset = new Vector3(1.6f, 0.8f, 0f);
		cameraFollow.smoothingY = 5f;
		cameraFollow.minY = -9.6f;
		cameraFollow.startingMin = -9.6f;
		// The camera climbs no higher than this, so its view tops out at world y 4 (height 19, where
		// the sky tracker takes over) when zoomed out.
		cameraFollow.maxY = 0f;
		cameraFollow.smoothingZoom = 3f;
		cameraFollow.minZoom = 2f;
		cameraFollow.maxZoom = 4f;
		cameraFollow.startingZoom = 2.2f;
		cameraFollow.baseY = -8f;
		cameraFollow.startFollowX = 2f;
		cameraFollow.menuOffset = new Vector3(0.9f, 1.2f, 0f);
		cameraFollow.menuZoom = 2f;
		cameraFollow.inMenu = true;

		// The sky behind everything follows the camera; the seal darkens it with height.
		GameObject sky = Obj("Sky", rig);
		sky.transform.localScale = new Vector3(WorldScale, WorldScale, 1f);
		skyTexture = sky.AddComponent<UITexture>();
		skyTexture.mainTexture = Resources.Load("sky", typeof(Texture2D)) as Texture2D;
		skyTexture.width = 2048;
		skyTexture.height = 1536;

		// The off-screen arrow and altitude, drawn over the view.
		GameObject tracker = Obj("SkyTracker", rig);
		tracker.transform.localScale = new Vector3(WorldScale, WorldScale, 1f);
		tracker.AddComponent<UIPanel>();
		skyTracker = tracker.AddComponent<SkyTracker>();
		skyTracker.sealCamera = mainCamera;
		skyTracker.arrow = Obj("Arrow", tracker).AddComponent<UITexture>();
		skyTracker.arrow.width = 80;
		skyTracker.arrow.height = 80;
		skyTracker.altitudeLabel = Kit.Label(tracker, "Altitude");
		skyTracker.altitudeLabel.fontSize = 24;

		// The red overlay of the jet ride.
		GameObject flash = Obj("GaybotFlash");
		flash.AddComponent<UIPanel>().depth = 50;
		gaybotFlashRed = flash.AddComponent<GaybotFlashRed>();
		gaybotFlashRed.overlay = Sprite(flash, "RedOverlay", "white_square", 2048, 1536);

		BuildSeal();

		// The walrus stands behind the seal on the start platform.
		GameObject w = At(Obj("Walrus", world), 150f, 110f);
		walrus = w.AddComponent<Walrus>();
		walrus.sprite = Sprite(w, "Sprite", "walrus_idle", 220, 200);

		GameObject platform = At(Obj("StartPlatform", world), 250f, 50f);
		seal.startPlatformCollider = Box(platform, 300f, 50f, false);
		Sprite(platform, "Sprite", "start_platform", 300, 50);

		// The ground: a wide solid box that keeps under the seal (FollowTarget), switched off over
		// water or holes below it.
		GameObject g = Obj("Ground", world);
		g.tag = "Ground";
		ground = g.AddComponent<Ground>();
		ground.groundCollider = Box(g, 6000f, 400f, false, 0f, -200f);
		ground.groundCollider.sharedMaterial = playerInventory.groundPhysicsMaterial;
		FollowTarget follow = g.AddComponent<FollowTarget>();
		follow.collider = ground.groundCollider;
		follow.target = seal.transform;
		follow.followX = true;
		follow.disableOverWater = true;
		seal.ground = ground;

		GameObject sign = At(Obj("BestDistanceSign", world), -1000f, 125f);
		bestDistanceSign = sign.AddComponent<BestDistanceSign>();
		Sprite(sign, "Sprite", "best_sign", 120, 160);
		bestDistanceSign.bestLabel = Kit.Label(sign, "Label", "0 M");

		BuildBackgrounds();
		BuildPoacherEnd();
	}

	static void BuildSeal()
	{
		GameObject start = At(Obj("SealStart", world), 280f, 100f);
		GameObject s = At(Obj("BabySeal", world), 280f, 100f);
		seal = s.AddComponent<BabySeal>();
		seal.startTrans = start.transform;
		cameraFollow.target = s.transform;

		Rigidbody rb = s.AddComponent<Rigidbody>();
		rb.mass = 1f;
		rb.angularDrag = 0.5f;
		rb.constraints = GameConstants.standardConstraints;
		seal.rigidBody = rb;

		// The seal's own material: low friction that wins over the ground's (Minimum), so bounces
		// keep most of their run and a slide still comes to rest.
		BoxCollider body = Box(s, 60f, 50f, false);
		PhysicMaterial sealMaterial = new PhysicMaterial("Seal");
		sealMaterial.bounciness = GameConstants.standardBounciness;
		sealMaterial.dynamicFriction = 0.15f;
		sealMaterial.staticFriction = 0.15f;
		sealMaterial.frictionCombine = PhysicMaterialCombine.Minimum;
		body.sharedMaterial = sealMaterial;
		seal.sealCollider = body;

		GameObject jet = Obj("GaybotCollider", s);
		seal.gayBotCollider = Box(jet, 160f, 60f, false);
		seal.gayBotCollider.sharedMaterial = sealMaterial;
		seal.gayBotCollider.enabled = false;

		// The squisher holds the sprites upright and squashes them on hard landings.
		GameObject squish = Obj("Squisher", s);
		seal.squisher = squish.AddComponent<HoldRotation>();
		seal.squisher.targetScale = new Vector3(1.3f, 0.7f, 1f);
		seal.squisher.speed = 8f;
		seal.sprite = Sprite(squish, "Sprite", GameConstants.sealIdlePose, 80, 64);
		seal.ridingSprite = Sprite(squish, "RidingSprite", GameConstants.sealCarPose, 80, 64, false);
		seal.gayBotSprite = Sprite(squish, "GaybotSprite", "gaybot", 200, 90, false);
		seal.gayBotJetAudio = Add<AudioSource>(s, "JetAudio");
		seal.gayBotJetAudio.clip = Clip("Sounds/gaybot_jet");
		seal.gayBotJetAudio.loop = true;

		seal.maxLightsPower = 26f;
		seal.minLightsPower = 8f;
		seal.baseLightsPower = 12f;
		seal.background = skyTexture;

		SealParticles particles = s.AddComponent<SealParticles>();
		GameObject fx = Obj("Particles", s);
		particles.smokeTrail = Particle(fx, "SmokeTrail");
		particles.flameTrail = Particle(fx, "FlameTrail");
		particles.flameBoost = Particle(fx, "FlameBoost");
		particles.rainbowTrail = Particle(fx, "RainbowTrail");
		particles.fightCloud = Particle(fx, "FightCloud");
		particles.portalTrail = Particle(fx, "PortalTrail");
		particles.gayBotJetStream = Particle(fx, "GaybotJetStream");
		particles.explosion1 = Particle(fx, "Explosion");

		// The boost beam cast straight down from the seal.
		GameObject lights = Obj("NorthernLights", s);
		castDownLights = lights.AddComponent<CastDownLights>();
		castDownLights.star = Obj("Star", lights, false);
		Sprite(castDownLights.star, "Sprite", "lights_star", 60, 60);
		castDownLights.beam = Obj("Beam", lights, false).AddComponent<UITexture>();
		castDownLights.beam.mainTexture = Resources.Load("lights_beam", typeof(Texture2D)) as Texture2D;
		castDownLights.tailParticles = Obj("Tail", lights, false);
		castDownLights.lightParticles = Add<ParticleSystem>(lights, "LightParticles");
		castDownLights.darkParticles = Add<ParticleSystem>(lights, "DarkParticles");
		castDownLights.colors = new Color[] { new Color(0.3f, 1f, 0.5f), new Color(0.3f, 0.8f, 1f), new Color(0.8f, 0.4f, 1f), new Color(1f, 0.5f, 0.7f) };
	}

	static SealParticleControls Particle(GameObject parent, string name)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<ParticleSystem>();
		return go.AddComponent<SealParticleControls>();
	}

	static void BuildBackgrounds()
	{
		// The main ground strip; its segments carry the ground art, the Ground box does the physics.
		GameObject segment = Kit.Prefab("GroundSegment");
		Sprite(segment, "Sprite", "ground_ice", 800, 200).transform.localPosition = new Vector3(400f, -100f, 0f);
		groundManager = Obj("GroundManager", world).AddComponent<BackgroundManager>();
		groundManager.isMainGroundManager = true;
		groundManager.landPrefab = segment;
		groundManager.landLength = 800f;
		groundManager.safeStartLength = 2400f;
		groundManager.obstacleFreeLength = 1800f;
		groundManager.startX = -800f;
		groundManager.lookAhead = 1500f;
		groundManager.keepBehind = 1200f;

		// Far hills repeated along the course.
		GameObject hills = Kit.Prefab("HillSegment");
		Sprite(hills, "Sprite", "bg_hills", 1200, 400).transform.localPosition = new Vector3(600f, 200f, 0f);
		BackgroundManager scenery = At(Obj("HillsManager", world), 0f, 0f).AddComponent<BackgroundManager>();
		scenery.landPrefab = hills;
		scenery.landLength = 1200f;
		scenery.startX = -1200f;
		scenery.lookAhead = 2400f;
		scenery.keepBehind = 2400f;

		// Parallax layers: mountains and clouds far behind, and the ocean line.
		Layer("Mountains", "bg_mountains", 0.7f, 0.6f, 8f, 400f, 2000, 500);
		Layer("Clouds", "bg_clouds", 0.85f, 0.8f, 10f, 1200f, 2500, 400);
		GameObject ocean = Layer("Ocean", null, 0.5f, 0.5f, 6f, -60f, 0, 0);
		OceanAnimation back = Obj("OceanBack", ocean).AddComponent<OceanAnimation>();
		back.baseWater = Sprite(back.gameObject, "Water", "ocean_back_01", 1500, 120);
		OceanAnimation front = Obj("OceanFront", ocean).AddComponent<OceanAnimation>();
		front.isFront = true;
		front.baseWater = Sprite(front.gameObject, "Water", "ocean_front_01", 1500, 120);
		for (int i = 0; i < 2; i++) {
			OceanFollow f = At(Obj(i == 0 ? "OceanBackNext" : "OceanFrontNext", ocean), 1500f, 0f).AddComponent<OceanFollow>();
			f.isFront = i == 1;
			f.sprite = Sprite(f.gameObject, "Water", "", 1500, 120);
		}
	}

	static GameObject Layer(string name, string spriteName, float fx, float fy, float wrap, float y, int w, int h)
	{
		GameObject go = At(Obj(name, world), 0f, y);
		ParallaxBackground p = go.AddComponent<ParallaxBackground>();
		p.factorX = fx;
		p.factorY = fy;
		p.wrapWidth = wrap;
		if (spriteName != null) Sprite(go, "Sprite", spriteName, w, h);
		return go;
	}

	static void BuildPoacherEnd()
	{
		GameObject go = Obj("PoacherEndSequence", world);
		poacherEndSequence = go.AddComponent<PoacherEndSequence>();
		// Its own panel, as NGUI draws a widget only under one: the poacher's sprites are seen.
		go.AddComponent<UIPanel>();
		poacherEndSequence.offset = new Vector3(-3f, 0f, 0f);
		poacherEndSequence.speed = 3f;
		poacherEndSequence.runAwaySpeed = 2f;
		poacherEndSequence.idlePose = "idle";
		foreach (string name in new[] { "TextureWithBag", "TextureNoBag" }) {
			UISprite s = Sprite(go, name, "", 120, 160, false);
			AnimateNoTimescaling a = s.gameObject.AddComponent<AnimateNoTimescaling>();
			a.sprite = s;
			a.prefix = name == "TextureWithBag" ? "poacher_bag_" : "poacher_run_";
			a.frames = new[] { "01", "02", "03", "04" };
			a.frameRate = 8f;
			a.looping = true;
		}
	}
}
