// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class SSOracleBehavior
{
    public virtual void UrgeAlong() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SSOracleBehavior self) => { }, this);
    public virtual void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SSOracleBehavior self, bool eu) => { }, this, eu);
    public virtual void SeePlayer() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SSOracleBehavior self) => { }, this);
}
