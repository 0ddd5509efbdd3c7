// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class LizardState : HealthState
{
    public override void LoadFromString(string[] s) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (LizardState self, string[] s) => { self.BaseLoadFromString(s); }, this, s);
    void BaseLoadFromString(string[] s) => base.LoadFromString(s);

    public LizardState(AbstractCreature creature) : base(creature) { }

    /// <summary>Health of each of the four legs, 0..1 (1 = unhurt).</summary>
    public float[] limbHealth = new float[] { 1f, 1f, 1f, 1f };
}
