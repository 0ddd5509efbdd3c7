// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class DaddyTentacle : Tentacle
{
    public virtual void LookForCreaturesToHunt() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (DaddyTentacle self) => { }, this);
    public virtual void LookForSoundsToExamine() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (DaddyTentacle self) => { }, this);
    public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (DaddyTentacle self) => { }, this);
    public virtual void Touch() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (DaddyTentacle self) => { }, this);
}
