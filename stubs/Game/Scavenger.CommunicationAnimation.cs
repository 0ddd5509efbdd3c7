// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;
public partial class Scavenger : Creature
{
    /// <summary>A gesture about a creature or a point.</summary>
    public partial class CommunicationAnimation : ScavengerAnimation
    {
        public Tracker.CreatureRepresentation creatureRep;
        public Vector2 point;

        public CommunicationAnimation(Scavenger scavenger, Tracker.CreatureRepresentation creatureRep, Vector2 point, ID id) : base(scavenger, id)
        {
            this.creatureRep = creatureRep;
            this.point = point;
        }

        /// <summary>Where the gesturing arm goes (plain: the point gestured at).</summary>
        public virtual Vector2 GestureArmPos() => point;
    }
}
