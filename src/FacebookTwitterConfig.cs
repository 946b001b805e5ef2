/// <summary>
/// Holds compile-time constant strings for social sharing: a promo image link, a store link, invite
/// and share text, and a Twitter API key and secret.
/// </summary>
public class FacebookTwitterConfig
{
	public const string imageUrl = "http://content.example/Ads/Droid_144.png";
	public const string gameUrl = "https://play.google.com/store/apps/details?id=com.example.babyseals";
	public const string inviteString = "Test invite string";
	public const string shareString = "Got it in, in USBSimulator2015!";

	public const string TWITTER_KEY = "YOUR_TWITTER_KEY";
	public const string TWITTER_SECRET = "YOUR_TWITTER_SECRET";
}
