// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class TentaclePlant : Creature
{
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (TentaclePlant self, bool eu) => { }, this, eu);
}
