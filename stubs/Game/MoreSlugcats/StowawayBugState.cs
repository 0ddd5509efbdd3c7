// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

namespace MoreSlugcats
{
    public partial class StowawayBugState : HealthState
    {
        public StowawayBugState(AbstractCreature creature) : base(creature) { }

        /// <summary>Where the bug is fixed to the ceiling.</summary>
        public Vector2 HomePos;
        public int digestionLength;
    }
}
