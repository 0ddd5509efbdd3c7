// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace Menu
{
    /// <summary>The controls overview shown in the pause menu, with the pick-up/eat tips when asked for.</summary>
    public partial class ControlMap : MenuObject
    {
        public Vector2 pos;
        public Options.ControlSetup.Preset preset;
        /// <summary>The pick-up/eat tips, or null when not shown.</summary>
        public MenuLabel pickupButtonInstructions;

        public ControlMap(global::Menu.Menu menu, global::Menu.MenuObject owner, Vector2 pos, Options.ControlSetup.Preset preset, bool showPickupInstructions) : base(menu, owner)
        {
            HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ControlMap self, global::Menu.Menu menu, global::Menu.MenuObject owner, Vector2 pos, Options.ControlSetup.Preset preset, bool showPickupInstructions) =>
            {
                self.pos = pos;
                self.preset = preset;
                if (showPickupInstructions)
                    self.pickupButtonInstructions = new MenuLabel(menu, self, ParseLineBreaks(menu.Translate("Pick up / Eat button interactions:")) + "\r\n\r\n", pos);
            }, this, menu, owner, pos, preset, showPickupInstructions);
        }

        /// <summary>Turns the "&lt;LINE&gt;" marks of translated text into line breaks.</summary>
        public static string ParseLineBreaks(string s) => s.Replace("<LINE>", "\r\n");

        /// <summary>The name of a safari-control action (such as a creature's pick-up action) as the menu shows it.</summary>
        public string TranslateSafariAction(string action) => menu.Translate(action);
    }
}
