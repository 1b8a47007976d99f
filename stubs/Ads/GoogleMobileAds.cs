// Stand-in for the Google Mobile Ads (AdMob) Unity plugin: interstitials load and "show" by logging.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public readonly bool ChildDirected;

		AdRequest(bool childDirected) {
			ChildDirected = childDirected;
		}

		public class Builder {
			bool childDirected;

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) {
				childDirected = tagForChildDirectedTreatment;
				return this;
			}

			public AdRequest Build() {
				return new AdRequest(childDirected);
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message { get; set; }
	}

	public class InterstitialAd {
		// Loading always succeeds here, so this is never raised.
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			// Loads at once here. The plugin loads over the network and reports the result later
			// through its events.
			loaded = true;
			Debug.Log("AdMob: interstitial " + adUnitId + " loaded (child-directed " + request.ChildDirected + ")");
		}

		public void Show() {
			if (!loaded) {
				Debug.Log("AdMob: interstitial " + adUnitId + " not loaded, nothing shown");
				return;
			}
			loaded = false;
			Debug.Log("AdMob: interstitial " + adUnitId + " shown");
		}
	}
}
