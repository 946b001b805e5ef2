/*
 * Performs one blocking NTP query on a worker thread and publishes the time through lock-guarded
 * properties that the main thread reads. Run resolves the server name, sends a 48-byte request
 * over UDP to the first address, and converts the reply's transmit timestamp to local time. Every
 * failure path sets both results to MinValue, so the caller's wait always ends.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class FetchTimeThread {
	private object locker = new object();
	private DateTime? _dateTime = null;
	private DateTime? _ncDateTime = null;
	private string ntpServer;

	public DateTime? result {
		get {
			lock (locker) {
				return _dateTime;
			}
		}
		set {
			lock (locker) {
				_dateTime = value;
			}
		}
	}

	public DateTime? nonClobberResult {
		get {
			lock (locker) {
				return _ncDateTime;
			}
		}
		set {
			lock (locker) {
				_ncDateTime = value;
			}
		}
	}

	public FetchTimeThread(string address) {
		this.result = null;
		this.ntpServer = address;
	}
	
	public void Run() {
		Debug.Log ("FetchTimeThread.Run() start");
		IPAddress[] addresses = null;
		try {
			IAsyncResult dnsLookup = Dns.BeginGetHostEntry(this.ntpServer, null, null);
			int i = 0;
			// Polls every 200 ms and gives up after the 16th poll, about 3.2 s.
			while (!dnsLookup.IsCompleted) {
				Thread.Sleep (200);
				i++;
				if (i > 15) {
					Debug.LogError ("FetchTimeThread.Run() stop TIMEOUT");
					this.result = DateTime.MinValue;
					this.nonClobberResult = DateTime.MinValue;
					return;
				}
			}
			IPHostEntry hostEntry = Dns.EndGetHostEntry(dnsLookup);
			addresses = hostEntry.AddressList;
		} catch (SocketException e) {
			Debug.LogError ("FetchTimeThread.Run() stop SOCKET EXCEPTION: " + e.ErrorCode);
			this.result = DateTime.MinValue;
			this.nonClobberResult = DateTime.MinValue;
			return;
		}

		if (addresses == null || addresses.Length == 0) {
			this.result = DateTime.MinValue;
			this.nonClobberResult = DateTime.MinValue;
			Debug.LogError ("FetchTimeThread.Run() stop NO ADDRESS");
			return;
		}

		// Only the first resolved address is tried.
		IPEndPoint ipEndPoint = new IPEndPoint(addresses[0], 123);
		Socket socket = new Socket(ipEndPoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
		byte[] ntpData = new byte[48];
		try {
			socket.Connect(ipEndPoint);
			ntpData[0] = 0x1B;
			for (int i = 1; i < 48; i++) {
				ntpData[i] = 0;
			}
			socket.Send(ntpData);
			// The reply overwrites the request buffer; no reply within 1.5 s raises
			// SocketException and ends in the catch.
			socket.ReceiveTimeout = 1500;
			socket.Receive(ntpData);
		} catch (SocketException e) {
			Debug.LogError ("FetchTimeThread.Run() stop SOCKET EXCEPTION: " + e.ErrorCode);
			socket.Close();
			this.result = DateTime.MinValue;
			this.nonClobberResult = DateTime.MinValue;
			return;
		}
		byte offsetTransmitTime = 40;
		ulong intPart = 0;
		ulong fractPart = 0;
		// Bytes are read big-endian: four for whole seconds since 1900, then four for the fraction
		// of a second.
		for (int i = 0; i <= 3; i++) {
			intPart = 256 * intPart + ntpData[offsetTransmitTime + i];
		}
		for (int i = 4; i <= 7; i++) {
			fractPart = 256 * fractPart + ntpData[offsetTransmitTime + i];
		}
		// The fraction is over 2^32; e.g. intPart 2 and fractPart 0x80000000 give 2000 + 500 =
		// 2500 ms.
		ulong milliseconds = intPart * 1000 + (fractPart * 1000 / 0x100000000L);
		socket.Close();
		
		TimeSpan timeSpan = TimeSpan.FromTicks((long) milliseconds * TimeSpan.TicksPerMillisecond);
		DateTime networkDateTime = new DateTime(1900, 1, 1);
		networkDateTime += timeSpan;
		// Adding the offset turns UTC into device-local time, which FetchTime compares against
		// DateTime.Now.
		TimeSpan offsetAmount = TimeZone.CurrentTimeZone.GetUtcOffset(networkDateTime);

		this.result = networkDateTime + offsetAmount;
		this.nonClobberResult = networkDateTime + offsetAmount;
		Debug.Log ("FetchTimeThread.Run() stop NORMAL");
	}
}
