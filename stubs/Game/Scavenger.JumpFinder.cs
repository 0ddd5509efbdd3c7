// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Scavenger : Creature
{
    /// <summary>A jump a scavenger has found (only passed around by the plug-in).</summary>
    public partial class JumpFinder
    {
    }
}
