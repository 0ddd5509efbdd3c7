// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;
using RWCustom;

public partial class BodyChunk
{
    public PhysicalObject owner;
    public int index;
    public Vector2 pos;
    public Vector2 lastPos;
    public Vector2 lastLastPos;
    public Vector2 vel;
    public float rad;
    public float mass;
    /// <summary>A position the chunk is moved to on its next update; null when none.</summary>
    public Vector2? setPos;
    /// <summary>The chunk whose direction gives <see cref="Rotation"/>; null when the chunk has none.</summary>
    public BodyChunk rotationChunk;
    /// <summary>How deep the chunk is in water, 0..1. Nothing computes it here.</summary>
    public float submersion;
    public float terrainSqueeze = 1f;
    public bool collideWithSlopes = true;
    public bool collideWithTerrain = true;
    public bool collideWithObjects = true;
    public bool goThroughFloors;
    public float restrictInRoomRange;
    public float defaultRestrictInRoomRange;

    public BodyChunk(PhysicalObject owner, int index, Vector2 pos, float rad, float mass)
    {
        this.owner = owner;
        this.index = index;
        this.pos = pos;
        lastPos = pos;
        lastLastPos = pos;
        this.rad = rad;
        this.mass = mass;
        restrictInRoomRange = float.MaxValue;
        defaultRestrictInRoomRange = float.MaxValue;
    }

    /// <summary>The direction of the terrain the chunk touches; (0,0) when none. Nothing computes it here.</summary>
    public IntVector2 ContactPoint { get; set; }

    /// <summary>The direction from the rotation chunk to this chunk; zero without a rotation chunk.</summary>
    public Vector2 Rotation => rotationChunk == null ? default(Vector2) : Custom.DirVec(rotationChunk.pos, pos);

    /// <summary>Moves the chunk to a position at once, with no speed.</summary>
    public void HardSetPosition(Vector2 newPos)
    {
        pos = newPos;
        lastPos = newPos;
        lastLastPos = newPos;
        vel = default(Vector2);
    }

    /// <summary>Moves the chunk from outside its owner's update.</summary>
    public void MoveFromOutsideMyUpdate(bool eu, Vector2 moveTo)
    {
        lastLastPos = lastPos;
        lastPos = pos;
        pos = moveTo;
    }

    /// <summary>True when the tile at (x, y) of the owner's room is solid.</summary>
    public bool SolidFloor(int x, int y)
    {
        if (owner == null || owner.room == null)
        {
            return false;
        }
        return owner.room.GetTile(x, y).Solid;
    }
}
