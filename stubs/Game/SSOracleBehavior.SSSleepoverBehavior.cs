// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class SSOracleBehavior
{
    /// <summary>The slugcat staying with the iterator: gravity, and the iterator's panic fits at random intervals.</summary>
    public partial class SSSleepoverBehavior : ConversationBehavior
    {
        /// <summary>Room gravity wanted (negative: leave it).</summary>
        public float lowGravity;
        public bool gravOn;
        public bool firstMetOnThisCycle;
        public MoreSlugcats.OraclePanicDisplay panicObject;
        public int panicTimer;
        public int timeUntilNextPanic;

        public SSSleepoverBehavior(SSOracleBehavior owner)
        {
            HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SSSleepoverBehavior self, SSOracleBehavior owner) =>
            {
                self.owner = owner;
                self.ID = MoreSlugcats.MoreSlugcatsEnums.SSOracleBehaviorSubBehavID.SlumberParty;
                self.convoID = MoreSlugcats.MoreSlugcatsEnums.ConversationID.MoonGiveMark;
                self.lowGravity = -1f;
                self.PickNextPanicTime();
            }, this, owner);
        }

        /// <summary>Draws the wait until the next panic fit: 800 to 2400 ticks.</summary>
        public void PickNextPanicTime()
        {
            timeUntilNextPanic = UnityEngine.Random.Range(800, 2400);
        }

        public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SSSleepoverBehavior self) => base.Update(), this);
    }
}
