/// <summary>
/// A small container class for info about a friend: name, online status and current room.
/// </summary>
public class FriendInfo
{
    public string Name { get; protected internal set; }
    public bool IsOnline { get; protected internal set; }
    public string Room { get; protected internal set; }
    /// <summary>
    /// A friend counts as in a room only while online with a non-empty room name.
    /// </summary>
    public bool IsInRoom { get { return this.IsOnline && !string.IsNullOrEmpty(this.Room); } }

    public override string ToString()
    {
        return string.Format("{0}\t is: {1}", Name, (this.IsOnline) ? (this.IsInRoom) ? "playing" : "on master" : "offline");
    }
}
