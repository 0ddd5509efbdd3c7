// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace JollyCoop
{
    public partial class JollyCustom
    {
        public static void WarpAndRevivePlayer(AbstractCreature absPlayer, AbstractRoom newRoom, WorldCoordinate position) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AbstractCreature absPlayer, AbstractRoom newRoom, WorldCoordinate position) => { }, absPlayer, newRoom, position);
    }
}
