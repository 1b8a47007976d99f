// The host: does Unity's part of running the game. It holds the scene table, loads the first scene, runs
// frames, prints the GUI of the last pass as text and reads typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Maps each scene name to a builder that creates its objects. Menu gets five objects. The
/// multiplayer and friend loading screens add a PhotonView beside their script. All four gameplay
/// levels and Tutorial1 build the same GameplayInitializer object.
/// </summary>
public static class Scenes {
	/// <summary>The game's scenes: the objects and scripts each one holds.</summary>
	private static readonly Dictionary<string, Action> table = new Dictionary<string, Action> {
		{ "Menu", () => {
			Engine.SceneObject("Styles", typeof(Styles));
			Engine.SceneObject("Images", typeof(Images));
			Engine.SceneObject("Menu", typeof(Menu));
			Engine.SceneObject("RoomsChecker", typeof(RoomsChecker));
			Engine.SceneObject("SoundsGameplay", typeof(SoundsScript));
		} },
		{ "LoadingScreen", () => Engine.SceneObject("LoadingLevelScript", typeof(LoadingLevelScript)) },
		{ "LoadingScreenSingleplayer", () => Engine.SceneObject("LoadingScreenSingleplayerScript", typeof(LoadingScreenSingleplayerScript)) },
		{ "LoadingScreenChallenges", () => Engine.SceneObject("LoadingScreenChallengesScript", typeof(LoadingScreenChallengesScript)) },
		{ "LoadingScreenTutorial", () => Engine.SceneObject("LoadingScreenTutorialScript", typeof(LoadingScreenTutorialScript)) },
		{ "LoadingScreenMultiplayer", () => Engine.SceneObject("LoadingScreenMultiplayerScript", typeof(LoadingScreenMultiplayerScript), typeof(PhotonView)) },
		{ "LoadingScreenFriend", () => Engine.SceneObject("LoadingScreenFriendScript", typeof(LoadingScreenFriendScript), typeof(PhotonView)) },
		{ "GamePlayLevel1", () => Engine.SceneObject("GameplayInitializer", typeof(GameplayInitializer)) },
		{ "GamePlayLevel2", () => Engine.SceneObject("GameplayInitializer", typeof(GameplayInitializer)) },
		{ "GamePlayLevel3", () => Engine.SceneObject("GameplayInitializer", typeof(GameplayInitializer)) },
		{ "GamePlayLevel4", () => Engine.SceneObject("GameplayInitializer", typeof(GameplayInitializer)) },
		{ "Tutorial1", () => Engine.SceneObject("GameplayInitializer", typeof(GameplayInitializer)) },
	};

	/// <summary>
	/// Start hands this method to Engine.SceneBuilder. A name missing from the table only prints a
	/// note, so "GamePlayLevel5", for example, loads with no objects.
	/// </summary>
	public static void Build(string name) {
		Action build;
		if (table.TryGetValue(name, out build)) build();
		else Console.WriteLine("Scene " + name + " is not in the scene table: it loads empty");
	}

	/// <summary>A fresh start of the game on the named scene, run until its first GUI pass.</summary>
	public static void Start(string name) {
		Engine.Reset();
		Engine.SceneBuilder = Build;
		Engine.LoadScene(name);
		// Main prints Commands.Screen as soon as this returns, so this tenth of a second of frames
		// is what gives the first screen its controls.
		Engine.RunSeconds(0.1f);
	}
}

public static class Commands {
	/// <summary>Runs one typed command and the frames after it; false when the game should end.</summary>
	public static bool Run(string line) {
		// Splits into at most three parts, so text after the second word keeps its spaces: "type 2
		// hello world" gives type, 2 and "hello world". A blank line gives no parts and does
		// nothing.
		string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return true;
		int n;
		switch (parts[0]) {
			case "quit":
				return false;
			case "back":
				Input.PressEscape();
				break;
			case "wait":
				// Returns right after its own run, so wait skips the 0.1 s below. The invariant
				// culture makes "wait 2.5" mean two and a half seconds on any locale, and a
				// missing number throws.
				Engine.RunSeconds(float.Parse(parts[1], CultureInfo.InvariantCulture));
				return !Engine.QuitRequested;
			case "type":
				// With no text, as in "type 3", control 3 gets an empty string.
				GUI.Type(int.Parse(parts[1]), parts.Length > 2 ? parts[2] : "");
				break;
			case "point":
				GUI.Point(float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
				break;
			default:
				// Any other word prints the help and runs no frames.
				if (!int.TryParse(parts[0], out n)) {
					Console.WriteLine("Commands: N, type N TEXT, point X Y, back, wait S, quit");
					return true;
				}
				GUI.Click(n);
				break;
		}
		// Clicks, typing, pointing and back all get 0.1 s of frames, so the game reacts before the
		// screen is printed.
		Engine.RunSeconds(0.1f);
		return !Engine.QuitRequested;
	}

	public static string Screen() {
		List<string> lines = new List<string> { "Scene: " + Application.loadedLevelName };
		if (ScreenManager.Args != null) lines.Add("Args: " + string.Join(", ", ScreenManager.Args.Select(a => a == null ? "null" : a.ToString())));
		for (int i = 0; i < GUI.LastPass.Count; i++) {
			GUI.Control c = GUI.LastPass[i];
			// Only clickable controls show their index, the number typed to click them. The others
			// get a blank, so the shown numbers skip: 0 and 2 when control 1 is not clickable.
			lines.Add((c.Clickable ? i.ToString() : " ") + " [" + c.Kind + "] " + c.Text + (c.State != null ? " (" + c.State + ")" : "") + (c.Off ? " (off)" : ""));
		}
		return string.Join(Environment.NewLine, lines);
	}
}

public static class Program {
	public static void Main(string[] args) {
		Scenes.Start(args.Length > 0 ? args[0] : "Menu");
		Console.WriteLine(Commands.Screen());
		string line;
		// Also stops when ReadLine gives null, as at the end of piped input.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			bool goOn = Commands.Run(line);
			// Printed before the break, so even quit shows the final screen.
			Console.WriteLine(Commands.Screen());
			if (!goOn) break;
		}
	}
}
