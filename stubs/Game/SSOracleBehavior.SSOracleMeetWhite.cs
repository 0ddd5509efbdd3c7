// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class SSOracleBehavior
{
    /// <summary>The first meeting with the player: a scripted talk, line by line.</summary>
    public partial class SSOracleMeetWhite : ConversationBehavior
    {
        public MoreSlugcats.ProjectionCircle myProjectionCircle;

        public SSOracleMeetWhite(SSOracleBehavior owner) : base(owner, SubBehavID.MeetWhite, Conversation.ID.Pebbles_White) { }

        /// <summary>Goes on to the next line of the talk.</summary>
        public virtual void NextCommunication() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SSOracleMeetWhite self) =>
        {
            self.communicationIndex++;
        }, this);

        /// <summary>Counts down the pause between lines, then says the next one.</summary>
        public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SSOracleMeetWhite self) =>
        {
            if (self.communicationPause > 0) self.communicationPause--;
            else self.NextCommunication();
        }, this);
    }
}
