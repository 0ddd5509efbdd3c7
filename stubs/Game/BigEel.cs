// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class BigEel : Creature
{
    // How far from the head the jaws close on things. A placeholder.
    const float JawReach = 60f;

    public BigEel(AbstractCreature abstractCreature, World world) : base(abstractCreature, world) { }

    /// <summary>Objects held in the jaws.</summary>
    public List<ClampedObject> clampedObjects = new List<ClampedObject>();

    /// <summary>Whether a point is between the jaws: within the jaw reach (plus the margin) of the head, body chunk 0.</summary>
    public bool InBiteArea(Vector2 pos, float margin) => Custom.DistLess(pos, bodyChunks[0].pos, JawReach + margin);

    public virtual void Swallow() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (BigEel self) => { }, this);
    public virtual void JawsSnap() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (BigEel self) => { self.ClampBitten(); }, this);
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (BigEel self, bool eu) => base.Update(eu), this, eu);

    /// <summary>The jaws close: each chunk of another object in the bite area is held in them.</summary>
    void ClampBitten()
    {
        if (room == null) return;
        foreach (List<PhysicalObject> layer in room.physicalObjects)
            foreach (PhysicalObject obj in layer)
                if (obj != this)
                    foreach (BodyChunk chunk in obj.bodyChunks)
                        if (InBiteArea(chunk.pos, chunk.rad / 2f)) clampedObjects.Add(new ClampedObject { chunk = chunk });
    }

    public partial class ClampedObject
    {
        public BodyChunk chunk;
    }
}
