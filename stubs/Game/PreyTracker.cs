// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>The AI module that keeps track of prey.</summary>
public partial class PreyTracker : AIModule
{
    /// <summary>The prey the creature goes for now; null for none.</summary>
    public PreyTracker.TrackedPrey currentPrey;

    public partial class TrackedPrey
    {
    }
}
