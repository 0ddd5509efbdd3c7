/*
 * Swaps in custom iterator behavior whenever Main.isParasite reports the story character as a
 * parasite, and otherwise hands each call to the game's original through orig. The sleepover
 * constructor and its Update work as a pair. The constructor sets up the slumber party and greets
 * returning visitors, and the Update picks the introduction action, raises the SLOracleState
 * encounter counters in the save and schedules panic displays. The MeetWhite update and
 * NextCommunication steer the meeting through Moon_AfterGiveMark into Moon_SlumberParty, while the
 * conversation hook queues the replacement lines for the conversations those actions start. The
 * Pebbles hooks lend the player the room of its ctrledreal body during Update, push that body
 * during the mark, and end kill-on-sight with controlling.Burst; shared state is the save
 * counters, owner.conversation, shortcut locking and getToWorking.
 */
using System;
using System.Security.Permissions;
using System.Security;
using BepInEx;
using UnityEngine;
using RWCustom;
using System.Runtime.CompilerServices;
using MoreSlugcats;
using Random = UnityEngine.Random;
using Mono.Cecil;
using MonoMod.Cil;
using MonoMod.RuntimeDetour;
using Noise;
using System.Runtime.InteropServices;
using SlugBase.DataTypes;
using static PathCost.Legality;
using CoralBrain;
using On;

namespace QuasaRen {
    /// <summary>
    /// Holds only static hook bodies. Each receives the stock method as orig and must call it
    /// itself whenever the stock behavior should run.
    /// </summary>
    internal static class OracleStuff
    {
        /// <summary>
        /// Replaces the sleepover constructor for parasite story runs without calling orig, so
        /// every field the sub-behavior needs is assigned here by hand. Non-story sessions and
        /// other characters get the stock constructor.
        /// </summary>
        public static void OracleSleepoverBehaviorCtor(On.SSOracleBehavior.SSSleepoverBehavior.orig_ctor orig, SSOracleBehavior.SSSleepoverBehavior self, SSOracleBehavior owner)
        {
            if (Main.game.IsStorySession && Main.isParasite(Main.game.StoryCharacter))
            {
                self.owner = owner;
                self.ID = MoreSlugcatsEnums.SSOracleBehaviorSubBehavID.SlumberParty;
                self.convoID = MoreSlugcatsEnums.ConversationID.MoonGiveMark;
                self.PickNextPanicTime();
                self.lowGravity = -1f;
                // First-visit test: it is true when no encounter has been counted yet, or when
                // none was counted with the mark but the save holds the mark now. For example,
                // playerEncounters 3, playerEncountersWithMark 0 and theMark true picks this
                // branch once more. The counters are not raised in this branch; the
                // Moon_SlumberParty update raises them when it starts the introduction.
                if (Main.game.GetStorySession.saveState.miscWorldSaveData.SLOracleState.playerEncounters <= 0 || (Main.game.GetStorySession.saveState.miscWorldSaveData.SLOracleState.playerEncountersWithMark <= 0 && Main.game.GetStorySession.saveState.deathPersistentSaveData.theMark))
                {
                    // Intro path: the oracle is set working with gravity on, SS music off and
                    // shortcuts locked, until the Moon_AfterGiveMark or Moon_BeforeGiveMark
                    // timelines call UnlockShortcuts.
                    owner.getToWorking = 1f;
                    self.gravOn = true;
                    self.firstMetOnThisCycle = true;
                    self.owner.TurnOffSSMusic(true);
                    // Only a player who entered without the mark hears this talk sound. A marked
                    // player is sent to Moon_AfterGiveMark by the Update hook and gets the
                    // MoonGiveMarkAfter conversation there instead.
                    if (!owner.playerEnteredWithMark)
                    {
                        self.owner.voice = self.oracle.room.PlaySound(SoundID.SL_AI_Talk_4, self.oracle.firstChunk);
                        self.owner.voice.requireActiveUpkeep = true;
                    }
                    owner.LockShortcuts();
                }
                else
                {
                    // Return visit: both counters rise here, the with-mark one only when the save
                    // holds the mark, so the next constructor call lands in this branch again.
                    Main.game.GetStorySession.saveState.miscWorldSaveData.SLOracleState.playerEncounters++;
                    if (Main.game.GetStorySession.saveState.deathPersistentSaveData.theMark)
                    {
                        Main.game.GetStorySession.saveState.miscWorldSaveData.SLOracleState.playerEncountersWithMark++;
                    }
                    // A leftover conversation is torn down and nothing else runs. On that visit
                    // there is no greeting and no gravity or music change.
                    if (self.owner.conversation != null)
                    {
                        self.owner.conversation.Destroy();
                        self.owner.conversation = null;
                    }
                    else
                    {
                        self.owner.TurnOffSSMusic(true);
                        owner.getToWorking = 1f;
                        self.gravOn = true;
                        // Each greeting comes from fresh Random.value draws. The first line is
                        // chosen 30% of the time. The second takes 60% of the remaining 70%, which
                        // is 42%. The third gets the other 28%. Players without the mark get no
                        // greeting.
                        if (Main.game.GetStorySession.saveState.deathPersistentSaveData.theMark)
                        {
                            if (Random.value < 0.3f)
                            {
                                self.dialogBox.NewMessage(self.Translate("You have returned! You shouldn't be here, but I suppose that doesn't matter... to you atleast."), 0);
                            }
                            else if (Random.value < 0.6f)
                            {
                                self.dialogBox.NewMessage(self.Translate("Thank you for visiting me, but again, it is dangerous here."), 0);
                            }
                            else
                                self.dialogBox.NewMessage(self.Translate("Welcome back little messenger. I don't recommend staying for too long."), 0);
                        }
                    }
                }
            }
            else
                orig.Invoke(self, owner);
        }

