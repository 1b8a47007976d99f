/// <summary>
/// Game mode that the loading screens put in ScreenManager.Args[0] for GameplayInitializer.
/// </summary>
public enum Mode {
	TUTORIAL = 0,
	SINGLEPLAYER = 1,
	MULTIPLAYER = 2,
	FRIEND = 3,
	CHALLENGE = 4
}
