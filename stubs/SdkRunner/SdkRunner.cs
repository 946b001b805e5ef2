// Stand-in helper for the SDK stand-ins: what a native SDK does on its own thread and hands back to the
// game a frame later. A hidden GameObject, made on first use, runs the queued callbacks in its Update.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class SdkRunner : MonoBehaviour
{
	static SdkRunner runner;
	readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();

	// Runs the action after the given number of frames (1: the next frame).
	public static void Later(Action action, int frames = 1)
	{
		if (runner == null) {
			GameObject go = new GameObject("SdkRunner");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<SdkRunner>();
		}
		runner.queue.Add(new KeyValuePair<int, Action>(frames, action));
	}

	public static void Log(string sdk, string message)
	{
		Debug.Log("[" + sdk + "] " + message);
	}

	void Update()
	{
		List<KeyValuePair<int, Action>> items = new List<KeyValuePair<int, Action>>(queue);
		queue.Clear();
		foreach (KeyValuePair<int, Action> item in items) {
			if (item.Key > 1) {
				queue.Add(new KeyValuePair<int, Action>(item.Key - 1, item.Value));
				continue;
			}
			try {
				item.Value();
			} catch (Exception e) {
				Debug.LogError(e.ToString());
			}
		}
	}
}
