// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Player
{
    public partial class BodyModeIndex : ExtEnum<BodyModeIndex>
    {
        public BodyModeIndex(string value, bool register = false) : base(value, register) { }
        public static readonly BodyModeIndex WallClimb = new BodyModeIndex("WallClimb", true);
    }
}
