// Stand-in for the Android local notifications and vibration plugin: what it is given is logged.
using System;
using UnityEngine;

public class Notification {
	readonly string title;
	readonly string text;
	long[] vibratePattern;
	Color32 lightsColor;
	int lightsOnMs;
	int lightsOffMs;
	bool sticky;

	public Notification(string title, string text) {
		this.title = title;
		this.text = text;
	}

	public void SetVibrate(long[] pattern) {
		vibratePattern = pattern;
	}

	public void SetLights(Color32 color, int onMs, int offMs) {
		lightsColor = color;
		lightsOnMs = onMs;
		lightsOffMs = offMs;
	}

	public void SetSticky(bool sticky) {
		this.sticky = sticky;
	}

	public override string ToString() {
		return "\"" + title + "\" \"" + text + "\" vibrate [" + (vibratePattern == null ? "" : string.Join(", ", vibratePattern))
			+ "] lights " + lightsColor.r + "," + lightsColor.g + "," + lightsColor.b + "," + lightsColor.a + " " + lightsOnMs + "/" + lightsOffMs + " ms"
			+ (sticky ? " sticky" : "");
	}
}

public static class NotificationManager {

	public static void ShowNotification(int id, Notification notification, DateTime time, long repeatInterval) {
		Debug.Log("Notification " + id + " at " + time.ToString("yyyy-MM-dd HH:mm:ss") + (repeatInterval > 0 ? " every " + repeatInterval + " ms" : "") + ": " + notification);
	}
}

public static class VibrationManager {

	public static bool HasVibrator() {
		// Always true here. The plugin asks the device, which may have no vibrator.
		return true;
	}

	public static void Vibrate(long[] pattern, int repeat, int id) {
		Debug.Log("Vibrate [" + string.Join(", ", pattern) + "] repeat " + repeat);
	}
}
