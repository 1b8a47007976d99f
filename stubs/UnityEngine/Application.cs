// Stand-in for Unity's player services (UnityEngine): Application, Screen, Time, Input, Debug, PlayerPrefs
// (a real store kept in a file), Resources (the game's Resources folder; blank placeholders for missing art)
// and WWW (no network is reached).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public enum SystemLanguage { English }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum KeyCode { Escape = 27 }

	public static class Application {
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName = "";
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static float GetStreamProgressForLevel(string name) { return 1f; }
		public static void OpenURL(string url) { Console.WriteLine("Opening URL: " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen {
		/// <summary>
		/// The screen is always 800 by 480, unlike Unity, which reports the real display size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Time {
		/// <summary>The host's fixed frame: 50 frames a second.</summary>
		public const float step = 0.02f;
		public static float time { get; private set; }
		/// <summary>
		/// Every frame lasts exactly one fixed step scaled by timeScale, so deltaTime never varies
		/// as Unity's does.
		/// </summary>
		public static float deltaTime { get { return step * timeScale; } }
		public static float fixedDeltaTime = step;
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }
		internal static float timeSinceLevelLoadStart;
		public static float timeSinceLevelLoad { get { return time - timeSinceLevelLoadStart; } }

		internal static void Advance() {
			frameCount++;
			time += step * timeScale;
			realtimeSinceStartup += step;
		}
		internal static void Reset() {
			time = 0f;
			realtimeSinceStartup = 0f;
			frameCount = 0;
			timeScale = 1f;
			timeSinceLevelLoadStart = 0f;
		}
	}

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		private static bool escape;
		private static bool escapeThisFrame;
		/// <summary>
		/// No touches or mouse buttons ever arrive. The only input is Escape from PressEscape,
		/// which GetKeyDown sees for one frame.
		/// </summary>
		public static Touch[] touches { get { return new Touch[0]; } }
		public static int touchCount { get { return 0; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escapeThisFrame; }

		/// <summary>The host's "back": Escape is down for the next frame.</summary>
		public static void PressEscape() { escape = true; }
		internal static void BeginFrame() { escapeThisFrame = escape; escape = false; }
		internal static void Reset() { escape = false; escapeThisFrame = false; }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	/// <summary>Kept in a file: PLAYERPREFS_FILE names it, else playerprefs.json in the current folder.</summary>
	public static class PlayerPrefs {
		private static string FilePath {
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.json"); }
		}
		private static Dictionary<string, string> Read() {
			string path = FilePath;
			if (!File.Exists(path) || new FileInfo(path).Length == 0) return new Dictionary<string, string>();
			return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
		}
		/// <summary>
		/// Every get reads the whole file and every SetString rewrites it at once, whereas Unity
		/// holds prefs in memory and writes them on Save or quit.
		/// </summary>
		public static string GetString(string key, string defaultValue) {
			string value;
			return Read().TryGetValue(key, out value) ? value : defaultValue;
		}
		public static void SetString(string key, string value) {
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		/// <summary>The game's Resources folder, copied beside the build.</summary>
		private static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type) {
			string dir = Path.GetDirectoryName(Path.Combine(Folder, path));
			foreach (string file in Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0]) {
				if (type.IsAssignableFrom(typeof(TextAsset)) && (file.EndsWith(".xml") || file.EndsWith(".txt") || file.EndsWith(".json"))) {
					return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
				}
			}
			// A missing asset never gives null here; a blank placeholder comes back instead,
			// unlike Unity's Resources.Load, which returns null.
			return Placeholder(type, path.Substring(path.LastIndexOf('/') + 1));
		}
		public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

		internal static bool IsAsset(Type type) {
			return type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null;
		}

		/// <summary>A blank asset of the asked type named after the path's last part: missing art is not drawn.</summary>
		internal static Object Placeholder(Type type, string name) {
			Object o;
			if (type == typeof(GameObject)) {
				o = new GameObject(name, false);
			} else if (type == typeof(Texture2D) || type == typeof(Texture)) {
				o = new Texture2D(1, 1);
			} else {
				o = (Object)Activator.CreateInstance(type);
			}
			o.name = name;
			return o;
		}
	}

	public class WWW {
		public WWW(string url) {
			Debug.Log("WWW " + url + ": no network is reached here");
		}
		public string text { get { return ""; } }
	}
}
