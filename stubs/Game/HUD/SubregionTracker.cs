// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace HUD
{
    public partial class SubregionTracker : HudPart
    {
        /// <summary>Shows the name of the subregion the player enters; nothing is drawn.</summary>
        public SubregionTracker(HUD hud) : base(hud) { }

        public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SubregionTracker self) => base.Update(), this);
    }
}