        /// <summary>
        /// Takes over four MeetWhite actions for parasite characters and leaves every other action
        /// to orig. Each step is timed by comparing inActionCounter against fixed thresholds.
        /// </summary>
        public static void OracleMeetWhiteUpdate(On.SSOracleBehavior.SSOracleMeetWhite.orig_Update orig, SSOracleBehavior.SSOracleMeetWhite self)
        {
            if (!Main.isParasite(Main.game.StoryCharacter))
            {
                orig.Invoke(self);
                return;
            }
            // ThirdCurious timeline: look around, greet at 180, show a projection circle at the
            // player from 460, and hand over to MeetWhite_StartDialog after 770.
            if (self.action == MoreSlugcatsEnums.SSOracleBehaviorAction.MeetWhite_ThirdCurious && Main.isParasite(self.oracle.room.game.StoryCharacter))
            {
                self.owner.movementBehavior = SSOracleBehavior.MovementBehavior.Investigate;
                // Fires at 1, 181, 361 and so on, giving a new random investigate angle every 180
                // counts.
                if (self.inActionCounter % 180 == 1)
                {
                    self.owner.investigateAngle = UnityEngine.Random.value * 360f;
                }
                if (self.inActionCounter == 180)
                {
                    self.dialogBox.NewMessage(self.Translate("Hello there."), 0);
                    // Languages other than English get a different second line. Both lines pass
                    // through Translate.
                    if (self.owner.rainWorld.inGameTranslator.currentLanguage != InGameTranslator.LanguageID.English)
                    {
                        self.dialogBox.NewMessage(self.Translate("...is this reaching you?"), 0);
                    }
                    else
                    {
                        self.dialogBox.NewMessage(self.Translate("Are my words reaching you?"), 0);
                    }
                }
                if (self.inActionCounter == 460)
                {
                    self.myProjectionCircle = new MoreSlugcats.ProjectionCircle(self.player.mainBodyChunk.pos, 0f, 3f);
                    self.oracle.room.AddObject(self.myProjectionCircle);
                }
                // From 461 on, one count after the circle was made, it grows and follows the
                // player 10 units to its left. Lerp clamps t to 0..1 over 150 counts, and the
                // doubling makes the radius full at the halfway point. At 490, t is 0.2 and the
                // radius is 7.2; from 535 on it stays 18.
                if (self.inActionCounter > 460)
                {
                    float t = Mathf.Lerp(0f, 1f, (self.inActionCounter - 460f) / 150f);
                    self.myProjectionCircle.radius = 18f * Mathf.Clamp(t * 2f, 0f, 1f);
                    self.myProjectionCircle.pos = new Vector2(self.player.mainBodyChunk.pos.x - 10f, self.player.mainBodyChunk.pos.y);
                }
                if (self.inActionCounter > 770)
                {
                    self.owner.NewAction(MoreSlugcatsEnums.SSOracleBehaviorAction.MeetWhite_StartDialog);
                }
            }
            else if (self.action == SSOracleBehavior.Action.MeetWhite_Shocked && Main.isParasite(self.oracle.room.game.StoryCharacter))
            {
                // Shocked: once the count passes 20, the SS oracle moves on to the mark talk. It
                // goes through General_GiveMark first when the player came in without the mark,
                // and afterGiveMarkAction names the action that follows the gift.
                if (self.oracle.ID == Oracle.OracleID.SS)
                {
                    self.movementBehavior = SSOracleBehavior.MovementBehavior.KeepDistance;
                    if (self.inActionCounter > 20)
                    {
                        if (self.owner.playerEnteredWithMark)
                        {
                            self.owner.NewAction(SSOracleBehavior.Action.General_MarkTalk);
                        }
                        else
                        {
                            self.owner.NewAction(SSOracleBehavior.Action.General_GiveMark);
                            self.owner.afterGiveMarkAction = SSOracleBehavior.Action.General_MarkTalk;
                        }
                    }
                }
                else
                {
                    // Any other oracle investigates. With the mark it waits 240 counts before
                    // Moon_AfterGiveMark; without it, 120 counts before MeetWhite_Curious.
                    self.owner.movementBehavior = SSOracleBehavior.MovementBehavior.Investigate;
                    if (self.owner.playerEnteredWithMark)
                    {
                        if (self.inActionCounter > 240)
                        {
                            self.owner.NewAction(MoreSlugcatsEnums.SSOracleBehaviorAction.Moon_AfterGiveMark);
                        }
                    }
                    else
                    {
                        if (self.inActionCounter > 120)
                        {
                            self.owner.NewAction(SSOracleBehavior.Action.MeetWhite_Curious);
                        }
                    }
                }
            }
            else if (self.action == MoreSlugcatsEnums.SSOracleBehaviorAction.Moon_AfterGiveMark && Main.isParasite(self.oracle.room.game.StoryCharacter))
            {
                // Shortcuts are locked again on every call until the MoonGiveMarkAfter
                // conversation ends.
                self.owner.LockShortcuts();
                self.movementBehavior = SSOracleBehavior.MovementBehavior.Investigate;
                // Starts MoonGiveMarkAfter once at count 80, unless that conversation is already
                // the running one.
                if (self.inActionCounter == 80 && (self.owner.conversation == null || self.owner.conversation.id != MoreSlugcatsEnums.ConversationID.MoonGiveMarkAfter))
                {
                    self.owner.InitateConversation(MoreSlugcatsEnums.ConversationID.MoonGiveMarkAfter, self);
                }
                // After 80 the action ends when there is no conversation or the MoonGiveMarkAfter
                // one is slated for deletion. It then unlocks shortcuts, drops the conversation,
                // sets getToWorking and moves to Moon_SlumberParty.
                if (self.inActionCounter > 80 && (self.owner.conversation == null || (self.owner.conversation != null && self.owner.conversation.id == MoreSlugcatsEnums.ConversationID.MoonGiveMarkAfter && self.owner.conversation.slatedForDeletion)))
                {
                    self.owner.UnlockShortcuts();
                    self.owner.conversation = null;
                    self.owner.getToWorking = 1f;
                    self.owner.NewAction(MoreSlugcatsEnums.SSOracleBehaviorAction.Moon_SlumberParty);
                }
            }
            else
            {
                // Moon_BeforeGiveMark skips orig here for parasites; the sleepover Update hook
                // runs that action's timeline instead.
                if (self.action == MoreSlugcatsEnums.SSOracleBehaviorAction.Moon_BeforeGiveMark && Main.isParasite(self.oracle.room.game.StoryCharacter))
                {
                    return;
                }
                orig.Invoke(self);
            }
        }

