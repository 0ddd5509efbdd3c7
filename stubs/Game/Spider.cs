// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Spider : InsectoidCreature
{
    public virtual void Crawl() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Spider self) => { }, this);
    public virtual void Attached() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Spider self) => { }, this);
    public virtual bool TryToAttatch() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (Spider self) => false, this);
}
