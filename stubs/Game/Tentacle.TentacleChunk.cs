// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Tentacle
{
    public virtual void Update() { }
    public partial class TentacleChunk
    {
        public virtual void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (TentacleChunk self) => { }, this);
    }
}
