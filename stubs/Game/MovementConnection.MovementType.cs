// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial struct MovementConnection
{
    public partial class MovementType : ExtEnum<MovementConnection.MovementType>
    {
        public MovementType(string value, bool register = false) : base(value, register) { }

        public static readonly MovementConnection.MovementType Standard = new MovementConnection.MovementType("Standard", true);
        public static readonly MovementConnection.MovementType ReachDown = new MovementConnection.MovementType("ReachDown", true);
        public static readonly MovementConnection.MovementType DropToFloor = new MovementConnection.MovementType("DropToFloor", true);
        public static readonly MovementConnection.MovementType ShortCut = new MovementConnection.MovementType("ShortCut", true);
        public static readonly MovementConnection.MovementType NPCTransportation = new MovementConnection.MovementType("NPCTransportation", true);
        public static readonly MovementConnection.MovementType RegionTransportation = new MovementConnection.MovementType("RegionTransportation", true);
        public static readonly MovementConnection.MovementType OutsideRoom = new MovementConnection.MovementType("OutsideRoom", true);
        public static readonly MovementConnection.MovementType OffScreenMovement = new MovementConnection.MovementType("OffScreenMovement", true);
        public static readonly MovementConnection.MovementType BigCreatureShortCutSqueeze = new MovementConnection.MovementType("BigCreatureShortCutSqueeze", true);
    }
}
