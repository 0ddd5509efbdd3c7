// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Scavenger : Creature
{
    public partial class ScavengerAnimation
    {
        public partial class ID : ExtEnum<ID>
        {
            public ID(string value, bool register = false) : base(value, register) { }
            public static readonly ID Throw = new ID("Throw", true);
            public static readonly ID ThrowCharge = new ID("ThrowCharge", true);
            public static readonly ID GeneralPoint = new ID("GeneralPoint", true);
            public static readonly ID Attentive = new ID("Attentive", true);
        }
    }
}
