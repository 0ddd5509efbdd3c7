// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;
public partial class Scavenger
{
    /// <summary>Winding up a throw at a chunk or a position.</summary>
    public partial class ThrowChargeAnimation : ScavengerAnimation
    {
        public BodyChunk target;
        public Vector2? aimTarget;
        /// <summary>Ticks since the charge was last renewed; the charge ends at 30.</summary>
        public int discontinue;

        public ThrowChargeAnimation(Scavenger scavenger, BodyChunk target) : base(scavenger, ID.ThrowCharge)
        {
            this.target = target;
        }

        /// <summary>The aimed-at point: the target chunk's position, else the aim position, else the scavenger's own.</summary>
        public Vector2 UseTarget => target != null ? target.pos : (aimTarget ?? scavenger.mainBodyChunk.pos);

        public override void Update()
        {
            base.Update();
            discontinue++;
        }

        public override bool Continue => discontinue < 30;
    }
}
