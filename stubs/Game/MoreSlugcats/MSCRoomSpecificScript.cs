// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace MoreSlugcats
{
    public partial class MSCRoomSpecificScript
    {
        public static void AddRoomSpecificScript(Room room) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Room room) => { }, room);
    }
}
