// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Weapon : PhysicalObject
{
    public virtual bool HitThisObject(PhysicalObject obj) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Weapon self, PhysicalObject obj) => false, this, obj);
}
