// Stand-in for Photon PUN classic: the local player, rooms and the options a room is created with.
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PhotonPlayer {
	internal PhotonPlayer() {
		ID = -1;
	}

	/// <summary>The actor number in the room; -1 outside a room.</summary>
	public int ID { get; internal set; }
}

public class RoomInfo {
	internal bool openField;

	internal RoomInfo(bool open, Hashtable properties) {
		openField = open;
		customProperties = new Hashtable();
		if (properties != null) {
			foreach (KeyValuePair<object, object> property in properties) {
				customProperties[property.Key] = property.Value;
			}
		}
	}

	public Hashtable customProperties { get; private set; }

	public bool open { get { return openField; } }
}

public class Room : RoomInfo {
	internal Room(RoomOptions options) : base(options.isOpen, options.customRoomProperties) {
	}

	public new bool open {
		get { return openField; }
		set { openField = value; }
	}
}

public class RoomOptions {
	public bool isVisible = true;
	public bool isOpen = true;
	public byte maxPlayers;
	public Hashtable customRoomProperties;
	public string[] customRoomPropertiesForLobby;
}

public class TypedLobby {
	public static readonly TypedLobby Default = new TypedLobby();

	private TypedLobby() {
	}
}
