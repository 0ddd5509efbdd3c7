// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Player : Creature
{
    public override void Die() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self) => { }, this);
    public override void Destroy() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self) => { }, this);
    public virtual void PermaDie() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self) => { }, this);
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, bool eu) => { }, this, eu);
    public virtual void SlugcatGrab(PhysicalObject obj, int graspUsed) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, PhysicalObject obj, int graspUsed) => { }, this, obj, graspUsed);
    public virtual bool AllowGrabbingBatflys() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self) => false, this);
    public override void Grabbed(Creature.Grasp grasp) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, Creature.Grasp grasp) => { }, this, grasp);
    public virtual Player.ObjectGrabability Grabability(PhysicalObject obj) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, PhysicalObject obj) => default, this, obj);
    public virtual void EatMeatUpdate(int graspIndex) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, int graspIndex) => { }, this, graspIndex);
    public virtual void ObjectEaten(IPlayerEdible edible) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, IPlayerEdible edible) => { }, this, edible);
    public virtual float DeathByBiteMultiplier() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self) => 0, this);
    public virtual int FoodInRoom(bool eatAndDestroy) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, bool eatAndDestroy) => 0, this, eatAndDestroy);
    public virtual int FoodInRoom(Room checkRoom, bool eatAndDestroy) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, Room checkRoom, bool eatAndDestroy) => 0, this, checkRoom, eatAndDestroy);
    public virtual void ThrowToGetFree(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, bool eu) => { }, this, eu);
    public virtual bool IsCreatureLegalToHoldWithoutStun(Creature grabCheck) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, Creature grabCheck) => false, this, grabCheck);
    public virtual bool IsCreatureImmuneToPlayerGrabStun(Creature grabCheck) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, Creature grabCheck) => false, this, grabCheck);
    public virtual void GrabUpdate(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, bool eu) => { }, this, eu);
    public virtual bool CanMaulCreature(Creature crit) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, Creature crit) => false, this, crit);
    public override void Stun(int st) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Player self, int st) => { }, this, st);
}
