// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class MirosBird : Creature
{
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (MirosBird self, bool eu) => { }, this, eu);
    public virtual void Act() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (MirosBird self) => { }, this);
    public virtual void JawSlamShut() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (MirosBird self) => { }, this);
    public virtual void UpdateNeck() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (MirosBird self) => { }, this);
}
