using UnityEngine;

public static class InternetChecker {

	/// <summary>
	/// True when the device has any network, carrier data or local area.
	/// </summary>
	public static bool InternetAllowed() {
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
