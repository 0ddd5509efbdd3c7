// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class SlugcatStats
{
    /// <summary>A playable character (and its save slot).</summary>
    public partial class Name : ExtEnum<Name>
    {
        public Name(string value, bool register = false) : base(value, register) { }
        public static readonly Name White = new Name("White", true);
    }
}
