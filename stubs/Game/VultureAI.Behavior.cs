// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class VultureAI
{
    public partial class Behavior : ExtEnum<Behavior>
    {
        public Behavior(string value, bool register = false) : base(value, register) { }
        public static readonly Behavior Idle = new Behavior("Idle", true);
        public static readonly Behavior Hunt = new Behavior("Hunt", true);
    }
}
