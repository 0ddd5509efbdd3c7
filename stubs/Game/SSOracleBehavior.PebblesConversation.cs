// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class SSOracleBehavior
{
    public partial class PebblesConversation
    {
        public virtual void AddEvents() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PebblesConversation self) => { }, this);
    }
}
