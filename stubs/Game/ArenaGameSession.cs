// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class ArenaGameSession : GameSession
{
    public virtual int PlayersStillActive(bool addToAliveTime, bool dontCountSandboxLosers) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ArenaGameSession self, bool addToAliveTime, bool dontCountSandboxLosers) => 0, this, addToAliveTime, dontCountSandboxLosers);
}
