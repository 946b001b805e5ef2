// Stand-in for the Yerdy analytics SDK: starts a session on first use and connects a frame later
// (raising YerdyCallbacks.YerdyConnected); it never has a message to show.
public static class Yerdy
{
	public static bool ShouldShowAnotherMessageAfterUserCancel = true;
	public static bool IsConnected { get; private set; }
	static bool started;

	internal static void Start()
	{
		if (started) return;
		started = true;
		SdkRunner.Log("Yerdy", "starting session");
		SdkRunner.Later(() => {
			IsConnected = true;
			SdkRunner.Log("Yerdy", "connected");
			YerdyCallbacks.RaiseConnected();
		});
	}

	public static bool IsMessageAvailable()
	{
		SdkRunner.Log("Yerdy", "IsMessageAvailable: no");
		return false;
	}

	public static void ShowMessage()
	{
		SdkRunner.Log("Yerdy", "ShowMessage: no message to show");
	}
}
