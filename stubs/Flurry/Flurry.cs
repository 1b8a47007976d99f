// Stand-in for the Flurry Analytics Unity plugin: sessions and events are logged, nothing is sent.
// LogEvent returns nothing here: its real result type, Analytics.EventRecordStatus, is declared in the game's
// own code (src/Analytics/ServerEnums.cs), which this assembly cannot see.
using System.Collections.Generic;
using UnityEngine;

namespace Analytics {

	public class Flurry {
		static Flurry instance;

		public static Flurry Instance {
			get {
				if (instance == null) {
					instance = new Flurry();
				}
				return instance;
			}
		}

		public void StartSession(string apiKeyIOS, string apiKeyAndroid) {
			Debug.Log("Flurry: session started (Android key " + apiKeyAndroid + ")");
		}

		public void LogEvent(string eventName, Dictionary<string, string> parameters) {
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<string, string> pair in parameters) {
				pairs.Add(pair.Key + "=" + pair.Value);
			}
			Debug.Log("Flurry: event " + eventName + " {" + string.Join(", ", pairs) + "}");
		}
	}
}
