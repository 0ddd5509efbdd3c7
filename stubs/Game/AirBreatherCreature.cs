// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class AirBreatherCreature : Creature
{
    /// <summary>Air left: 1 is full lungs, below 0 the creature is drowning.</summary>
    public float lungs = 1f;

    public AirBreatherCreature(AbstractCreature abstractCreature, World world) : base(abstractCreature, world) { }

    protected AirBreatherCreature() : this(null, null) { }

    public override void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (AirBreatherCreature self, bool eu) => { self.BaseCreatureUpdate(eu); }, this, eu);

    void BaseCreatureUpdate(bool eu) => base.Update(eu);
}
