// Stand-in for the Yerdy analytics SDK's callbacks. Subscribing starts the session, as the SDK starts
// with the game; YerdyConnected is raised once, when it has connected.
using System;

public static class YerdyCallbacks
{
	static Action connected;

	public static event Action YerdyConnected
	{
		add { connected += value; Yerdy.Start(); }
		remove { connected -= value; }
	}

	internal static void RaiseConnected()
	{
		if (connected != null) connected();
	}
}
