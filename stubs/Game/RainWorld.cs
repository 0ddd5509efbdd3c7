// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class RainWorld
{
    public virtual void OnModsInit() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RainWorld self) => { }, this);
    public virtual void PostModsInit() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (RainWorld self) => { }, this);
}
