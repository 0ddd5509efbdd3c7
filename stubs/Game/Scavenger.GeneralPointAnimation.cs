// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;
using UnityEngine;
public partial class Scavenger
{
    /// <summary>Pointing at a creature or a point.</summary>
    public partial class GeneralPointAnimation : ScavengerAnimation
    {
        public Tracker.CreatureRepresentation creatureRep;
        public Vector2 point;
        public bool stop;
        /// <summary>The creatures the point is shown to.</summary>
        public List<Tracker.CreatureRepresentation> pointAtCreatures;

        public GeneralPointAnimation(Scavenger scavenger, Tracker.CreatureRepresentation creatureRep, Vector2 point, List<Tracker.CreatureRepresentation> pointAtCreatures) : base(scavenger, ID.GeneralPoint)
        {
            this.creatureRep = creatureRep;
            this.point = point;
            this.pointAtCreatures = pointAtCreatures;
        }
    }
}
