// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class SSOracleBehavior
{
    /// <summary>A conversation of an iterator; its lines are added when it is made.</summary>
    public partial class PebblesConversation : Conversation
    {
        public SSOracleBehavior owner;
        public ConversationBehavior convBehav;

        public PebblesConversation(SSOracleBehavior owner, ConversationBehavior convBehav, ID id, global::HUD.DialogBox dialogBox) : base(id, dialogBox)
        {
            this.owner = owner;
            this.convBehav = convBehav;
            AddEvents();
        }

        public string Translate(string s) => owner.Translate(s);

        /// <summary>Adds the conversation's lines (the game's own scripts are not shipped, so none).</summary>
        public virtual void AddEvents() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (PebblesConversation self) => { }, this);
    }
}
