// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;
using UnityEngine;
using RWCustom;

/// <summary>A chain of chunks that reaches from a body chunk along tile paths.</summary>
public partial class Tentacle
{
    public virtual void Update() { }

    /// <summary>Stand-in helper: gives the tentacle that many chunks, all at its base, tip last.</summary>
    internal void MakeChunks(int count, float rad)
    {
        tChunks = new Tentacle.TentacleChunk[count];
        for (int i = 0; i < count; i++)
        {
            tChunks[i] = new Tentacle.TentacleChunk(this, i, (i + 1f) / count, rad) { pos = FloatBase, lastPos = FloatBase };
        }
    }

    /// <summary>Stand-in helper: the tentacle is in that room with all its chunks at rest at its base.</summary>
    internal void PlaceAtBase(Room placeRoom)
    {
        room = placeRoom;
        foreach (Tentacle.TentacleChunk c in tChunks)
        {
            c.pos = FloatBase;
            c.lastPos = FloatBase;
            c.vel = default(Vector2);
        }
    }

    public PhysicalObject owner;
    public Room room;
    public BodyChunk connectedChunk;
    public Tentacle.TentacleChunk[] tChunks;
    public Tentacle.TentacleProps tProps;
    public float idealLength;
    public bool limp;
    public float retractFac;
    /// <summary>Index of the chunk from which the tentacle backtracks, or -1.</summary>
    public int backtrackFrom = -1;
    public Vector2? floatGrabDest;
    public IntVector2? grabDest;
    public bool atGrabDest;
    /// <summary>Tiles the tentacle lies along, base first.</summary>
    public List<IntVector2> segments = new List<IntVector2>();
    /// <summary>Tiles from the tentacle to its grab destination.</summary>
    public List<IntVector2> grabPath = new List<IntVector2>();
    /// <summary>A reusable list for tile path work.</summary>
    public List<IntVector2> scratchPath = new List<IntVector2>();
    public float updateCounter;
    public int pullsThisTick;
    public bool debugViz;

    /// <summary>The last chunk.</summary>
    public Tentacle.TentacleChunk Tip => tChunks[tChunks.Length - 1];

    /// <summary>Where the tentacle starts: the connected chunk's position.</summary>
    public Vector2 FloatBase => connectedChunk != null ? connectedChunk.pos : default(Vector2);

    /// <summary>The tile the tentacle starts in.</summary>
    public IntVector2 BasePos => room != null ? room.GetTilePosition(FloatBase) : default(IntVector2);

    /// <summary>Sets where the tentacle reaches to.</summary>
    public virtual void MoveGrabDest(Vector2 pos, ref List<IntVector2> path)
    {
        floatGrabDest = pos;
        if (room != null) grabDest = room.GetTilePosition(pos);
    }

    /// <summary>Moves the tentacle's base tile: tile path work is not simulated here.</summary>
    public virtual void MoveBase(IntVector2 pos, ref List<IntVector2> path) { }

    /// <summary>Follows the grab path: tile path work is not simulated here.</summary>
    public virtual void AlignWithGrabPath(ref List<IntVector2> path) { }

    /// <summary>Grows or shrinks the segment list: tile path work is not simulated here.</summary>
    public virtual void AdjustLength(ref List<IntVector2> path) { }

    /// <summary>Lets a limp tentacle fall: physics is not simulated here.</summary>
    public virtual void Gravity() { }

    /// <summary>Keeps two chunks apart: physics is not simulated here.</summary>
    public virtual void PushChunksApart(int a, int b) { }

    /// <summary>The closest solid tile near a tile; terrain search is not done here, so none.</summary>
    public virtual IntVector2? ClosestSolid(IntVector2 goal, int maxDistance, float maxDistFromBase) => null;

    /// <summary>Settings of a tentacle's movement.</summary>
    public partial struct TentacleProps
    {
        public float alignToSegmentSpeed;
        public float backtrackSpeed;
        public float tileTentacleUpdateSpeed;
        public int maxPullTilesPerTick;
    }
}
