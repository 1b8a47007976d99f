using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state, as one Unity player does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game from a clean PlayerPrefs file of its own.</summary>
public abstract class GameTest : IDisposable {
	private readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

	protected GameTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		Engine.Reset();
		PhotonNetwork.Disconnect();
		Social.Active = null;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		ScreenManager.Args = null;
		PreferencesManager.ReloadPlayerDefinition();
		PreferencesManager.Conf = null;
	}

	public void Dispose() {
		Engine.Reset();
		File.Delete(prefsFile);
	}

	protected static PlayerDefinition Player { get { return PreferencesManager.PlayerDefinition; } }

	/// <summary>A new start of the program on the named scene: the saved progress is read again.</summary>
	protected static void Start(string scene = "Menu") {
		Menu.initialized = false;
		PreferencesManager.ReloadPlayerDefinition();
		Scenes.Start(scene);
	}

	/// <summary>The index of the first clickable control of the last GUI pass whose text is this.</summary>
	protected static int Find(string text) {
		int index = GUI.LastPass.FindIndex(c => c.Clickable && c.Text == text);
		Assert.True(index >= 0, "no control '" + text + "' in:\n" + Commands.Screen());
		return index;
	}

	protected static bool Shows(string text) { return GUI.LastPass.Any(c => c.Text == text); }

	protected static GUI.Control Control(string text) { return GUI.LastPass[Find(text)]; }

	protected static void Click(string text) { Commands.Run(Find(text).ToString()); }

	protected static string Text(string key) { return Menu.Instance.Lang.GetString(key); }

	/// <summary>What the action logs to standard error.</summary>
	protected static string Logged(Action action) { return Captured(action, true); }

	/// <summary>What the action prints to standard output.</summary>
	protected static string Printed(Action action) { return Captured(action, false); }

	private static string Captured(Action action, bool error) {
		StringWriter captured = new StringWriter();
		TextWriter old = error ? Console.Error : Console.Out;
		if (error) Console.SetError(captured); else Console.SetOut(captured);
		try { action(); } finally { if (error) Console.SetError(old); else Console.SetOut(old); }
		return captured.ToString();
	}
}
