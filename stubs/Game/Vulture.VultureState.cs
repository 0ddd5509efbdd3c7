// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Vulture : Creature
{
    public partial class VultureState
    {
        public virtual void LoadFromString(string[] s) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureState self, string[] s) => { }, this, s);
    }
}
