// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class ScavengerAI
{
    /// <summary>What a scavenger keeps about one tracked creature.</summary>
    public partial class ScavengerTrackState : RelationshipTracker.TrackedCreatureState
    {
        public int throwsTowardsThisCreature;
    }
}
