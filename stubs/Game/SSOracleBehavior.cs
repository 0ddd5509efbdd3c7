// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

/// <summary>
/// What an iterator does: its current action (counted in ticks since it began), the player it
/// attends to, its conversation and its sub-behaviour. Deciding what to do next is not rebuilt:
/// actions change only through <see cref="NewAction"/>.
/// </summary>
public partial class SSOracleBehavior
{
    public Oracle oracle;
    public Player player;
    public Action action;
    /// <summary>Ticks since the current action began.</summary>
    public int inActionCounter;
    public Action afterGiveMarkAction;
    public MovementBehavior movementBehavior = MovementBehavior.Idle;
    public float investigateAngle;
    public bool playerEnteredWithMark;
    public float getToWorking;
    public float killFac;
    public int throwOutCounter;
    public bool pearlPickupReaction = true;
    /// <summary>The pearl being read, or null.</summary>
    public PhysicalObject inspectPearl;
    public ChunkSoundEmitter voice;
    public PebblesConversation conversation;
    public SubBehavior currSubBehavior;
    /// <summary>Whether the room's shortcuts are locked.</summary>
    public bool shortcutsLocked;
    global::HUD.DialogBox ownDialogBox;

    public SSOracleBehavior(Oracle oracle)
    {
        this.oracle = oracle;
        if (oracle.room != null && oracle.room.game != null && oracle.room.game.IsStorySession) playerEnteredWithMark = oracle.room.game.GetStorySession.saveState.deathPersistentSaveData.theMark;
    }

    public RainWorld rainWorld => oracle.room.game.rainWorld;

    /// <summary>The dialog box the iterator speaks through: the first camera's HUD one when there is a HUD.</summary>
    public global::HUD.DialogBox dialogBox
    {
        get
        {
            global::HUD.HUD hud = oracle.room != null && oracle.room.game != null && oracle.room.game.cameras != null && oracle.room.game.cameras.Length > 0 ? oracle.room.game.cameras[0].hud : null;
            if (hud != null) return hud.dialogBox ?? hud.InitDialogBox();
            return ownDialogBox ?? (ownDialogBox = new global::HUD.DialogBox(null));
        }
    }

    /// <summary>Players (realized) in the iterator's room.</summary>
    public List<Player> PlayersInRoom
    {
        get
        {
            List<Player> list = new List<Player>();
            if (oracle.room == null || oracle.room.game == null) return list;
            foreach (AbstractCreature p in oracle.room.game.Players)
                if (p.realizedCreature is Player pl && pl.room == oracle.room) list.Add(pl);
            return list;
        }
    }

    public string Translate(string s) => rainWorld != null && rainWorld.inGameTranslator != null ? rainWorld.inGameTranslator.Translate(s) : s;

    /// <summary>Starts another action; its tick counter starts from 0.</summary>
    public void NewAction(Action nextAction)
    {
        action = nextAction;
        inActionCounter = 0;
    }

    public void LockShortcuts() { shortcutsLocked = true; }
    public void UnlockShortcuts() { shortcutsLocked = false; }

    /// <summary>Music is not played.</summary>
    public void TurnOffSSMusic(bool abruptEnd) { }

    /// <summary>Starts a conversation (its events are added when it is made).</summary>
    public void InitateConversation(Conversation.ID convoId, ConversationBehavior convBehav)
    {
        conversation = new PebblesConversation(this, convBehav, convoId, dialogBox);
    }

    /// <summary>Hurries a slow player along (the iterator's reaction is not rebuilt).</summary>
    public virtual void UrgeAlong() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SSOracleBehavior self) => { }, this);

    /// <summary>One tick: the action's counter, the conversation and the sub-behaviour.</summary>
    public virtual void Update(bool eu) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SSOracleBehavior self, bool eu) =>
    {
        self.inActionCounter++;
        if (self.conversation != null)
        {
            if (self.conversation.slatedForDeletion) self.conversation = null;
            else self.conversation.Update();
        }
        if (self.currSubBehavior != null) self.currSubBehavior.Update();
    }, this, eu);

    /// <summary>The iterator notices the player (its reaction is not rebuilt).</summary>
    public virtual void SeePlayer() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SSOracleBehavior self) => { }, this);
}
