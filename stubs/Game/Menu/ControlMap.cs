// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace Menu
{
    public partial class ControlMap
    {
        public ControlMap(global::Menu.Menu menu, global::Menu.MenuObject owner, Vector2 pos, Options.ControlSetup.Preset preset, bool showPickupInstructions)
        {
            HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ControlMap self, global::Menu.Menu menu, global::Menu.MenuObject owner, Vector2 pos, Options.ControlSetup.Preset preset, bool showPickupInstructions) => { }, this, menu, owner, pos, preset, showPickupInstructions);
        }
    }
}
