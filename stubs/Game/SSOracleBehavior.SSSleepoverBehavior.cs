// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class SSOracleBehavior
{
    public partial class SSSleepoverBehavior : SubBehavior
    {
        public SSSleepoverBehavior(SSOracleBehavior owner)
        {
            HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SSSleepoverBehavior self, SSOracleBehavior owner) => { }, this, owner);
        }
        public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SSSleepoverBehavior self) => { }, this);
    }
}
