/*
 * Keeps one persistent instance that learns network time over NTP and stores only its offset from
 * the device clock. A coroutine runs the blocking lookup on a worker thread and polls it each
 * frame, and on success it records DateTime.Now minus the fetched time. Readers subtract that
 * offset from the current clock, so time keeps advancing without refetching. Fetches happen at
 * start and on each resume.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class FetchTime : MonoBehaviour {

	private const string TIME_SERVER = "pool.ntp.org";
	public string timeServer = TIME_SERVER;

	private TimeSpan? ntpError = null;
	private static FetchTime instance;
	private DateTime networkDateTime;
	private bool running = false;
	private const float THREAD_DEATH_TIMEOUT = 30.0f;

	public static FetchTime GetInstance() {
		return instance;
	}

	void Awake() {
		if (instance != null) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	// Use this for initialization
	void Start () {
		GetNetworkTime(timeServer);
	}

	void OnApplicationPause(bool paused) {
		if (!paused) {
			GetNetworkTime(timeServer);
		}
	}

	public bool TimeHasBeenFetched() {
		return DateTime.MinValue != GetNtpTime();
	}

	public void GetNetworkTime(string ntpServer = TIME_SERVER) {
		StartCoroutine(GetNetworkTimeInternal(ntpServer));
	}

	IEnumerator GetNetworkTimeInternal(string ntpServer) {
		// avoid reentrance
		if (running) {
			yield break;
		}
		running = true;

		// delay a few frames
		for (int i = 0; i < 5; i++) {
			yield return null;
		}

		FetchTimeThread threadObj = new FetchTimeThread(ntpServer);
		Thread thread = new Thread(threadObj.Run);
		float stop = Time.time + THREAD_DEATH_TIMEOUT;
		thread.Start ();

		// After 30 s of game time without a result the worker is aborted and a new fetch starts,
		// repeating until one answers.
		while (!threadObj.result.HasValue) {
			if (stop < Time.time) {
				SetToday (DateTime.MinValue);
				if (thread.IsAlive) {
					thread.Abort();
				}
				thread.Join();
				running = false;
				GetNetworkTime(ntpServer);
				yield break;
			}
			yield return null;
		}
		// A failed lookup also lands here as MinValue, which clears the offset; no retry follows
		// on that path.
		SetToday (threadObj.result.Value);

		running = false;
	}

	void SetToday(DateTime today) {
		if (DateTime.MinValue != today) {
			// E.g. Now 10:00:05 and fetched 10:00:00 give 5 s; at Now 10:10:05, GetNtpTime returns
			// 10:10:00.
			ntpError = DateTime.Now.Subtract(today);
		} else {
			ntpError = null;
		}
	}

	public DateTime GetNtpTime() {
		if (!ntpError.HasValue && gameObject.activeSelf) {
			return DateTime.MinValue;
		}
		return DateTime.Now.Subtract(ntpError.Value);
	}	
	
	public bool NtpAvailable() {
		if (!ntpError.HasValue && gameObject.activeSelf) {
			return false;
		}
		return true;
	}

	public DateTime GetNtpUtcTime() {
		if (!ntpError.HasValue && gameObject.activeSelf) {
			return DateTime.MinValue;
		}
		return DateTime.UtcNow.Subtract(ntpError.Value);
	}
}
