// The start: builds the scene, runs frames paced to the clock, takes commands from standard input
// and prints the visible widgets. It does the engine's part and no more.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		PlayerPrefs.filePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "game.playerprefs";
		Load();

		BlockingCollection<string> commands = new BlockingCollection<string>();
		Thread reader = new Thread(() => {
			string line;
			while ((line = Console.In.ReadLine()) != null) {
				commands.Add(line);
			}
			commands.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();

		while (!Engine.quitRequested) {
			string line;
			if (commands.TryTake(out line)) {
				Run(line.Trim());
			} else if (commands.IsCompleted) {
				Application.Quit();
			} else {
				Engine.RunFor(1f / 60f);
			}
		}
		PlayerPrefs.Save();
		Console.Out.Flush();
		Environment.Exit(0);
	}

	/// <summary>Builds the scene and wakes it. A test may call it (and Run) to host the game in its own process.</summary>
	public static void Load()
	{
		Engine.deviceSettings["getAppVersion"] = "1.0";
		Engine.deviceSettings["getAppID"] = "launchgame";
		Engine.deviceSettings["getLanguage"] = "en";
		Engine.deviceSettings["getCountry"] = "US";
		Engine.deviceSettings["ACTION_SEND"] = "android.intent.action.SEND";
		Engine.deviceSettings["EXTRA_SUBJECT"] = "android.intent.extra.SUBJECT";
		Engine.deviceSettings["EXTRA_TEXT"] = "android.intent.extra.TEXT";

		Engine.BeginLoad();
		SceneWorld.Build();
		SceneUI.Build();
		SceneWorld.Link();
		SceneUI.Link();
		Kit.Activate();
		// Input comes once the scene has settled: every Start runs in the first frame, and the
		// panel manager hides its hidden panels in the next.
		Engine.Frame();
		Engine.Frame();
	}

	public static void Run(string line)
	{
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) {
			return;
		}
		Console.WriteLine("> " + line);
		try {
			switch (words[0]) {
			case "send":
				// A button's click: a message with no argument to a script on the UI.
				GameObject target = Target(words[1]);
				if (words.Length != 3) {
					Console.WriteLine("bad command: " + line + " (send takes an object and a method, no argument)");
				} else if (target == null) {
					Console.WriteLine("no active object " + words[1]);
				} else if (target.GetComponentInParent<UIPanel>() == null && target.GetComponentInChildren<UIPanel>() == null) {
					Console.WriteLine("not a UI object " + words[1] + ": send reaches only what the buttons do");
				} else {
					target.SendMessage(words[2]);
				}
				break;
			case "key": Engine.KeyPress(Key(words[1])); break;
			case "hold": Engine.KeyHold(Key(words[1])); break;
			case "up": Engine.KeyRelease(Key(words[1])); break;
			case "swipe": Engine.Swipe(new Vector2(Number(words[1]), Number(words[2]))); break;
			case "pause": Engine.ApplicationPause(true); break;
			case "resume": Engine.ApplicationPause(false); break;
			case "wait": Engine.RunFor(Number(words[1])); return;
			case "screen": PrintScreen(); return;
			case "quit": Application.Quit(); return;
			default: Console.WriteLine("unknown command " + words[0]); return;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			Console.WriteLine("bad command: " + line);
		}
		Engine.Frame();
	}

	/// <summary>An active object by name or path; "name#n" is the n-th active object of that name (the store's rows share one).</summary>
	static GameObject Target(string name)
	{
		int hash = name.LastIndexOf('#'), n;
		if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out n)) {
			return GameObject.Find(name);
		}
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
			if (go.name == name.Substring(0, hash) && --n == 0) {
				return go;
			}
		}
		return null;
	}

	static KeyCode Key(string name)
	{
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>Each active panel, with the active labels (text) and sprites (name) that it draws.</summary>
	static void PrintScreen()
	{
		Console.WriteLine("--- screen ---");
		foreach (UIPanel panel in UnityEngine.Object.FindObjectsOfType(typeof(UIPanel))) {
			// A panel slid a whole screen away (an event display after its slide out) is not seen.
			Vector3 at = panel.transform.localPosition;
			if (!panel.enabled || panel.alpha <= 0.01f || Mathf.Abs(at.x) >= 2000f || Mathf.Abs(at.y) >= 1500f) {
				continue;
			}
			string header = "[" + panel.name + "]";
			foreach (UIWidget widget in panel.GetComponentsInChildren<UIWidget>()) {
				if (!widget.enabled || widget.alpha <= 0.01f || widget.GetComponentInParent<UIPanel>() != panel) {
					continue;
				}
				UILabel label = widget as UILabel;
				UISprite sprite = widget as UISprite;
				string line = null;
				if (label != null && !string.IsNullOrEmpty(label.text)) {
					line = "  " + label.name + ": " + label.text.Replace("\n", " / ");
				} else if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) {
					line = "  " + sprite.name + " <" + sprite.spriteName + ">";
				}
				if (line != null) {
					if (header != null) {
						Console.WriteLine(header);
						header = null;
					}
					Console.WriteLine(line);
				}
			}
		}
		Console.WriteLine("--- end ---");
	}
}
