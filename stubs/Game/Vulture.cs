// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Vulture : Creature
{
    public override void Violence(BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => { }, this, source, directionAndMomentum, hitChunk, hitAppendage, type, damage, stunBonus);
    public override void Collide(PhysicalObject otherObject, int myChunk, int otherChunk) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self, PhysicalObject otherObject, int myChunk, int otherChunk) => { }, this, otherObject, myChunk, otherChunk);
    public virtual void AccessSkyGate(WorldCoordinate start, WorldCoordinate dest) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self, WorldCoordinate start, WorldCoordinate dest) => { }, this, start, dest);
    public virtual void Act(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self, bool eu) => { }, this, eu);
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self, bool eu) => { }, this, eu);
    public virtual void UpdateNeck() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self) => { }, this);
    public virtual void Carry() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self) => { }, this);
    public override void Stun(int st) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self, int st) => { }, this, st);
    public virtual void DropMask(Vector2 violenceDir) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self, Vector2 violenceDir) => { }, this, violenceDir);
    public virtual void JawSlamShut() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self) => { }, this);
    public virtual void FireLaser() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Vulture self) => { }, this);
}
