// Stand-in for the host game: only the members this plug-in uses; not the real game.
using RWCustom;

/// <summary>One shortcut of a room: its kind, its two ends, the tiles of its pipe and the node it leads to.</summary>
public partial struct ShortcutData
{
    public Room room;
    public Type shortCutType;
    /// <summary>The room node (exit or den index) this shortcut leads to, or -1.</summary>
    public int destNode;
    public IntVector2 StartTile;
    public IntVector2 DestTile;
    public IntVector2[] path;

    public ShortcutData(Room room, Type shortCutType, int destNode, IntVector2 startTile, IntVector2 destTile, IntVector2[] path)
    {
        this.room = room;
        this.shortCutType = shortCutType;
        this.destNode = destNode;
        StartTile = startTile;
        DestTile = destTile;
        this.path = path;
    }

    public partial class Type : ExtEnum<Type>
    {
        public Type(string value, bool register = false) : base(value, register) { }
        public static readonly Type Normal = new Type("Normal", true);
        public static readonly Type RoomExit = new Type("RoomExit", true);
        public static readonly Type CreatureHole = new Type("CreatureHole", true);
        public static readonly Type NPCTransportation = new Type("NPCTransportation", true);
        public static readonly Type RegionTransportation = new Type("RegionTransportation", true);
        public static readonly Type DeadEnd = new Type("DeadEnd", true);
    }
}
