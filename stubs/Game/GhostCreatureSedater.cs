// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class GhostCreatureSedater : UpdatableAndDeletable
{
    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (GhostCreatureSedater self, bool eu) => base.Update(eu), this, eu);
}
