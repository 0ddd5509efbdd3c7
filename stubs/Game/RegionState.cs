// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class RegionState
{
    public virtual void AdaptWorldToRegionState() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RegionState self) => { }, this);
    public virtual void AdaptRegionStateToWorld(int playerShelter, int activeGate) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RegionState self, int playerShelter, int activeGate) => { }, this, playerShelter, activeGate);
    public virtual string CreatureToStringInDenPos(AbstractCreature critter, int validSaveShelter, int activeGate) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RegionState self, AbstractCreature critter, int validSaveShelter, int activeGate) => default, this, critter, validSaveShelter, activeGate);
}
