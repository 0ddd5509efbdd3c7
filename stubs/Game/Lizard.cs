// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Lizard : AirBreatherCreature
{
    public Lizard(AbstractCreature abstractCreature, World world)
    {
        HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, AbstractCreature abstractCreature, World world) => { }, this, abstractCreature, world);
    }
    public override void Violence(BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus) => { }, this, source, directionAndMomentum, hitChunk, hitAppendage, type, damage, stunBonus);
    public virtual void Bite(BodyChunk chunk) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, BodyChunk chunk) => { }, this, chunk);
    public virtual void AttemptBite(Creature creature) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, Creature creature) => { }, this, creature);
    public virtual float ActAnimation() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self) => 0, this);
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, bool eu) => { }, this, eu);
    public virtual void CarryObject(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, bool eu) => { }, this, eu);
    public virtual void Act() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self) => { }, this);
    public override void Stun(int st) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, int st) => { }, this, st);
    public virtual float GetFrameSpeed(float runSpeed) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, float runSpeed) => 0, this, runSpeed);
    public virtual void SwimBehavior() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self) => { }, this);
    public override void TerrainImpact(int chunk, IntVector2 direction, float speed, bool firstContact) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, int chunk, IntVector2 direction, float speed, bool firstContact) => { }, this, chunk, direction, speed, firstContact);
    public virtual void EnterAnimation(Lizard.Animation anim, bool forceAnimationChange) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Lizard self, Lizard.Animation anim, bool forceAnimationChange) => { }, this, anim, forceAnimationChange);
}
