// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class CreatureLooker
{
    public virtual void ReevaluateLookObject(Tracker.CreatureRepresentation favorThisCreature, float bonus) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (CreatureLooker self, Tracker.CreatureRepresentation favorThisCreature, float bonus) => { }, this, favorThisCreature, bonus);
    public virtual void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (CreatureLooker self) => { }, this);

    /// <summary>The creature that looks.</summary>
    public Creature creature;
    /// <summary>The creature being looked at, or null.</summary>
    public Tracker.CreatureRepresentation lookCreature;

    /// <summary>Stops looking at any creature.</summary>
    public virtual void LookAtNothing()
    {
        lookCreature = null;
    }
}
