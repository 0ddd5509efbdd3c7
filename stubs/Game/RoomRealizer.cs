// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>Decides which rooms around the followed creature stay realized. The rooms it keeps are tracked; choosing them is not rebuilt.</summary>
public partial class RoomRealizer
{
    public World world;
    public AbstractCreature followCreature;

    public RoomRealizer(AbstractCreature followCreature, World world)
    {
        this.followCreature = followCreature;
        this.world = world;
    }

    /// <summary>A realized room may go back to abstract unless the followed creature is in it.</summary>
    public virtual bool CanAbstractizeRoom(RoomRealizer.RealizedRoomTracker tracker) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RoomRealizer self, RoomRealizer.RealizedRoomTracker tracker) =>
        self.followCreature == null || self.followCreature.Room != tracker.room, this, tracker);
}
