// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Scavenger
{
    public partial class MovementMode : ExtEnum<MovementMode>
    {
        public MovementMode(string value, bool register = false) : base(value, register) { }
        public static readonly MovementMode Run = new MovementMode("Run", true);
        public static readonly MovementMode StandStill = new MovementMode("StandStill", true);
        public static readonly MovementMode Climb = new MovementMode("Climb", true);
        public static readonly MovementMode Crawl = new MovementMode("Crawl", true);
        public static readonly MovementMode Swim = new MovementMode("Swim", true);
    }
}
