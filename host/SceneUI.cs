// The scene's UI, built in code with the inspector values the scene file would hold: the panels that
// PanelManager switches (main menu, settings, stats, store, game over, controls, HUD), the pause menu,
// the dialog, the special-event displays, the max power banner, the screen wipe and the splash, and
// the store's row prefabs. A button is the label that names it; its click is a `send` to the script.
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneUI
{
	// What the world side and the start may reference.
	public static GameObject uiRoot;
	public static PanelManager panelManager;
	public static BabySealMainMenu mainMenu;
	public static Settings settings;
	public static StatsHUD stats;
	public static StoreHUD store;
	public static GameOverHUD gameOver;
	public static BabySealControls controls;
	public static BabySealHud hud;
	public static PauseMenu pauseMenu;
	public static Dialog dialog;
	public static AddisonSpecialEvent addison;
	public static CradSpecialEvent crad;
	public static OctoberSpecialEvent october;
	public static TweenPosition maxPowerTween;
	public static NorthernLightsFlasher northernLightsFlasher;
	public static ScreenWipe screenWipe;
	public static Splash splash;

	static readonly List<PanelTransition> panels = new List<PanelTransition>();

	public static void Build()
	{
		BuildRows();
		BuildWipe();
		BuildDialog();
		uiRoot = Obj("UIRoot");
		panelManager = uiRoot.AddComponent<PanelManager>();
		BuildMainMenu();
		BuildSettings();
		BuildStats();
		BuildStore();
		BuildControls();
		BuildHud();
		BuildGameOver();
		panelManager.panels = new List<PanelTransition>(panels);
		BuildPause();
		BuildEvents();
		BuildSplash();
	}

	/// <summary>
	/// The scene's own hookup: the splash fades by itself once the scene runs (its tween is enabled),
	/// and the tween's finish hides the splash, brings up the main menu (held hidden behind the
	/// splash) and tries the first-launch intro video.
	/// </summary>
	public static void Link()
	{
		splash.tween.onFinished = () => {
			splash.OnComplete();
			controls.ShowMenu();
			SceneWorld.videos.TryIntroVideo();
		};
	}

	// ---- tools ----

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		return Kit.Obj(name, parent, active);
	}

	static GameObject At(GameObject go, float x, float y)
	{
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	static UILabel Label(GameObject parent, string name, string text, float x = 0f, float y = 0f, bool active = true)
	{
		UILabel l = Kit.Label(parent, name, text, active);
		At(l.gameObject, x, y);
		return l;
	}

	/// <summary>A button: its caption; the click is a message to the panel's script.</summary>
	static GameObject Button(GameObject parent, string name, string caption, float x = 0f, float y = 0f, bool active = true)
	{
		return Label(parent, name, caption, x, y, active).gameObject;
	}

	static UISprite Sprite(GameObject parent, string name, string spriteName, float x = 0f, float y = 0f, bool active = true)
	{
		UISprite s = Kit.Sprite(parent, name, spriteName, active);
		At(s.gameObject, x, y);
		return s;
	}

	static UITexture Texture(GameObject parent, string name, int w, int h, float x = 0f, float y = 0f)
	{
		UITexture t = At(Obj(name, parent), x, y).AddComponent<UITexture>();
		t.width = w;
		t.height = h;
		return t;
	}

	static GameObject Group(GameObject parent, string name, float x = 0f, float y = 0f, bool active = true)
	{
		return At(Obj(name, parent, active), x, y);
	}

	// Tweens are held disabled, as a scene holds the ones that scripts play, so they do not play on
	// their own when their object wakes.
	static T Tween<T>(GameObject go, float duration, float delay = 0f, UITweener.Style style = UITweener.Style.Once) where T : UITweener
	{
		T t = go.AddComponent<T>();
		t.duration = duration;
		t.delay = delay;
		t.style = style;
		t.enabled = false;
		return t;
	}

	static TweenPosition Slide(GameObject go, Vector3 from, Vector3 to, float duration, float delay = 0f)
	{
		TweenPosition t = Tween<TweenPosition>(go, duration, delay);
		t.from = from;
		t.to = to;
		return t;
	}

	/// <summary>A slide in from `offset` away to where the object stands.</summary>
	static TweenPosition SlideIn(GameObject go, Vector3 offset, float duration, float delay = 0f)
	{
		Vector3 at = go.transform.localPosition;
		return Slide(go, at + offset, at, duration, delay);
	}

	static TweenScale Scale(GameObject go, float from, float to, float duration, UITweener.Style style = UITweener.Style.Once)
	{
		TweenScale t = Tween<TweenScale>(go, duration, 0f, style);
		t.from = new Vector3(from, from, 1f);
		t.to = new Vector3(to, to, 1f);
		return t;
	}

	static TweenAlpha Fade(GameObject go, float from, float to, float duration, float delay = 0f)
	{
		TweenAlpha t = Tween<TweenAlpha>(go, duration, delay);
		t.from = from;
		t.to = to;
		return t;
	}

	/// <summary>
	/// A panel PanelManager switches: UIPanel and PanelTransition, with a fade in unless the caller
	/// gives its own tweens.
	/// </summary>
	static GameObject Screen(string name, PanelType type, bool hideOnAwake, out PanelTransition transition, bool fade = true)
	{
		GameObject go = Obj(name, uiRoot);
		go.AddComponent<UIPanel>();
		transition = go.AddComponent<PanelTransition>();
		transition.panelType = type;
		transition.hideOnAwake = hideOnAwake;
		transition.tweens = fade ? new UITweener[] { Fade(go, 0f, 1f, 0.25f) } : new UITweener[0];
		panels.Add(transition);
		return go;
	}

	static T Sliding<T>(GameObject parent, string name, float x, float y, Vector3 offset) where T : SlidingPanel
	{
		GameObject go = Group(parent, name, x, y, false);
		T panel = go.AddComponent<T>();
		panel.showTween = SlideIn(go, offset, 0.4f);
		panel.disableOnHide = true;
		return panel;
	}

	static ChallengePanel Challenge(GameObject parent, float x, float y)
	{
		ChallengePanel c = Sliding<ChallengePanel>(parent, "Challenge", x, y, new Vector3(0f, -600f, 0f));
		Label(c.gameObject, "ChallengeTitle", "CHALLENGE", 0f, 80f);
		c.challengeIcon = Sprite(c.gameObject, "Icon", GameConstants.SPRITE_Lock, -300f, 0f);
		c.challengeDescription = Label(c.gameObject, "Description", "", 0f, 0f);
		c.challengeProgress = Label(c.gameObject, "Progress", "", 300f, 0f);
		return c;
	}

	static UISprite[] Pips(GameObject parent, float x, float y, bool active)
	{
		GameObject pips = Group(parent, "Pips", x, y);
		UISprite[] sprites = new UISprite[5];
		for (int i = 0; i < sprites.Length; i++) {
			sprites[i] = Sprite(pips, "Pip" + (i + 1), "upgrade_pip", i * 40f, 0f, active);
		}
		return sprites;
	}
}
