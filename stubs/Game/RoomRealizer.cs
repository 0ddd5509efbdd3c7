// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class RoomRealizer
{
    public virtual bool CanAbstractizeRoom(RoomRealizer.RealizedRoomTracker tracker) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RoomRealizer self, RoomRealizer.RealizedRoomTracker tracker) => false, this, tracker);
}
