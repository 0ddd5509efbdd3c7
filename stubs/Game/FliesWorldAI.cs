// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class FliesWorldAI
{
    public virtual float GetSwarmRoomDistance(WorldCoordinate coord, int swarmRoomIndex) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (FliesWorldAI self, WorldCoordinate coord, int swarmRoomIndex) => 0f, this, coord, swarmRoomIndex);

    public World world;
    /// <summary>Per swarm room, the distance of each room to it; null until mapped.</summary>
    public float[][] swarmRoomMap;
}
