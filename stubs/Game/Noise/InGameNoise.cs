// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

namespace Noise
{
    /// <summary>A noise made in a room: where, how loud, by what, and how interesting to listeners.</summary>
    public partial struct InGameNoise
    {
        public Vector2 pos;
        public float strength;
        public PhysicalObject sourceObject;
        public float interesting;

        public InGameNoise(Vector2 pos, float strength, PhysicalObject sourceObject, float interesting)
        {
            this.pos = pos;
            this.strength = strength;
            this.sourceObject = sourceObject;
            this.interesting = interesting;
        }
    }
}
