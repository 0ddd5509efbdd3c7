// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class LizardGraphics : GraphicsModule
{
    public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (LizardGraphics self) => self.FollowChunks(), this);

    public Lizard lizard;
    public GenericBodyPart head;
    public LizardLimb[] limbs = new LizardLimb[0];
    public Vector2[,] drawPositions = new Vector2[0, 2];
    public float breath;
    public Vector2 lookPos;
    public float showDominance;

    public LizardGraphics(PhysicalObject ow) : base(ow, false)
    {
        lizard = ow as Lizard;
        head = new GenericBodyPart();
        // One [current, last] draw position per body chunk, starting where the chunks are.
        if (ow != null && ow.bodyChunks != null)
        {
            drawPositions = new Vector2[ow.bodyChunks.Length, 2];
            for (int i = 0; i < ow.bodyChunks.Length; i++)
            {
                if (ow.bodyChunks[i] == null) continue;
                drawPositions[i, 0] = ow.bodyChunks[i].pos;
                drawPositions[i, 1] = ow.bodyChunks[i].pos;
            }
        }
    }

    /// <summary>The drawn body follows the chunks: each draw position moves to its chunk (the last one kept), and the head sits in front of the head chunk, along the body.</summary>
    void FollowChunks()
    {
        base.Update();
        for (int i = 0; i < drawPositions.GetLength(0); i++)
        {
            drawPositions[i, 1] = drawPositions[i, 0];
            drawPositions[i, 0] = owner.bodyChunks[i].pos;
        }
        head.pos = owner.bodyChunks[0].pos + Custom.DirVec(owner.bodyChunks[1].pos, owner.bodyChunks[0].pos) * owner.bodyChunks[0].rad;
    }

    // The stun twitch of the drawn body is not rebuilt here.
    public virtual void Stun(int st) { }
}
