// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;
using RWCustom;

public static partial class SharedPhysics
{
    /// <summary>A moving point for the terrain collision helpers.</summary>
    public partial struct TerrainCollisionData
    {
        public Vector2 pos;
        public Vector2 lastPos;
        public Vector2 vel;
        public float rad;
        public IntVector2 contactPoint;
        public bool goThroughFloors;

        public TerrainCollisionData(Vector2 pos, Vector2 lastPos, Vector2 vel, float rad, IntVector2 contactPoint, bool goThroughFloors)
        {
            this.pos = pos;
            this.lastPos = lastPos;
            this.vel = vel;
            this.rad = rad;
            this.contactPoint = contactPoint;
            this.goThroughFloors = goThroughFloors;
        }

        public SharedPhysics.TerrainCollisionData Set(Vector2 pos, Vector2 lastPos, Vector2 vel, float rad, IntVector2 contactPoint, bool goThroughFloors)
        {
            this.pos = pos;
            this.lastPos = lastPos;
            this.vel = vel;
            this.rad = rad;
            this.contactPoint = contactPoint;
            this.goThroughFloors = goThroughFloors;
            return this;
        }
    }
}
