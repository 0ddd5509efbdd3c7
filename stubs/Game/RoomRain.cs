// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class RoomRain
{
    /// <summary>What the end of the cycle brings to a room.</summary>
    public partial class DangerType : ExtEnum<DangerType>
    {
        public DangerType(string value, bool register = false) : base(value, register) { }
        public static readonly DangerType None = new DangerType("None", true);
        public static readonly DangerType Rain = new DangerType("Rain", true);
        public static readonly DangerType Flood = new DangerType("Flood", true);
        public static readonly DangerType FloodAndRain = new DangerType("FloodAndRain", true);
    }
}
