using ChartboostSDK;

/// <summary>
/// Sets up Chartboost for AdsManager. Interstitials are cached by AdsManager.PreloadAds; the
/// rewarded video that AdsManager may show as an interstitial is cached here.
/// </summary>
public class AdsChartboost {

	public AdsChartboost() {
		Chartboost.CreateWithAppId("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
		Chartboost.cacheRewardedVideo(CBLocation.Default);
	}

	/// <summary>
	/// Stops fetching new ads, for players who no longer see them.
	/// </summary>
	public void Disable() {
		Chartboost.setAutoCacheAds(false);
	}
}
