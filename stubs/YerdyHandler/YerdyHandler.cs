// Stand-in for the Yerdy analytics wrapper: prints each event it is asked to log.
public class YerdyHandler
{
	static YerdyHandler instance;

	public static YerdyHandler Instance
	{
		get {
			if (instance == null) {
				instance = new YerdyHandler();
				Yerdy.Start();
			}
			return instance;
		}
	}

	static void Log(string message) { SdkRunner.Log("Yerdy", message); }

	public void EarnCurrency(int amount) { Log("EarnCurrency " + amount); }
	public void LogAdRequest(string network) { Log("LogAdRequest " + network); }
	public void LogAdFill(string network) { Log("LogAdFill " + network); }
	public void LogFeature(string feature) { Log("LogFeature " + feature); }
	public void MakeItemPurchase(string item, int price) { Log("MakeItemPurchase " + item + " for " + price); }
}
