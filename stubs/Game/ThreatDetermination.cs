// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class ThreatDetermination
{
    public virtual void Update(RainWorldGame game) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ThreatDetermination self, RainWorldGame game) => { }, this, game);
}
