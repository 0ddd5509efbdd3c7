// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class ScavengersWorldAI
{
    /// <summary>Walks the world's rooms to find where scavengers can go.</summary>
    public partial class WorldFloodFiller
    {
        public World world;

        public virtual bool IsNodeAccessible(int room, int node) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (WorldFloodFiller self, int room, int node) => false, this, room, node);
        public virtual bool IsRoomAccessible(int room) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (WorldFloodFiller self, int room) => false, this, room);
    }
}
