public class ConfigurationScript {

	/// <summary>
	/// This build's version. MainMenuScreen offers an update when Configuration.LatestVersion is
	/// higher.
	/// </summary>
	public const int VERSION = 1;
}
