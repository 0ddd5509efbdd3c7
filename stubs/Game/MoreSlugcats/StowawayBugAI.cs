// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace MoreSlugcats
{
    public partial class StowawayBugAI : ArtificialIntelligence
    {
        public partial class Behavior : ExtEnum<Behavior>
        {
            public Behavior(string value, bool register = false) : base(value, register) { }
            public static readonly Behavior Idle = new Behavior("Idle", true);
            public static readonly Behavior Attacking = new Behavior("Attacking", true);
            public static readonly Behavior Hidden = new Behavior("Hidden", true);
            public static readonly Behavior Sleeping = new Behavior("Sleeping", true);
            public static readonly Behavior EscapeRain = new Behavior("EscapeRain", true);
        }

        public Behavior behavior = Behavior.Idle;
        public bool activeThisCycle;
    }
}
