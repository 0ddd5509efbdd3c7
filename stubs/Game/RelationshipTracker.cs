// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class RelationshipTracker : AIModule
{
    /// <summary>Per-creature state an AI keeps alongside a relationship.</summary>
    public partial class TrackedCreatureState
    {
    }
}
