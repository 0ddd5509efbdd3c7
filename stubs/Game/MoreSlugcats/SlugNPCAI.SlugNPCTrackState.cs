// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace MoreSlugcats
{
    public partial class SlugNPCAI
    {
        public partial class SlugNPCTrackState : RelationshipTracker.TrackedCreatureState
        {
            public float annoyingThreat;
        }
    }
}
