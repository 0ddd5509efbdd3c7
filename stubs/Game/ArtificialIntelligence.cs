// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class ArtificialIntelligence
{
    public virtual float CurrentPlayerAggression(AbstractCreature player) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ArtificialIntelligence self, AbstractCreature player) => 0, this, player);
    public virtual void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ArtificialIntelligence self) => { }, this);
}
