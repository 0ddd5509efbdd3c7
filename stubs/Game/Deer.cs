// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Deer : Creature
{
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Deer self, bool eu) => { }, this, eu);
    public virtual void Act(bool eu, float support, float forwardPower) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Deer self, bool eu, float support, float forwardPower) => { }, this, eu, support, forwardPower);
}
