// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Creature : PhysicalObject
{
    public virtual void Stun(int st) { }
    public virtual void Grabbed(Creature.Grasp grasp) { }
    public virtual void SafariControlInputUpdate(int playerIndex) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self, int playerIndex) => { }, this, playerIndex);
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self, bool eu) => { }, this, eu);
    public virtual void Die() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self) => { }, this);
    public virtual void NewRoom(Room newRoom) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self, Room newRoom) => { }, this, newRoom);
    public virtual void Violence(BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => { }, this, source, directionAndMomentum, hitChunk, hitAppendage, type, damage, stunBonus);
    public virtual void SpitOutOfShortCut(IntVector2 pos, Room newRoom, bool spitOutAllSticks) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self, IntVector2 pos, Room newRoom, bool spitOutAllSticks) => { }, this, pos, newRoom, spitOutAllSticks);
    public virtual void SuckedIntoShortCut(IntVector2 entrancePos, bool carriedByOther) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self, IntVector2 entrancePos, bool carriedByOther) => { }, this, entrancePos, carriedByOther);
    public virtual bool Grab(PhysicalObject obj, int graspUsed, int chunkGrabbed, Creature.Grasp.Shareability shareability, float dominance, bool overrideEquallyDominant, bool pacifying) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self, PhysicalObject obj, int graspUsed, int chunkGrabbed, Creature.Grasp.Shareability shareability, float dominance, bool overrideEquallyDominant, bool pacifying) => false, this, obj, graspUsed, chunkGrabbed, shareability, dominance, overrideEquallyDominant, pacifying);
    public virtual void LoseAllGrasps() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Creature self) => { }, this);
}
