// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace HUD
{
    public partial class Map : HudPart
    {
        public override void Draw(float timeStacker) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Map self, float timeStacker) => { }, this, timeStacker);
    }
}
