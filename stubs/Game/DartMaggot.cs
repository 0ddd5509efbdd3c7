// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class DartMaggot : PhysicalObject
{
    /// <summary>The creature that shot the maggot.</summary>
    public Creature shotBy;
}
