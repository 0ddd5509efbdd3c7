// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>What a save remembers of one region between visits, such as the creatures loaded into it.</summary>
public partial class RegionState
{
    public SaveState saveState;
    public World world;
    public string regionName;
    /// <summary>Creatures loaded into the region that are not in any room.</summary>
    public List<AbstractCreature> loadedCreatures = new List<AbstractCreature>();

    public RegionState(SaveState saveState, World world)
    {
        this.saveState = saveState;
        this.world = world;
        regionName = world != null ? world.name : "";
        if (world != null) world.regionState = this;
    }

    /// <summary>Puts what the region state remembers into the world; re-populating the world is not rebuilt.</summary>
    public virtual void AdaptWorldToRegionState() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RegionState self) => { }, this);
    /// <summary>Stores the world's state into the region state at the end of a visit; what is stored is not rebuilt.</summary>
    public virtual void AdaptRegionStateToWorld(int playerShelter, int activeGate) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RegionState self, int playerShelter, int activeGate) => { }, this, playerShelter, activeGate);
    /// <summary>A creature as save text at its own position.</summary>
    public virtual string CreatureToStringInDenPos(AbstractCreature critter, int validSaveShelter, int activeGate) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RegionState self, AbstractCreature critter, int validSaveShelter, int activeGate) => SaveState.AbstractCreatureToStringStoryWorld(critter, critter.pos), this, critter, validSaveShelter, activeGate);
}
