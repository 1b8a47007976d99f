// Stand-in for Unity's player services (UnityEngine): Application, Screen, Time, Input, Debug, PlayerPrefs
// (a real store kept in a file), Resources (the game's Resources folder; blank placeholders for missing art)
// and WWW (no network is reached).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13 }

	public static class Application {
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName = "";
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static float GetStreamProgressForLevel(string name) { return 1f; }
		public static float GetStreamProgressForLevel(int index) { return 1f; }
		public static void OpenURL(string url) { Console.WriteLine("Opening URL: " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Time {
		/// <summary>The host's fixed frame: 50 frames a second.</summary>
		public const float step = 0.02f;
		public static float time { get; private set; }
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
		public static Touch[] touches { get { return new Touch[0]; } }
		public static int touchCount { get { return 0; } }
		public static Vector3 mousePosition { get { return new Vector3(GUI.pointX, Screen.height - GUI.pointY, 0f); } }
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
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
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
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) {
			string value;
			return Read().TryGetValue(key, out value) ? value : defaultValue;
		}
		public static void SetString(string key, string value) {
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
		}
		public static void Save() { }
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
		public override string ToString() { return text; }
	}

	public static class Resources {
		/// <summary>The game's Resources folder, copied beside the build.</summary>
		private static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type) {
			string dir = Path.GetDirectoryName(Path.Combine(Folder, path));
			foreach (string file in Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0]) {
				if (type.IsAssignableFrom(typeof(TextAsset)) && (file.EndsWith(".xml") || file.EndsWith(".txt") || file.EndsWith(".json"))) {
					return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
				}
			}
			return Placeholder(type == typeof(Object) ? typeof(GameObject) : type, path.Substring(path.LastIndexOf('/') + 1));
		}
		public static Object[] LoadAll(string path) { return new Object[0]; }
		public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
		public static Object[] LoadAll(string path, Type type) { return (Object[])Array.CreateInstance(type, 0); }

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
			} else if (!typeof(Component).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null) {
				o = (Object)Activator.CreateInstance(type);
			} else {
				return null;
			}
			o.name = name;
			return o;
		}
	}

	public class WWW : IDisposable {
		public string url { get; private set; }
		public WWW(string url) {
			this.url = url;
			Debug.Log("WWW " + url + ": no network is reached here");
		}
		public bool isDone { get { return true; } }
		public string error { get { return "Cannot resolve destination host"; } }
		public string text { get { return ""; } }
		public byte[] bytes { get { return new byte[0]; } }
		public void Dispose() { }
	}
}