        /// <summary>
        /// Drives the slumber party and the unmarked introduction for parasite characters. Other
        /// actions and characters go to orig.
        /// </summary>
        public static void OracleSleepOverBehaviorUpdate(On.SSOracleBehavior.SSSleepoverBehavior.orig_Update orig, SSOracleBehavior.SSSleepoverBehavior self)
        {
            if (!Main.isParasite(Main.game.StoryCharacter))
            {
                orig.Invoke(self);
                return;
            }
            if (self.action == MoreSlugcatsEnums.SSOracleBehaviorAction.Moon_SlumberParty && Main.isParasite(self.oracle.room.game.StoryCharacter))
            {
                // This is the same first-encounter test as in the constructor. The counters rise
                // right after (the with-mark one only with the mark), so the introduction is
                // chosen only once.
                if (Main.game.GetStorySession.saveState.miscWorldSaveData.SLOracleState.playerEncounters <= 0 || Main.game.GetStorySession.saveState.miscWorldSaveData.SLOracleState.playerEncountersWithMark <= 0 && Main.game.GetStorySession.saveState.deathPersistentSaveData.theMark)
                {
                    // Marked players go to Moon_AfterGiveMark and its conversation, unmarked ones
                    // to the sound-only Moon_BeforeGiveMark timeline.
                    self.owner.NewAction(self.owner.playerEnteredWithMark ? MoreSlugcatsEnums.SSOracleBehaviorAction.Moon_AfterGiveMark : MoreSlugcatsEnums.SSOracleBehaviorAction.Moon_BeforeGiveMark);
                    Main.game.GetStorySession.saveState.miscWorldSaveData.SLOracleState.playerEncounters++;
                    if (Main.game.GetStorySession.saveState.deathPersistentSaveData.theMark)
                    {
                        Main.game.GetStorySession.saveState.miscWorldSaveData.SLOracleState.playerEncountersWithMark++;
                    }
                }
                // While no panic display exists, the timer climbs by 4 per call and stays frozen
                // while the oracle inspects a pearl. Once it exceeds timeUntilNextPanic, it
                // resets, a new limit is picked and a display is added. With a limit of 2000, that
                // takes 501 calls.
                if (self.panicObject == null)
                {
                    self.lowGravity = -1f;
                    if (self.owner.inspectPearl == null)
                    {
                        self.panicTimer += 4;
                    }
                    if (self.panicTimer > self.timeUntilNextPanic)
                    {
                        self.panicTimer = 0;
                        self.PickNextPanicTime();
                        self.panicObject = new MoreSlugcats.OraclePanicDisplay(self.oracle);
                        self.oracle.room.AddObject(self.panicObject);
                    }
                }
            }
            else if (self.action == MoreSlugcatsEnums.SSOracleBehaviorAction.Moon_BeforeGiveMark && Main.isParasite(self.oracle.room.game.StoryCharacter))
            {
                // Sound-only introduction for unmarked players. Talk sounds play at 60, 120, 320,
                // 840 and 920, and a forced panic display appears at 390. After 1020, shortcuts
                // unlock and the party resumes.
                self.owner.LockShortcuts();
                self.movementBehavior = SSOracleBehavior.MovementBehavior.Investigate;
                if (self.inActionCounter == 60)
                {
                    self.owner.voice = self.oracle.room.PlaySound(SoundID.SL_AI_Talk_1, self.oracle.firstChunk);
                }
                if (self.inActionCounter == 120)
                {
                    self.owner.voice = self.oracle.room.PlaySound(SoundID.SL_AI_Talk_2, self.oracle.firstChunk);
                }
                if (self.inActionCounter == 320)
                {
                    self.owner.voice = self.oracle.room.PlaySound(SoundID.SL_AI_Talk_3, self.oracle.firstChunk);
                }
                if (self.inActionCounter == 390)
                {
                    // Resets the panic timer and picks a new limit, so the scheduled panics in
                    // Moon_SlumberParty count from zero after this scripted one.
                    self.panicTimer = 0;
                    self.PickNextPanicTime();
                    self.panicObject = new MoreSlugcats.OraclePanicDisplay(self.oracle);
                    self.oracle.room.AddObject(self.panicObject);
                }
                if (self.inActionCounter == 840)
                {
                    self.owner.voice = self.oracle.room.PlaySound(SoundID.SL_AI_Talk_4, self.oracle.firstChunk);
                }
                if (self.inActionCounter == 920)
                {
                    self.owner.voice = self.oracle.room.PlaySound(SoundID.SL_AI_Talk_5, self.oracle.firstChunk);
                }
                if (self.inActionCounter > 1020)
                {
                    // Clearing the conversation and setting getToWorking repeats the end of
                    // Moon_AfterGiveMark, so both introductions leave the owner in the same state.
                    self.owner.UnlockShortcuts();
                    self.owner.conversation = null;
                    self.owner.getToWorking = 1f;
                    self.owner.NewAction(MoreSlugcatsEnums.SSOracleBehaviorAction.Moon_SlumberParty);
                }
            }
            else
                orig.Invoke(self);
        }
        /// <summary>
        /// Skips UrgeAlong entirely for parasite story runs while the save lacks the mark. With the
        /// mark, or for any other character, orig runs.
        /// </summary>
        public static void OracleUrgeAlong(On.SSOracleBehavior.orig_UrgeAlong orig, SSOracleBehavior self)
        {
            if (Main.game.IsStorySession && Main.isParasite(Main.game.StoryCharacter) && !Main.game.GetStorySession.saveState.deathPersistentSaveData.theMark)
            {
                return;
            }
            else
                orig.Invoke(self);
        }
        /// <summary>
        /// Forwards to orig on both branches, so SeePlayer keeps its stock behavior for every
        /// character.
        /// </summary>
        public static void OracleSeePlayer(On.SSOracleBehavior.orig_SeePlayer orig, SSOracleBehavior self)
        {
            if (!Main.isParasite(Main.game.StoryCharacter))
            {
                orig.Invoke(self);
                return;
            }
            else
                orig.Invoke(self);
        }

