// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace RWCustom
{
    public partial class Custom
    {
        public static float BetweenRoomsDistance(World world, WorldCoordinate a, WorldCoordinate b) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (World world, WorldCoordinate a, WorldCoordinate b) => 0, world, a, b);
    }
}
