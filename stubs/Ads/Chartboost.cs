// Stand-in for the Chartboost Unity SDK: interstitials and rewarded videos cache and "show" by logging.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK {

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;

		CBLocation(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public static class Chartboost {
		static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
		static readonly HashSet<CBLocation> rewardedVideos = new HashSet<CBLocation>();
		// On by default, as in the SDK: a shown ad is cached again at once.
		static bool autoCacheAds = true;

		public static void CreateWithAppId(string appId, string appSignature) {
			Debug.Log("Chartboost: started with app id " + appId);
		}

		public static void setAutoCacheAds(bool autoCacheAds) {
			Chartboost.autoCacheAds = autoCacheAds;
			Debug.Log("Chartboost: auto caching " + (autoCacheAds ? "on" : "off"));
		}

		/// <summary>
		/// Cached at once, with no fetch or delegate event here. The SDK caches over the network
		/// and reports later.
		/// </summary>
		public static void cacheInterstitial(CBLocation location) {
			interstitials.Add(location);
			Debug.Log("Chartboost: interstitial cached at " + location);
		}

		public static bool hasInterstitial(CBLocation location) {
			return interstitials.Contains(location);
		}

		public static void showInterstitial(CBLocation location) {
			Debug.Log(Show(interstitials, location) ? "Chartboost: interstitial shown at " + location : "Chartboost: no interstitial cached at " + location);
		}

		public static void cacheRewardedVideo(CBLocation location) {
			rewardedVideos.Add(location);
			Debug.Log("Chartboost: rewarded video cached at " + location);
		}

		public static bool hasRewardedVideo(CBLocation location) {
			return rewardedVideos.Contains(location);
		}

		public static void showRewardedVideo(CBLocation location) {
			Debug.Log(Show(rewardedVideos, location) ? "Chartboost: rewarded video shown at " + location : "Chartboost: no rewarded video cached at " + location);
		}

		static bool Show(HashSet<CBLocation> cached, CBLocation location) {
			if (!cached.Contains(location)) {
				return false;
			}
			if (!autoCacheAds) {
				cached.Remove(location);
			}
			return true;
		}
	}
}
