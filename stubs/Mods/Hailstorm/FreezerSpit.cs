// Stand-in for Hailstorm: only the members this plug-in uses; not the real Hailstorm.
using UnityEngine;

namespace Hailstorm
{
    /// <summary>A freezer lizard's ice spit: holds where it was spat from, how fast, and by whom.</summary>
    public partial class FreezerSpit : UpdatableAndDeletable
    {
        public Vector2 pos;
        public Vector2 vel;
        public Lizard lizard;

        public FreezerSpit(Vector2 pos, Vector2 vel, Lizard lizard)
        {
            this.pos = pos;
            this.vel = vel;
            this.lizard = lizard;
        }
    }
}
