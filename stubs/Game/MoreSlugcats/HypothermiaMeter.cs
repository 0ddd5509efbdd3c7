// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace MoreSlugcats
{
    public partial class HypothermiaMeter : HUD.HudPart
    {
        /// <summary>The cold shown: the owner's hypothermia, read each update.</summary>
        public float hypothermia;

        /// <summary>The cold meter; nothing is drawn.</summary>
        public HypothermiaMeter(global::HUD.HUD hud) : base(hud) { }

        public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (HypothermiaMeter self) =>
        {
            if (self.hud.owner is Creature owner) self.hypothermia = owner.Hypothermia;
        }, this);
    }
}
