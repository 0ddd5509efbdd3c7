// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>An iterator's puppet in its chamber; its behaviour object says what it does.</summary>
public partial class Oracle : PhysicalObject
{
    public OracleID ID;
    public SSOracleBehavior oracleBehavior;

    public Oracle(AbstractPhysicalObject abstractPhysicalObject, Room room, OracleID id) : base(abstractPhysicalObject)
    {
        this.room = room;
        ID = id;
    }

    public partial class OracleID : ExtEnum<OracleID>
    {
        public OracleID(string value, bool register = false) : base(value, register) { }
        public static readonly OracleID SS = new OracleID("SS", true);
    }
}
