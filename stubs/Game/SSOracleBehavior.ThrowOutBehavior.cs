// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class SSOracleBehavior
{
    /// <summary>The iterator makes the player leave, or kills it; the throwing is not rebuilt.</summary>
    public partial class ThrowOutBehavior : SubBehavior
    {
        public ThrowOutBehavior(SSOracleBehavior owner) : base(owner, SubBehavID.ThrowOut) { }

        public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ThrowOutBehavior self) =>
        {
            self.owner.throwOutCounter++;
        }, this);
    }
}
