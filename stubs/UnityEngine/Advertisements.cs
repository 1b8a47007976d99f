// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialised; a shown video reports Finished.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public enum DebugLevel { Debug = 8 }
		public static DebugLevel debugLevel;
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode) {
			isInitialized = true;
			Debug.Log("Unity Ads initialised: " + gameId + (testMode ? " (test mode)" : ""));
		}
		public static bool IsReady() { return isInitialized; }
		/// <summary>
		/// The zone is ignored, so every zone is ready once Initialize has run. Unity Ads checks
		/// the readiness of that placement.
		/// </summary>
		public static bool IsReady(string zone) { return isInitialized; }
		public static void Show() { Show(null, null); }
		public static void Show(string zone, ShowOptions options) {
			Debug.Log("Unity Ads: showing " + (zone ?? "the default zone") + ", finished");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