        /// <summary>
        /// Wraps the oracle Update for parasite characters. Before orig it lends the player the
        /// room of its ctrledreal body and applies the mark push; after orig it clears the lent
        /// room.
        /// </summary>
        public static void PebblesUpdate(On.SSOracleBehavior.orig_Update orig, SSOracleBehavior self, bool eu)
        {
            #region not parasitic
            if (!Main.isParasite(Main.game.StoryCharacter))
            {
                orig.Invoke(self, eu);
                return;
            }
            #endregion

            // On the DM oracle, pearlPickupReaction is cleared before orig runs on each call.
            if (Main.isParasite(Main.game.StoryCharacter) && self.oracle.ID == MoreSlugcats.MoreSlugcatsEnums.OracleID.DM)
            {
                if (self.pearlPickupReaction == true)
                {
                    self.pearlPickupReaction = false;
                }
            }
            // Records whether player.room was overwritten, so only a lent room is cleared after
            // orig.
            bool roomBorrowed = false;

            if (self.player != null)
            {
                if (Main.isParasitizing(self.player))
                {
                    // While parasitizing, the player's room is set to that of its ctrledreal body
                    // for the length of orig, which then treats the player as being in that room.
                    if (self.player.vars().ctrledreal != null)
                    {
                        self.player.room = self.player.vars().ctrledreal.room;
                        roomBorrowed = true;
                    }
                }
                // The mark push runs for counts 31 to 299, or at any count for the DM oracle when
                // MoreSlugcats is on.
                if (self.action == SSOracleBehavior.Action.General_GiveMark && (self.inActionCounter > 30 && self.inActionCounter < 300 || (ModManager.MSC && self.oracle.ID == MoreSlugcats.MoreSlugcatsEnums.OracleID.DM)))
                {
                    // Push toward the middle of tile (24, 14). The offset is clamped to 40 units
                    // and divided by 40, so its length is at most 1. It is then scaled by 2.8 and
                    // by a ramp running from 0 at count 30 to 1 at 160. A body 100 units away at
                    // count 95 gets 1.4 per call, and so does one 20 units away at count 160.
                    Vector2 push = Vector2.ClampMagnitude(self.oracle.room.MiddleOfTile(24, 14) - self.player.mainBodyChunk.pos, 40f) / 40f * 2.8f * Mathf.InverseLerp(30f, 160f, self.inActionCounter);
                    if (ModManager.CoopAvailable)
                    {
                        // In co-op every parasitizing player's host is pushed. Otherwise
                        // only the tracked player's host is pushed.
                        foreach (Player item in self.PlayersInRoom)
                        {
                            if (Main.isParasitizing(item))
                            {
                                item.vars().ctrledreal.mainBodyChunk.vel += push;
                                // The 20-count stun is renewed on each call below count 300. Past
                                // that, only the DM case still pushes, and it no longer stuns.
                                if (self.inActionCounter < 300)
                                {
                                    item.vars().ctrledreal.Stun(20);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Main.isParasitizing(self.player))
                        {
                            self.player.vars().ctrledreal.mainBodyChunk.vel += push;
                            if (self.inActionCounter < 300)
                            {
                                self.player.vars().ctrledreal.Stun(20);
                            }
                        }
                    }
                }
            }

            orig.Invoke(self, eu);
            // Sets the room back to null only if it was lent and the player is still parasitizing.
            if (roomBorrowed && Main.isParasitizing(self.player))
            {
                self.player.room = null;
            }
        }
        /// <summary>
        /// Handles kill-on-sight for any parasitizing player whose ctrledreal is set, whatever the
        /// story character. With MMF, the first 200 throw-out counts are left to orig.
        /// </summary>
        public static void PebblesThrowOutUpdate(On.SSOracleBehavior.ThrowOutBehavior.orig_Update orig, SSOracleBehavior.ThrowOutBehavior self)
        {
            if (self.action == SSOracleBehavior.Action.ThrowOut_KillOnSight)
            {
                if (!(ModManager.MMF && self.owner.throwOutCounter < 200))
                {
                    // Also keeps going after death while killFac is past 0.5, so a charge already
                    // under way still completes.
                    if ((!self.player.dead || self.owner.killFac > 0.5f) && self.player.room == self.oracle.room && Main.isParasitizing(self.player) && self.player.vars().ctrledreal != null)
                    {
                        // killFac rises 0.025 per call, about 40 calls from 0 to 1. At 1, the
                        // player is flung, 20 sparks appear, controlling bursts and killFac
                        // returns to 0.
                        self.owner.killFac += 0.025f;
                        if (self.owner.killFac >= 1f)
                        {
                            self.player.mainBodyChunk.vel += Custom.RNV() * 12f;
                            for (int i = 0; i < 20; i++)
                            {
                                self.oracle.room.AddObject(new Spark(self.player.mainBodyChunk.pos, Custom.RNV() * UnityEngine.Random.value * 40f, new Color(1f, 1f, 1f), null, 30, 120));
                            }
                            self.player.vars().controlling.Burst(false);
                            self.owner.killFac = 0f;
                        }
                        // Returning here skips orig's own kill handling while this charge applies.
                        return;
                    }
                }
            }
            orig.Invoke(self);
        }
        /// <summary>
        /// Replaces conversation events for the MelnozoParasite story character. Any other
        /// character, conversation or oracle falls through to orig.
        /// </summary>
        public static void PebblesDialogue(On.SSOracleBehavior.PebblesConversation.orig_AddEvents orig, SSOracleBehavior.PebblesConversation self)
        {
            if (!Main.isParasite(Main.game.StoryCharacter))
            {
                orig.Invoke(self);
                return;
            }
            if (self.owner.oracle.room.game.IsStorySession && self.owner.oracle.room.game.StoryCharacter == new SlugcatStats.Name("MelnozoParasite"))
            {
                // The Pebbles_White script on a non-DM oracle. The SpecialEvent entries maskoff,
                // removepoison and maskon are queued in that order between the lines; this method
                // only adds them.
                if (self.id == Conversation.ID.Pebbles_White && self.owner.oracle.ID != MoreSlugcats.MoreSlugcatsEnums.OracleID.DM)
                {
                    self.events.Add(new Conversation.TextEvent(self, 0, ".  .  .", 30));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("How interesting..."), 100));
                    self.events.Add(new Conversation.SpecialEvent(self, 0, "maskoff"));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("I must say, its been quite a few cycles since i've encountered a messenger. One with a particularly unpleasant creator..."), 0));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("As much as I don't particularly care, I must warn you.<LINE>Your master is an interesting individual. While he may be your saviour, he is not as benevolent as he may seem."), 0));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("He has shown repeated hostility towards other iterators, for which I am one of them."), 0));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("However, those who acknowledged, and showed hostility in response, seem to have been targeted by specialized<LINE>purposed organisms made for causing damage. I was not targeted due to the response I gave, or lack thereof."), 0));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("So far, it appears you have been behaving yourself infront of him. You should continue with the act,<LINE>however I recommend you take action soon. In particular, he plans on disposing of you."), 0));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("There is a component within your mask that will inject you with a deadly disease.<LINE>It seems to be similar to one of my previous visitors', though the only difference being that it is not as delayed."), 0));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("For now, I will remove the component. Do not mistake this as an act of generosity. I despise your master as much as the others do."), 0));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("This is primarily an attempt to further delay his research into your abilities,<LINE>of which he may have many different applications for it, all of them I find to be... Unethical, at best."), 0));
                    self.events.Add(new Conversation.SpecialEvent(self, 0, "removepoison"));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("Allow me to just..."), 100));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("There. I have permanently removed the component.<LINE>With the changes I was able to apply, they should go unnoticed."), 0));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("If you wish to escape, I recommend heading west into the Farm Arrays,<LINE>and then down into the depths, as far as you can reach."), 0));
                    self.events.Add(new Conversation.SpecialEvent(self, 0, "maskon"));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("..."), 100));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("That is all I can do. Good luck, little messenger."), 0));
                    // Returning here keeps orig from appending its default lines after this
                    // script.
                    return;
                }
                else if (self.id == MoreSlugcats.MoreSlugcatsEnums.ConversationID.MoonGiveMark || self.id == MoreSlugcatsEnums.ConversationID.MoonGiveMarkAfter)
                {
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("..."), 0));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("Little creature, you are not safe here! My structure is at the brink of collapse, I recommend you..."), 0));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("I recommend..."), -15));
                    self.events.Add(new Conversation.SpecialEvent(self, 0, ("panic")));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("..."), 720));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("...I highly recommend you leave quickly, before anything bad happens to you!"), 30));
                    self.events.Add(new Conversation.TextEvent(self, 0, self.Translate("Please, for your own sake."), 30));
                    return;
                }
            }
            orig.Invoke(self);
        }
        /// <summary>
        /// Times the MeetWhite_Talking voice clips for parasite characters in place of orig.
        /// </summary>
        public static void OracleNextCommunication(On.SSOracleBehavior.SSOracleMeetWhite.orig_NextCommunication orig, SSOracleBehavior.SSOracleMeetWhite self)
        {
            if (Main.isParasite(self.oracle.room.game.StoryCharacter))
            {
                if (self.action == SSOracleBehavior.Action.MeetWhite_Talking)
                {
                    if (self.oracle.ID == MoreSlugcatsEnums.OracleID.DM)
                    {
                        // Each call plays the clip for the current index, then moves to the next.
                        // Pauses of 10, 70 and 170 are set after clips 0, 1 and 3; clip 2 leaves
                        // communicationPause as it was. Indexes past 3 only count up.
                        switch (self.communicationIndex)
                        {
                            case 0:
                                self.voice = self.oracle.room.PlaySound(SoundID.SL_AI_Talk_1, self.oracle.firstChunk);
                                self.voice.requireActiveUpkeep = true;
                                self.communicationPause = 10;
                                break;
                            case 1:
                                self.voice = self.oracle.room.PlaySound(SoundID.SL_AI_Talk_2, self.oracle.firstChunk);
                                self.voice.requireActiveUpkeep = true;
                                self.communicationPause = 70;
                                break;
                            case 2:
                                self.voice = self.oracle.room.PlaySound(SoundID.SL_AI_Talk_3, self.oracle.firstChunk);
                                self.voice.requireActiveUpkeep = true;
                                break;
                            case 3:
                                self.voice = self.oracle.room.PlaySound(SoundID.SL_AI_Talk_4, self.oracle.firstChunk);
                                self.voice.requireActiveUpkeep = true;
                                self.communicationPause = 170;
                                break;
                        }
                        self.communicationIndex++;
                        return;
                    }
                    // Other oracles jump straight to index 4, the value the DM sequence reaches
                    // after its four clips.
                    self.communicationIndex = 4;
                    return;
                }
            }
            orig.Invoke(self);
        }
    }
}
