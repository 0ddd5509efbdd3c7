// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class BigEel : Creature
{
    public BigEel(AbstractCreature abstractCreature, World world) : base(abstractCreature, world) { }

    /// <summary>Objects held in the jaws.</summary>
    public List<ClampedObject> clampedObjects = new List<ClampedObject>();

    /// <summary>Whether a point is between the jaws: jaw geometry is not simulated.</summary>
    public bool InBiteArea(Vector2 pos, float margin) => false;

    public virtual void Swallow() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (BigEel self) => { }, this);
    public virtual void JawsSnap() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (BigEel self) => { }, this);
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (BigEel self, bool eu) => base.Update(eu), this, eu);

    public partial class ClampedObject
    {
        public BodyChunk chunk;
    }
}
