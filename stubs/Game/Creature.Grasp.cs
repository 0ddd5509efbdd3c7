// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Creature : PhysicalObject
{
    public partial class Grasp
    {
        public virtual void Release() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Grasp self) => { }, this);
    }
}
