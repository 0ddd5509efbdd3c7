// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class AbstractCreature : AbstractPhysicalObject
{
    public virtual void DropCarriedObject(int graspIndex) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, int graspIndex) => { }, this, graspIndex);
    public AbstractCreature(World world, CreatureTemplate creatureTemplate, Creature realizedCreature, WorldCoordinate pos, EntityID ID)
    {
        HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, World world, CreatureTemplate creatureTemplate, Creature realizedCreature, WorldCoordinate pos, EntityID ID) => { }, this, world, creatureTemplate, realizedCreature, pos, ID);
    }
    public virtual void IsEnteringDen(WorldCoordinate den) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, WorldCoordinate den) => { }, this, den);
    public virtual void IsExitingDen() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self) => { }, this);
    public virtual void Move(WorldCoordinate newCoord) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, WorldCoordinate newCoord) => { }, this, newCoord);
    public virtual bool WantToStayInDenUntilEndOfCycle() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self) => false, this);
    public virtual void Update(int time) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, int time) => { }, this, time);
    public virtual bool DrainWorldDenFlooded() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self) => false, this);
    public virtual void InDenUpdate(int time) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, int time) => { }, this, time);
    public virtual void OpportunityToEnterDen(WorldCoordinate den) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, WorldCoordinate den) => { }, this, den);
    public virtual void Abstractize(WorldCoordinate coord) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, WorldCoordinate coord) => { }, this, coord);
    public virtual bool FollowedByCamera(int cameraNumber) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature self, int cameraNumber) => false, this, cameraNumber);
}
