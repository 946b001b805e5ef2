// Stand-in for the Tapjoy offers SDK: connects, reports its currency balance a frame after it is asked and
// spends from it. The balance is a plain field (0 by default).
namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public delegate void OnGetCurrencyBalanceResponseHandler(string currencyName, int balance);
		public delegate void OnGetCurrencyBalanceResponseFailureHandler(string errorMessage);

		public static OnGetCurrencyBalanceResponseHandler OnGetCurrencyBalanceResponse;
		public static OnGetCurrencyBalanceResponseFailureHandler OnGetCurrencyBalanceResponseFailure;

		public static int balance = 0;
		public static string currencyName = "Coins";
		public static bool IsConnected { get; private set; }
		// Set by the scene's TapjoyRuntimeCallbacks when it wakes.
		public static TapjoyRuntimeCallbacks runtimeCallbacks;

		static void Log(string message) { SdkRunner.Log("Tapjoy", message); }

		public static void Connect()
		{
			Log("Connect");
			SdkRunner.Later(() => {
				IsConnected = true;
				string userId = runtimeCallbacks != null ? runtimeCallbacks.GetFyberUserId() : string.Empty;
				Log("connected, user id '" + userId + "'");
			});
		}

		public static void GetCurrencyBalance()
		{
			Log("GetCurrencyBalance");
			SdkRunner.Later(() => {
				if (!IsConnected) {
					Log("balance failed: not connected");
					if (OnGetCurrencyBalanceResponseFailure != null) OnGetCurrencyBalanceResponseFailure("Tapjoy is not connected");
					return;
				}
				Log("balance " + balance + " " + currencyName);
				if (OnGetCurrencyBalanceResponse != null) OnGetCurrencyBalanceResponse(currencyName, balance);
			});
		}

		public static void SpendCurrency(int amount)
		{
			if (amount > balance) {
				Log("SpendCurrency " + amount + " failed: balance is " + balance);
				return;
			}
			balance -= amount;
			Log("SpendCurrency " + amount + ", balance now " + balance);
		}
	}
}
