// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>Where one body chunk of an animation should go.</summary>
public partial class BodyPartDestination
{
    /// <summary>The index of the body chunk.</summary>
    public int bodyPart;
    public Vector2 destination;
    /// <summary>Closer than this the chunk has arrived.</summary>
    public float finishedDist;
    /// <summary>Further than this the chunk is pulled in.</summary>
    public float maxDistance;
}
