// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>How a scavenger is drawn: its hands and where held items sit. Nothing draws here, so none is made.</summary>
public partial class ScavengerGraphics : GraphicsModule
{
    /// <summary>The two arms (limbNumber 0 and 1).</summary>
    public ScavengerHand[] hands;
    /// <summary>Draw positions, one row per body chunk: [chunk, 0] now, [chunk, 1] the tick before.</summary>
    public Vector2[,] drawPositions;
    /// <summary>The row of the head (the last body chunk) in <see cref="drawPositions"/>.</summary>
    public int headDrawPos;
    public Vector2 lastKnuckleSoundPos;
    public Vector2 lastLastKnuckleSoundPos;
    public bool spearSound;

    public ScavengerGraphics(PhysicalObject ow) : base(ow, false) { }

    /// <summary>Where the item in a grasp is held (plain: none; drawing is not rebuilt).</summary>
    public Vector2 ItemPosition(int grasp) => default(Vector2);

    /// <summary>Which way a held item points (plain: no direction; drawing is not rebuilt).</summary>
    public Vector2 ItemDirection(int grasp) => default(Vector2);
}
