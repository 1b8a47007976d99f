/*
 * Persists the player definition, tournament and single-player progress, achievements and
 * configuration as XML strings in PlayerPrefs, caching the player definition and configuration in
 * static fields that load on first access. Only the player definition goes through Encrypt2 and
 * Decrypt2, Rijndael in CBC mode with a key derived from the stored password and salt. The other
 * records are written with Encrypt, which returns text unchanged, and read with Decrypt, which
 * also accepts base64 ciphertext. DecryptAll rewrites every store once in plain form and records
 * that in the player definition's decrypted flag.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Text;

public static class PreferencesManager {

	static readonly string PasswordHash = "PASSWORD_PLACEHOLDER";
	static readonly string SaltKey = "SALT_PLACEHOLDER";
	static readonly string VIKey = "IV_PLACEHOLDER16";


	private static PlayerDefinition playerDefinition;
	/// <summary>
	/// When true, the loaders that check it return fresh default objects and ignore stored data;
	/// LoadSingleplayerOverallProgress and LoadLastAchievementState do not check it.
	/// </summary>
	static bool CLEAR = false;

	public static PlayerDefinition PlayerDefinition {
		get {
			if (playerDefinition == null) 
			{
				// Only the first read loads; later reads return the cached object until
				// ReloadPlayerDefinition replaces it.
				playerDefinition = LoadPlayerDefinition();
			}
			return playerDefinition;
		}
	}

	private static Configuration conf;
	public static Configuration Conf {
		get {
			if (conf == null) {
				conf = LoadConfiguration ();
			}
			return conf;
		}
		set {
			conf = value;
		}
	}

	public static void SavePlayerDefinition() {
		XmlSerializer xml = new XmlSerializer (typeof(PlayerDefinition));
		StringWriter sw = new StringWriter ();
		// Reads through the property, so saving before any load first loads the stored definition.
		xml.Serialize (sw, PlayerDefinition);
		PlayerPrefs.SetString ("PlayerDefinition", Encrypt2(sw.ToString ()));
	}
	

	public static PlayerDefinition LoadPlayerDefinition() {
		if (CLEAR) return new PlayerDefinition ();
		string serializedConfiguration = PlayerPrefs.GetString ("PlayerDefinition", string.Empty);
		// A missing key yields the empty default, so a first run gets a new default definition.
		if (serializedConfiguration == string.Empty) {
			return new PlayerDefinition ();
		}
		// Decrypt2 returns its input unchanged when decryption throws, so text that is not base64
		// reaches the XML serializer as it is.
		serializedConfiguration = Decrypt2(serializedConfiguration);
		XmlSerializer xml = new XmlSerializer (typeof(PlayerDefinition));
		return xml.Deserialize (new StringReader (serializedConfiguration)) as PlayerDefinition;
	}

	public static void ReloadPlayerDefinition() {
		playerDefinition = LoadPlayerDefinition();
	}

	public static void SaveMultiplayerTournamentProgress(MultiplayerTournamentProgress tournament) {
		XmlSerializer xml = new XmlSerializer (typeof(MultiplayerTournamentProgress));
		StringWriter sw = new StringWriter();
		xml.Serialize(sw, tournament);
		// The key combines the tournament id, e.g. id 3 is stored under Tournament3.
		PlayerPrefs.SetString("Tournament" + tournament.tournamentId, Encrypt(sw.ToString()));
	}

	public static void SaveSingleplayerOverallProgress(MultiplayerTournamentProgress tournament) {
		XmlSerializer xml = new XmlSerializer (typeof(MultiplayerTournamentProgress));
		StringWriter sw = new StringWriter();
		xml.Serialize(sw, tournament);
		PlayerPrefs.SetString("Singleplayer", Encrypt(sw.ToString()));
	}
	

	public static MultiplayerTournamentProgress LoadMultiplayerTournamentProgress(int tournamentId) {
		if (CLEAR)
			return new MultiplayerTournamentProgress (tournamentId);
		string serializedTournament = PlayerPrefs.GetString ("Tournament" + tournamentId, string.Empty);
		
		if(serializedTournament == string.Empty) {
			return new MultiplayerTournamentProgress(tournamentId);
		}
		serializedTournament = Decrypt(serializedTournament);
		XmlSerializer xml = new XmlSerializer(typeof (MultiplayerTournamentProgress));
		return xml.Deserialize(new StringReader(serializedTournament)) as MultiplayerTournamentProgress;
	}

	public static MultiplayerTournamentProgress LoadMultiplayerOverallTournamentProgress() {
		if (CLEAR)
			return new MultiplayerTournamentProgress (0);
		// Reads the same key that LoadMultiplayerTournamentProgress(0) uses.
		string serializedTournament = PlayerPrefs.GetString ("Tournament0", string.Empty);
		
		if(serializedTournament == string.Empty) {
			return new MultiplayerTournamentProgress(0);
		}
		serializedTournament = Decrypt(serializedTournament);
		XmlSerializer xml = new XmlSerializer(typeof (MultiplayerTournamentProgress));
		return xml.Deserialize(new StringReader(serializedTournament)) as MultiplayerTournamentProgress;
	}

	public static MultiplayerTournamentProgress LoadSingleplayerOverallProgress() {
		string serializedTournament = PlayerPrefs.GetString ("Singleplayer", string.Empty);
		
		if(serializedTournament == string.Empty) {
			return new MultiplayerTournamentProgress();
		}
		serializedTournament = Decrypt(serializedTournament);
		XmlSerializer xml = new XmlSerializer(typeof (MultiplayerTournamentProgress));
		return xml.Deserialize(new StringReader(serializedTournament)) as MultiplayerTournamentProgress;
	}
	
	public static AchievementState LoadLastAchievementState() {
		string serializedState = PlayerPrefs.GetString ("Achievements", string.Empty);
		
		if(serializedState == string.Empty) {
			return new AchievementState();
		}
		serializedState = Decrypt(serializedState);
		XmlSerializer xml = new XmlSerializer(typeof (AchievementState));
		return xml.Deserialize(new StringReader(serializedState)) as AchievementState;
	}
	
	public static void SaveLastAchievementState(AchievementState state) {
		XmlSerializer xml = new XmlSerializer (typeof(AchievementState));
		StringWriter sw = new StringWriter();
		xml.Serialize(sw, state);
		PlayerPrefs.SetString ("Achievements", Encrypt(sw.ToString()));
	}

	public static string Encrypt(string plainText)
	{
		return plainText;
	}

	public static string Decrypt(string encryptedText) 
	{
		// Checks the field, not the property, so it never triggers a load; before the player
		// definition is loaded, decryption is always attempted.
		if (playerDefinition != null && playerDefinition.decrypted) {
			return encryptedText;
		}
		try {
		// Plain XML is not valid base64, so this throws and the catch returns the text unchanged.
		byte[] cipherTextBytes = Convert.FromBase64String(encryptedText);
		// Derives the key (256/8 = 32 bytes) the same way as Encrypt2 and Decrypt2, so all three
		// must stay in step.
		byte[] keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);
		var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };

		var decryptor = symmetricKey.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
		var memoryStream = new MemoryStream(cipherTextBytes);
		var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
		byte[] plainTextBytes = new byte[cipherTextBytes.Length];

		var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
		memoryStream.Close();
		cryptoStream.Close();
		return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
		} catch {
			return encryptedText;
		}
	}

	public static void DecryptAll() {
		// Skips only when the cached definition already has the flag; with nothing cached the
		// conversion runs again, but the reload below then sets that flag, so Decrypt passes
		// stored text through unchanged.
		if (playerDefinition != null && playerDefinition.decrypted) return;
		ReloadPlayerDefinition();
		SavePlayerDefinition();
		// Each load goes through Decrypt and each save through Encrypt, so this round trip turns a
		// stored value into plain XML.
		SaveMultiplayerTournamentProgress(LoadMultiplayerOverallTournamentProgress());
		var tours = TournamentsManager.AvailableTournaments();
		foreach (GLTournament tour in tours) {
			SaveMultiplayerTournamentProgress(LoadMultiplayerTournamentProgress(tour.TournamentId));
		}
		SaveSingleplayerOverallProgress(LoadSingleplayerOverallProgress());
		SaveLastAchievementState(LoadLastAchievementState());
		// Set only after the loads above, because once it is true Decrypt stops decrypting; the
		// second save stores it.
		playerDefinition.decrypted = true;
		SavePlayerDefinition();
	}

	public static void SaveConfiguration() {
		// Nothing to save until the configuration has been loaded or assigned through Conf.
		if (conf == null) {
			return;
		}
		XmlSerializer xml = new XmlSerializer (typeof(Configuration));
		StringWriter sw = new StringWriter();
		xml.Serialize(sw, conf);
		Debug.Log(sw.ToString());
		PlayerPrefs.SetString ("Configuration", Encrypt(sw.ToString()));
	}
	
	
	public static Configuration LoadConfiguration() {
		if (CLEAR) return new Configuration();
		string serializedConfiguration = PlayerPrefs.GetString ("Configuration", string.Empty);
		if (serializedConfiguration == string.Empty) {
			// Unlike the player definition loader, this also stores the result in the cache field.
			return PreferencesManager.conf = new Configuration();
		}
		serializedConfiguration = Decrypt(serializedConfiguration);
		XmlSerializer xml = new XmlSerializer (typeof(Configuration));
		Configuration conf = xml.Deserialize (new StringReader (serializedConfiguration)) as Configuration;
		PreferencesManager.conf = conf;
		return conf;
	}

	public static string Encrypt2(string plainText)
	{
		byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
		byte[] keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);
		// Zero padding fills the final 16-byte block with zero bytes, which Decrypt2 trims after
		// decrypting with no padding.
		var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };
		var encryptor = symmetricKey.CreateEncryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
		byte[] cipherTextBytes;
		using (var memoryStream = new MemoryStream()) {
			using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write)) {
				cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
				cryptoStream.FlushFinalBlock();
				// Taken after FlushFinalBlock so the padded last block is included.
				cipherTextBytes = memoryStream.ToArray();
				cryptoStream.Close();
			}
			memoryStream.Close();
		}
		return Convert.ToBase64String(cipherTextBytes);
	}
	
	public static string Decrypt2(string encryptedText) 
	{
		try {
			byte[] cipherTextBytes = Convert.FromBase64String(encryptedText);
			byte[] keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);
			var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };

			var decryptor = symmetricKey.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
			var memoryStream = new MemoryStream(cipherTextBytes);
			var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
			byte[] plainTextBytes = new byte[cipherTextBytes.Length];
			
			var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
			memoryStream.Close();
			cryptoStream.Close();
			// Padding is None here, so TrimEnd strips the zero bytes added by Encrypt2; e.g. 20
			// bytes of XML encrypt to 32 and decrypt back to 20.
			return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
		} catch {
			return encryptedText;
		}
	}

}
