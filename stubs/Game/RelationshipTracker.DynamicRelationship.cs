// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class RelationshipTracker
{
    /// <summary>How an AI currently relates to one tracked creature.</summary>
    public partial class DynamicRelationship
    {
        public RelationshipTracker rt;
        public Tracker.CreatureRepresentation trackerRep;
        public RelationshipTracker.TrackedCreatureState state;
        public CreatureTemplate.Relationship currentRelationship;

        public DynamicRelationship(RelationshipTracker rt, Tracker.CreatureRepresentation trackerRep, CreatureTemplate.Relationship initialRelationship)
        {
            this.rt = rt;
            this.trackerRep = trackerRep;
            currentRelationship = initialRelationship;
            if (trackerRep != null) trackerRep.dynamicRelationship = this;
        }
    }
}
