// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public static partial class SharedPhysics
{
    /// <summary>What a projectile trace hit: the chunk (null for none) and where.</summary>
    public partial struct CollisionResult
    {
        public BodyChunk chunk;
        public Vector2 collisionPoint;
    }
}
