/*
 * Vibrates with the pattern {100, millis}, and only when the player enabled vibration and the
 * device has a vibrator.
 */
using UnityEngine;

public class MultiplatformVibrationManager {

	public static void Vibrate (int millis) {
		if (! PreferencesManager.PlayerDefinition.vibrate) {
			return;
		}

		long[] pattern = new long[] {100, millis};

		if(VibrationManager.HasVibrator()){
			VibrationManager.Vibrate(pattern, 0, 0);
		}
	}

}
