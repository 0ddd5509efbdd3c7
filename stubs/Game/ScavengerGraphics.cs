// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>How a scavenger is drawn: its hands and where held items sit.</summary>
public partial class ScavengerGraphics : GraphicsModule
{
    public Scavenger scavenger;
    /// <summary>The two arms (limbNumber 0 and 1).</summary>
    public ScavengerHand[] hands = new ScavengerHand[0];
    /// <summary>Draw positions, one row per body chunk: [chunk, 0] now, [chunk, 1] the tick before.</summary>
    public Vector2[,] drawPositions = new Vector2[0, 2];
    /// <summary>The row of the head (the last body chunk) in <see cref="drawPositions"/>.</summary>
    public int headDrawPos;
    public Vector2 lastKnuckleSoundPos;
    public Vector2 lastLastKnuckleSoundPos;
    public bool spearSound;

    public ScavengerGraphics(PhysicalObject ow) : base(ow, false)
    {
        scavenger = ow as Scavenger;
        hands = new ScavengerHand[2];
        for (int i = 0; i < hands.Length; i++)
        {
            hands[i] = new ScavengerHand(this, i);
        }
        int chunks = ow != null ? ow.bodyChunks.Length : 0;
        drawPositions = new Vector2[chunks, 2];
        headDrawPos = chunks > 0 ? chunks - 1 : 0;
        for (int i = 0; i < chunks; i++)
        {
            drawPositions[i, 0] = ow.bodyChunks[i].pos;
            drawPositions[i, 1] = ow.bodyChunks[i].pos;
        }
    }

    /// <summary>Moves each draw position along: the old one becomes last tick's, the chunk's position the new one.</summary>
    public override void Update()
    {
        if (scavenger == null) return;
        for (int i = 0; i < drawPositions.GetLength(0) && i < scavenger.bodyChunks.Length; i++)
        {
            drawPositions[i, 1] = drawPositions[i, 0];
            drawPositions[i, 0] = scavenger.bodyChunks[i].pos;
        }
    }

    /// <summary>Where the item in a grasp is held (plain: at the scavenger's main body chunk; drawing is not rebuilt).</summary>
    public Vector2 ItemPosition(int grasp) => scavenger?.mainBodyChunk != null ? scavenger.mainBodyChunk.pos : default(Vector2);

    /// <summary>Which way a held item points (plain: no direction; drawing is not rebuilt).</summary>
    public Vector2 ItemDirection(int grasp) => default(Vector2);
}
