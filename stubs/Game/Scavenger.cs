// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Scavenger : Creature
{
    public override bool Grab(PhysicalObject obj, int graspUsed, int chunkGrabbed, Creature.Grasp.Shareability shareability, float dominance, bool overrideEquallyDominant, bool pacifying) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, PhysicalObject obj, int graspUsed, int chunkGrabbed, Creature.Grasp.Shareability shareability, float dominance, bool overrideEquallyDominant, bool pacifying) => false, this, obj, graspUsed, chunkGrabbed, shareability, dominance, overrideEquallyDominant, pacifying);
    public virtual void FlyingWeapon(Weapon weapon) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, Weapon weapon) => { }, this, weapon);
    public virtual void LookForItemsToPickUp() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self) => { }, this);
    public virtual MovementConnection FollowPath(WorldCoordinate origin, bool actuallyFollowingThisPath) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, WorldCoordinate origin, bool actuallyFollowingThisPath) => default, this, origin, actuallyFollowingThisPath);
    public virtual void Throw(Vector2 throwDir) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, Vector2 throwDir) => { }, this, throwDir);
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, bool eu) => { }, this, eu);
    public virtual void MoveItemBetweenGrasps(PhysicalObject obj, int fromGrasp, int toGrasp) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, PhysicalObject obj, int fromGrasp, int toGrasp) => { }, this, obj, fromGrasp, toGrasp);
    public virtual void TryThrow(BodyChunk aimChunk, ScavengerAI.ViolenceType violenceType, Vector2? aimPosition) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, BodyChunk aimChunk, ScavengerAI.ViolenceType violenceType, Vector2? aimPosition) => { }, this, aimChunk, violenceType, aimPosition);
    public override void GraphicsModuleUpdated(bool actuallyViewed, bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, bool actuallyViewed, bool eu) => { }, this, actuallyViewed, eu);
    public virtual void Act() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self) => { }, this);
    public virtual void JumpLogicUpdate() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self) => { }, this);
    public virtual void InitiateJump(Scavenger.JumpFinder jump, int jumpTime) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, Scavenger.JumpFinder jump, int jumpTime) => { }, this, jump, jumpTime);
    public virtual void Jump() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self) => { }, this);
    public override void Violence(BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Scavenger self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => { }, this, source, directionAndMomentum, hitChunk, hitAppendage, type, damage, stunBonus);
}
