// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

namespace MoreSlugcats
{
    /// <summary>A projected circle an iterator shows round the player. Nothing is drawn.</summary>
    public partial class ProjectionCircle : UpdatableAndDeletable
    {
        public Vector2 pos;
        public float radius;
        public float speed;

        public ProjectionCircle(Vector2 pos, float radius, float speed)
        {
            this.pos = pos;
            this.radius = radius;
            this.speed = speed;
        }
    }
}
