// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial struct PathCost
{
    public partial class Legality : ExtEnum<PathCost.Legality>
    {
        public Legality(string value, bool register = false) : base(value, register) { }

        public static readonly PathCost.Legality Allowed = new PathCost.Legality("Allowed", true);
    }
}
