// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class PhysicalObject : UpdatableAndDeletable
{
    public virtual void Collide(PhysicalObject otherObject, int myChunk, int otherChunk) { }
    public virtual void TerrainImpact(int chunk, IntVector2 direction, float speed, bool firstContact) { }
    public virtual void GraphicsModuleUpdated(bool actuallyViewed, bool eu) { }
    public virtual void RemoveGraphicsModule() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PhysicalObject self) => { }, this);
}
