// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class VultureTentacle : Tentacle
{
    public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureTentacle self) => { }, this);
    public virtual void FindGrabPos(ref List<IntVector2>? path) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureTentacle self, ref List<IntVector2>? path) => { }, this, path);
}
