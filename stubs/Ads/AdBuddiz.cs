// Stand-in for the AdBuddiz Unity plugin: ads cache and "show" by logging; a shown rewarded video completes.
using System;
using UnityEngine;

public static class AdBuddizBinding {
	static bool adsCached;

	public static void SetAndroidPublisherKey(string publisherKey) {
		Debug.Log("AdBuddiz: publisher key " + publisherKey);
	}

	public static void SetTestModeActive() {
		Debug.Log("AdBuddiz: test mode on");
	}

	public static void CacheAds() {
		adsCached = true;
		Debug.Log("AdBuddiz: ads cached");
	}

	public static void ShowAd() {
		Debug.Log(adsCached ? "AdBuddiz: ad shown" : "AdBuddiz: no ad cached, nothing shown");
	}

	public static class RewardedVideo {
		static bool fetched;

		public static void Fetch() {
			fetched = true;
			Debug.Log("AdBuddiz: rewarded video fetched");
		}

		public static bool IsReadyToShow() {
			return fetched;
		}

		public static void Show() {
			if (!fetched) {
				Debug.Log("AdBuddiz: no rewarded video fetched, nothing shown");
				return;
			}
			fetched = false;
			Debug.Log("AdBuddiz: rewarded video shown and watched to the end");
			// didComplete fires inside Show, before it returns. The real plugin raises it only
			// after the player watches the video.
			AdBuddizRewardedVideoManager.Complete();
		}
	}
}

public static class AdBuddizRewardedVideoManager {
	public static event Action didComplete;

	internal static void Complete() {
		if (didComplete != null) {
			didComplete();
		}
	}
}
