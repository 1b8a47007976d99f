/// <summary>
/// Game settings kept in PlayerPrefs by PreferencesManager. The defaults below are the settings
/// used, since nothing else sets them.
/// </summary>
public class Configuration {

	/// <summary>
	/// An interstitial is shown on every AdsCount-th ad counter. Must not be zero.
	/// </summary>
	public int AdsCount = 5;

	// Interstitial slots out of 10 per provider, filled in this order. The others fill all 10, so
	// AdMob has none: its interstitial is shown as the Chartboost fallback.
	public int AdsUnity = 4;
	public int AdsChartboost = 2;
	public int AdsChartboostRewarded = 2;
	public int AdsAdbuddiz = 2;
	public int AdsAdmob = 0;

	// Rewarded video slots out of 10.
	public int RewardedUnity = 7;
	public int RewardedAdbuddiz = 3;

	/// <summary>
	/// Player level from which matchmaking puts the player in the upper bracket.
	/// </summary>
	public int MinLevel = 5;

	public int LatestVersion = ConfigurationScript.VERSION;

	/// <summary>
	/// Coins paid for a watched rewarded video.
	/// </summary>
	public int AdReward = 20;
}
