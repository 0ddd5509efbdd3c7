// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class EggBug : InsectoidCreature
{
    public EggBug(AbstractCreature abstractCreature, World world) : base(abstractCreature, world) { }

    public virtual void DropEggs() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (EggBug self) => { }, this);
}
