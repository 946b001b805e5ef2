// Stand-in for the Adobe mobile analytics helper: prints each state it is asked to track.
public static class ADBMobileHelper
{
	public static void TrackState(string state)
	{
		SdkRunner.Log("ADBMobile", "TrackState " + state);
	}
}
