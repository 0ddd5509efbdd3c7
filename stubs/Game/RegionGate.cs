// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>A karma gate between two regions, in its gate room.</summary>
public partial class RegionGate : UpdatableAndDeletable
{
    public RegionGate(Room room)
    {
        this.room = room;
    }

    /// <summary>Extra requirements of the Outer Expanse gate: none are met here.</summary>
    public virtual bool customOEGateRequirements() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RegionGate self) => false, this);

    /// <summary>Whether every player in the gate room stands still (a realized player with no stick input).</summary>
    public bool PlayersStandingStill()
    {
        foreach (AbstractCreature player in room.game.Players)
        {
            if (player.Room == room.abstractRoom && !(player.realizedCreature is Player p && p.input[0].x == 0 && p.input[0].y == 0)) return false;
        }
        return true;
    }
}
