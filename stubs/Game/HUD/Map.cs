// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace HUD
{
    /// <summary>The region map. Discovering map pixels is drawing and is not kept.</summary>
    public partial class Map : HudPart
    {
        public string RegionName;

        public Map(HUD hud, string regionName) : base(hud)
        {
            RegionName = regionName;
        }

        public void ExternalExitDiscover(Vector2 pos, int room) { }
        public void ExternalOnePixelDiscover(Vector2 pos, int room) { }
        public void ExternalSmallDiscover(Vector2 pos, int room) { }

        public override void Draw(float timeStacker) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Map self, float timeStacker) => base.Draw(timeStacker), this, timeStacker);
    }
}
