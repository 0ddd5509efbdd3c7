// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace JollyCoop.JollyHUD
{
    public partial class JollyMeter : HUD.HudPart
    {
        /// <summary>The co-op player the camera focuses on, shown by the meter.</summary>
        public PlayerState playerStateFocusedByCamera;

        public JollyMeter(global::HUD.HUD hud) : base(hud) { }

        public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (JollyMeter self) => base.Update(), this);
    }
}
