using UnityEngine;

public static class ScreenManager {
	
	// name of the level (screen) to show
	static string nextScreen;
	
	// additional dynamic properties that can be passed with setting up next screen i.e. the type of match for a service to initiate
	static object[] args;
	
	
	public static void LoadLevelWithLoadingScreen( string levelName ) {
		// nextScreen is stored before the loading scene is loaded, so that scene can read
		// NextScreen.
		nextScreen = levelName;
		Application.LoadLevel( "LoadingScreen" );
	}
	
	/// <summary>
	/// These loaders differ only in which loading scene they open; each stores args and nextScreen
	/// for it.
	/// </summary>
	public static void LoadLevelWithLoadingScreenMultiplayer( string levelName, object[] args ) {
		ScreenManager.args = args;
		nextScreen = levelName;
		Application.LoadLevel( "LoadingScreenMultiplayer" );
	}

    public static void LoadLevelWithLoadingScreenSingleplayer( string levelName, object[] args ) {
        ScreenManager.args = args;
        nextScreen = levelName;
        Application.LoadLevel( "LoadingScreenSingleplayer" );
    }
    
    public static void LoadLevelWithLoadingScreenChallenges(string levelName, object[] args)
    {
    	ScreenManager.args = args;
        nextScreen = levelName;
        Application.LoadLevel( "LoadingScreenChallenges" );
    }
	
	/// <summary>
	/// nextScreen is not changed here, so NextScreen keeps the value from the last loading-screen
	/// call.
	/// </summary>
	public static void LoadLevel( string levelName, params object[] args ) {
		ScreenManager.args = args;
		Application.LoadLevel( levelName );
	}
	
	public static void LoadLevel( string levelName ) {
		// Clears args so a scene loaded without arguments does not read ones left from an earlier
		// load.
		args = null;
		Application.LoadLevel( levelName );
	}
	
	public static string NextScreen {
		get { return nextScreen; }
	}
	
	public static object[] Args {
		get { return args; }
		set { args = value; }
	}
}
