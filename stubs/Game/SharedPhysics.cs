// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using UnityEngine;
using RWCustom;

/// <summary>
/// Terrain and collision helpers. The tile ray traces walk the room's tiles for real; the physics
/// (chunk links, terrain collision, exact sub-tile traces, projectile hits) is not computed here and
/// gives back its input or the neutral value.
/// </summary>
public static partial class SharedPhysics
{
    /// <summary>True when no solid tile lies on the tile line from A to B.</summary>
    public static bool RayTraceTilesForTerrain(Room room, IntVector2 A, IntVector2 B)
    {
        return RayTraceTilesForTerrainReturnFirstSolid(room, A, B) == null;
    }

    public static bool RayTraceTilesForTerrain(Room room, Vector2 A, Vector2 B)
    {
        return RayTraceTilesForTerrain(room, room.GetTilePosition(A), room.GetTilePosition(B));
    }

    /// <summary>The first solid tile on the tile line from A to B (A included); null when there is none.</summary>
    public static IntVector2? RayTraceTilesForTerrainReturnFirstSolid(Room room, IntVector2 A, IntVector2 B)
    {
        foreach (IntVector2 tile in TilesOnLine(A, B))
        {
            if (room.GetTile(tile.x, tile.y).Solid)
            {
                return tile;
            }
        }
        return null;
    }

    /// <summary>The tiles on the line from A to B, in order (Bresenham).</summary>
    static IEnumerable<IntVector2> TilesOnLine(IntVector2 A, IntVector2 B)
    {
        int x = A.x, y = A.y;
        int dx = Math.Abs(B.x - A.x), dy = -Math.Abs(B.y - A.y);
        int sx = A.x < B.x ? 1 : -1, sy = A.y < B.y ? 1 : -1;
        int err = dx + dy;
        while (true)
        {
            yield return new IntVector2(x, y);
            if (x == B.x && y == B.y)
            {
                yield break;
            }
            int e2 = 2 * err;
            if (e2 >= dy)
            {
                err += dy;
                x += sx;
            }
            if (e2 <= dx)
            {
                err += dx;
                y += sy;
            }
        }
    }

    /// <summary>The exact terrain hit between two points: not computed here, so null.</summary>
    public static FloatRect? ExactTerrainRayTrace(Room room, Vector2 A, Vector2 B) => null;

    /// <summary>The exact terrain hit position between two points: not computed here, so null.</summary>
    public static Vector2? ExactTerrainRayTracePos(Room room, Vector2 A, Vector2 B) => null;

    /// <summary>The first body chunk a projectile hits: not computed here, so no hit.</summary>
    public static SharedPhysics.CollisionResult TraceProjectileAgainstBodyChunks(SharedPhysics.IProjectileTracer projTracer, Room room, Vector2 lastPos, ref Vector2 pos, float rad, int collisionLayer, PhysicalObject exemptObject, bool hitAppendages)
    {
        return default(SharedPhysics.CollisionResult);
    }

    /// <summary>Pulls two chunks to a distance: physics, not computed here.</summary>
    public static void ConnectChunks(BodyChunk chunk1, BodyChunk chunk2, float conDist, float moveFac, float elasticity, float weightSymmetry)
    {
    }

    /// <summary>Terrain collision: not computed here, the data comes back unchanged.</summary>
    public static SharedPhysics.TerrainCollisionData VerticalCollision(Room room, SharedPhysics.TerrainCollisionData cd) => cd;

    public static SharedPhysics.TerrainCollisionData HorizontalCollision(Room room, SharedPhysics.TerrainCollisionData cd) => cd;

    public static SharedPhysics.TerrainCollisionData SlopesVertically(Room room, SharedPhysics.TerrainCollisionData cd) => cd;
}
