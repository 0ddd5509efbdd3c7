// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

namespace MoreSlugcats
{
    /// <summary>A leafy vine: a chain of points of one thickness.</summary>
    public partial class ClimbableVine : IClimbableVine
    {
        public Vector2[] points;
        public float rad;

        public ClimbableVine(Vector2[] points, float rad)
        {
            this.points = points;
            this.rad = rad;
        }

        public int TotalPositions() => points.Length;
        public Vector2 Pos(int index) => points[index];
        public float Rad(int index) => rad;
    }
}
