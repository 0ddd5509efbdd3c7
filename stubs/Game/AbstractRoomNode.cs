// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>A node of a room: an exit, a den, or a border (sky, side, sea) access point.</summary>
public partial class AbstractRoomNode
{
    public Type type;
    /// <summary>The room this node connects to, or -1.</summary>
    public int connectsToRoom;
    /// <summary>Width of the entrance in tiles.</summary>
    public int entranceWidth;

    public AbstractRoomNode(Type type, int connectsToRoom, int entranceWidth)
    {
        this.type = type;
        this.connectsToRoom = connectsToRoom;
        this.entranceWidth = entranceWidth;
    }
}
