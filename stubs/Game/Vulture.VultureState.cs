// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class Vulture : Creature
{
    public partial class VultureState : HealthState
    {
        /// <summary>Whether the vulture still wears its mask.</summary>
        public bool mask = true;
        /// <summary>Health of each wing, 0..1, indexed by tentacle number.</summary>
        public float[] wingHealth = new float[] { 1f, 1f };

        public VultureState(AbstractCreature creature) : base(creature) { }

        public override void LoadFromString(string[] s) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureState self, string[] s) => { self.BaseLoadFromString(s); }, this, s);

        // The creature-wide part of loading (kept save strings) is the base state's.
        void BaseLoadFromString(string[] s) => base.LoadFromString(s);
    }
}
