// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class AItile
{
    public partial class Accessibility : ExtEnum<AItile.Accessibility>
    {
        public Accessibility(string value, bool register = false) : base(value, register) { }

        public static readonly AItile.Accessibility Floor = new AItile.Accessibility("Floor", true);
        public static readonly AItile.Accessibility Corridor = new AItile.Accessibility("Corridor", true);
        public static readonly AItile.Accessibility Climb = new AItile.Accessibility("Climb", true);
        public static readonly AItile.Accessibility Wall = new AItile.Accessibility("Wall", true);
    }
}
