// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace Expedition
{
    public partial class ExpeditionGame
    {
        /// <summary>The "hunted" burden: a creature that pursues a player. Choosing and steering the pursuer is AI and is not rebuilt.</summary>
        public partial class PursuedTracker : BurdenTracker
        {
            public AbstractCreature pursuer;
            public AbstractCreature targetPlayer;

            public PursuedTracker(RainWorldGame game) : base(game) { }

            public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PursuedTracker self) => base.Update(), this);
        }
    }
}
