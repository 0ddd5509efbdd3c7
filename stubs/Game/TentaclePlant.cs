// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class TentaclePlant : Creature
{
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (TentaclePlant self, bool eu) => { self.BaseUpdate(eu); }, this, eu);

    // State the plug-in reads and writes back: plain fields.
    public TentaclePlantAI AI;
    public float attack;
    public Vector2 attackDir;
    public float extended;
    public IntVector2 shortCutPos;

    /// <summary>One chunk: the tip of the plant, and its AI. Size is a placeholder.</summary>
    public TentaclePlant(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
        bodyChunks = new BodyChunk[] { new BodyChunk(this, 0, default(Vector2), 5f, 0.1f) };
        AI = new TentaclePlantAI { creature = abstractCreature };
    }

    void BaseUpdate(bool eu) => base.Update(eu);
}
