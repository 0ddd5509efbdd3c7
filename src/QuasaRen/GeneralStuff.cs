/*
 * Hook handlers for Rain World that adapt the game to a player who parasitizes and steers another
 * creature: camera following, HUD meters, control hints, AI perception, shortcuts, saving, and a
 * "blindness" render mode. InitHooks subscribes only the game constructor handler. The other
 * methods have the signatures of MonoMod On and IL hook handlers: On handlers wrap the original
 * call, and IL handlers splice delegates into matched instruction sequences. They share the static
 * state on Main (game, hudstuff, canApplyBlindness, movementBasedVision and several flags).
 * RainworldGameCtor sets Main.game before the game is built, and most handlers read it later.
 * Several handlers swap a room pointer, a grasp or a room's creature list just before the original
 * call and undo the swap right after it.
 */
using System;
using System.Collections.Generic;
using Mono.Cecil.Cil;
using MonoMod.Cil;
using RWCustom;
using UnityEngine;

namespace QuasaRen
{
    internal static class GeneralStuff
    {
        /// <summary>
        /// Only the RainWorldGame constructor hook is attached here; it resets Main's per-game
        /// state and sets Main.game, which most handlers below read.
        /// </summary>
        public static void InitHooks()
        {
            On.RainWorldGame.ctor += RainworldGameCtor;
        }

        /// <summary>
        /// A creature counts as dead or dying when its dead flag is set or when its state is a
        /// HealthState with health at or below zero. For example, health 0 with dead still false
        /// returns true. A creature whose state is not a HealthState counts only through the dead
        /// flag.
        /// </summary>
        public static bool creatureDeadOrDying(Creature creature)
        {
            return creature.dead || ((creature.State is HealthState hs) && hs.health <= 0f);
        }

        /// <summary>
        /// Runs the original meter update first, then gives the meter a focus when none is set and
        /// camera 0 follows a parasite-controlled creature. The focus is the player state of that
        /// creature's controller.
        /// </summary>
        public static void JollyMeterUpdate(On.JollyCoop.JollyHUD.JollyMeter.orig_Update orig, JollyCoop.JollyHUD.JollyMeter self)
        {
            orig.Invoke(self);
            if (self.hud.owner != null && self.hud.owner is Player)
            {
                Player pla = self.hud.owner as Player;
                if (pla != null && pla.room != null)
                {
                    // Only the first camera is consulted, even in co-op.
                    AbstractCreature crit = pla.room.game.cameras[0].followAbstractCreature;
                    // The focus is filled only while it is null, so a focus the original already
                    // chose is kept.
                    if (self.playerStateFocusedByCamera == null && crit != null && Main.isParasiteControlled(crit))
                    {
                        self.playerStateFocusedByCamera = crit.vars().controller.playerState;
                    }
                }
            }
        }

        public static bool CheckInitIssuesOverride(On.ModManager.orig_CheckInitIssues orig, Action<string> onIssue)
        {
            // Passes the call and its issue callback straight to the original and returns its
            // result unchanged.
            return orig.Invoke(onIssue);
        }

        /// <summary>
        /// After the original water update, overwrites the first column of camerasOutOfBreathFac
        /// for every camera row whose followed creature is a realized AirBreatherCreature. The loop
        /// runs over the array's first dimension and indexes room.game.cameras with the same i, so
        /// there must be at least that many cameras.
        /// </summary>
        public static void WaterUpdate(On.Water.orig_Update orig, Water self)
        {
            orig.Invoke(self);
            for (int i = 0; i < self.camerasOutOfBreathFac.GetLength(0); i++)
            {
                if (self.room.game.cameras[i].followAbstractCreature != null
                    && self.room.game.cameras[i].followAbstractCreature.realizedCreature != null
                    && self.room.game.cameras[i].followAbstractCreature.realizedCreature is AirBreatherCreature)
                {
                    if (self.room.game.cameras[i].followAbstractCreature.realizedCreature.dead)
                    {
                        // For a dead breather, the factor eases toward 0 instead of dropping at
                        // once: a lerp step of 0.2 plus a tick of 0.05 per update.
                        self.camerasOutOfBreathFac[i, 0] = Custom.LerpAndTick(self.camerasOutOfBreathFac[i, 0], 0f, 0.2f, 0.05f);
                    }
                    else
                    {
                        // InverseLerp(-0.2, -1, lungs) is 0 while lungs is -0.2 or higher and
                        // reaches 1 at -1. For example, lungs of -0.6 gives 0.5.
                        self.camerasOutOfBreathFac[i, 0] = Mathf.InverseLerp(-0.2f, -1f, (self.room.game.cameras[i].followAbstractCreature.realizedCreature as AirBreatherCreature).lungs);
                    }
                }
            }
        }

        /// <summary>
        /// When a parasite-controlled creature with live input enters an NPC transportation
        /// shortcut, this picks the destination itself among the room's other NPC transportation
        /// entrances: the nearest one normally, the farthest one while jump is held. It also strips
        /// small needle worm grasps from a controlled big needle worm entering a creature hole. The
        /// original is called at the end in every case.
        /// </summary>
        public static void SuckInCreatureOverride(On.ShortcutHandler.orig_SuckInCreature orig, ShortcutHandler self, Creature creature, Room room, ShortcutData shortCut)
        {
            if (Main.isParasiteControlled(creature)
                && creature.inputWithDiagonals.HasValue
                && shortCut.shortCutType == ShortcutData.Type.NPCTransportation
                )
            {
                // Flag read elsewhere on Main; it is set on every qualifying entry, whether or not
                // a destination is found below.
                Main.npctransporttutorial = true;
                bool foundEntrance = false;
                List<IntVector2> positions = [];
                IntVector2 startpos = default;
                // Entrances are told apart only by StartTile. Every other NPC transport entrance
                // becomes a candidate, and the one matching the entered shortcut's tile becomes
                // the distance origin.
                foreach (ShortcutData sho in room.shortcuts)
                {
                    if (sho.shortCutType == ShortcutData.Type.NPCTransportation && sho.StartTile != shortCut.StartTile)
                    {
                        positions.Add(sho.StartTile);
                    }
                    if (sho.shortCutType == ShortcutData.Type.NPCTransportation && sho.StartTile == shortCut.StartTile)
                    {
                        foundEntrance = true;
                        startpos = sho.StartTile;
                    }
                }
                // If the entered shortcut's tile was not among the room's NPC entrances,
                // NPCTransportationDestination is left as it was.
                if (foundEntrance)
                {
                    // Sentinel for the running best distance. With jump held it starts at
                    // float.MinValue, so the first candidate is always farther. Otherwise it
                    // starts at float.MaxValue, so the first candidate is always nearer.
                    float minormax = creature.inputWithDiagonals.Value.jmp ? float.MinValue : float.MaxValue;
                    foreach (IntVector2 pos in positions)
                    {
                        // Candidates 5 and 12 tiles away give 5 without jump and 12 with jump.
                        // Comparisons are strict, so on equal distances the first candidate in the
                        // list wins. With no candidates the destination stays untouched.
                        if ((Custom.Dist(startpos.ToVector2(), pos.ToVector2()) < minormax && !creature.inputWithDiagonals.Value.jmp)
                            || (Custom.Dist(startpos.ToVector2(), pos.ToVector2()) > minormax && creature.inputWithDiagonals.Value.jmp))
                        {
                            minormax = Custom.Dist(startpos.ToVector2(), pos.ToVector2());
                            creature.NPCTransportationDestination = room.GetWorldCoordinate(pos);
                        }
                    }
                }
            }

            // seems jank... but only seems to be an issue with needle worms...
            if (Main.isParasiteControlled(creature)
                && creature is BigNeedleWorm
                && shortCut.shortCutType == ShortcutData.Type.CreatureHole
                )
            {
                // The loop walks backwards so that indices stay valid if releasing a grasp removes
                // it from grabbedBy.
                for (int j = creature.grabbedBy.Count - 1; j >= 0; j--)
                {
                    if (creature.grabbedBy[j].grabber is SmallNeedleWorm)
                    {
                        creature.grabbedBy[j].Release();
                    }
                }
            }

            // The original runs after the edits above, so it sees the chosen destination and the
            // released grasps.
            orig.Invoke(self, creature, room, shortCut);
        }

        /// <summary>
        /// Finds the point where the shortcut handler loads
        /// betweenRoomsWaitingLobby[index].creature.abstractCreature and calls FollowedByCamera(0).
        /// In front of it, the handler inserts a test that jumps past this sequence when the
        /// waiting creature is parasite-controlled. For such creatures the original camera-follow
        /// check is therefore skipped.
        /// </summary>
        public static void ILShortcutHandlerUpdate(ILContext context)
        {
            ILCursor c = new(context);
            if (!c.TryGotoNext(
                i => i.MatchLdarg(0),
                i => i.MatchLdfld<ShortcutHandler>("betweenRoomsWaitingLobby"),
                i => i.OpCode == OpCodes.Ldloc_S,
                i => i.OpCode == OpCodes.Callvirt,
                i => i.MatchLdfld<ShortcutHandler.Vessel>("creature"),
                i => i.MatchCallvirt<Creature>("get_abstractCreature"),
                i => i.MatchLdcI4(0),
                i => i.MatchCallvirt<AbstractCreature>("FollowedByCamera")))
            {
                // On a mismatch only a log line is written, and the method body is left
                // unmodified.
                Main.logger.LogInfo("PARASITE FAILED TO MATCH ILCURSOR FOR SHORTCUT HANDLER!");
                return;
            }

            c.Emit(OpCodes.Ldarg_0);
            // Local 8 is taken as the lobby index. The pattern checks only that some ldloc.s is
            // used there, not which local.
            c.Emit(OpCodes.Ldloc, 8);
            c.EmitDelegate((ShortcutHandler self, int index) =>
            {
                return Main.isParasiteControlled(self.betweenRoomsWaitingLobby[index].creature);
            });
            ILLabel skipCameraFollow = c.DefineLabel();
            // The delegate's bool is on the stack; true jumps to the label marked below.
            c.Emit(OpCodes.Brtrue_S, skipCameraFollow);
            // Emitting inserted code before the cursor's next instruction, so the cursor still
            // sits on the matched ldarg.0. Moving 9 steps places the label after the eight matched
            // instructions and the one that follows them.
            c.Index += 9;
            c.MarkLabel(skipCameraFollow);
            
        }

        /// <summary>
        /// Finds vessel.creature.abstractCreature.abstractAI.RealAI followed by a brfalse.s, copies
        /// that branch's target, and inserts an earlier test of abstractAI itself that jumps to the
        /// same target. A vessel creature with a null abstractAI then takes the same path as one
        /// whose RealAI is null.
        /// </summary>
        public static void ILFlyingCreatureArrivedInRealizedRoom(ILContext context)
        {
            ILCursor c = new(context);
            if (!c.TryGotoNext(
                            i => i.MatchLdarg(1),
                            i => i.MatchLdfld<ShortcutHandler.Vessel>("creature"),
                            i => i.MatchCallvirt<Creature>("get_abstractCreature"),
                            i => i.MatchLdfld<AbstractCreature>("abstractAI"),
                            i => i.MatchLdfld<AbstractCreatureAI>("RealAI"),
                            i => i.OpCode == OpCodes.Brfalse_S
                        ))
            {
                // On a mismatch the method is left unmodified.
                Main.logger.LogInfo("PARASITE FAILED TO MATCH ILCURSOR FOR FLYING CREATURE ARRIVED IN REALIZED ROOM!");
                return;
            }

            // Five steps from ldarg.1 lands on the brfalse.s that closes the matched pattern.
            c.Index += 5;
            // This check only logs. The operand is read on the next line either way.
            if (c.Next.OpCode != OpCodes.Brfalse_S)
            {
                Main.logger.LogInfo("PARASITE OPCODE MISMATCH FOR BRFALSE_S OPCODE!");
            }
            object branchTarget = c.Next.Operand;
            // Returns to the matched ldarg.1 so that the new test is emitted in front of the whole
            // original load chain.
            c.Index -= 5;

            c.Emit(OpCodes.Ldarg_1);
            c.Emit<ShortcutHandler.Vessel>(OpCodes.Ldfld, "creature");
            c.Emit<Creature>(OpCodes.Callvirt, "get_abstractCreature");
            c.Emit<AbstractCreature>(OpCodes.Ldfld, "abstractAI");
            // If abstractAI is non-null, control falls through into the original loads, which then
            // test RealAI as before.
            c.Emit(OpCodes.Brfalse_S, branchTarget);
        }
        


        /// <summary>
        /// Right after a squad's mission type is set, inserts a delegate that receives local 0 as
        /// the scavenger. If the new mission is to hunt or protect a creature that is parasitizing,
        /// the squad leader remembers the host.
        /// </summary>
        public static void ILScavengersWorldAIUpdate(ILContext context)
        {
            ILCursor c = new(context);
            if (!c.TryGotoNext(
                i => i.MatchCallvirt<ScavengerAbstractAI.ScavengerSquad>("set_missionType"),
                i => i.MatchLdarg(0),
                i => i.OpCode == OpCodes.Ldloc_S,
                i => i.MatchCall<ScavengersWorldAI>("ResetSquadCooldown")))
            {
                Main.logger.LogInfo("PARASITE FAILED TO MATCH ILCURSOR FOR SCAV WORLD AI UPDATE!");
                return;
            }
            // Stepping past set_missionType lets the delegate read the mission just assigned. The
            // delegate consumes only the loaded local and returns nothing, so the original
            // ResetSquadCooldown call sees the same stack.
            c.Index++;
            c.Emit(OpCodes.Ldloc_0);
            c.EmitDelegate((ScavengerAbstractAI scavenger) =>
            {
                // The scavSquadLeaderInformed flag gates the reveal. Once it is true, this
                // delegate adds no further records until something clears it.
                if (!Main.scavSquadLeaderInformed && (scavenger.squad.missionType == ScavengerAbstractAI.ScavengerSquad.MissionID.HuntCreature || scavenger.squad.missionType == ScavengerAbstractAI.ScavengerSquad.MissionID.ProtectCreature)
                    && Main.isParasitizing(scavenger.squad.targetCreature))
                {
                    Main.scavSquadLeaderInformed = true;
                    Main.CustomLog($"{scavenger.squad.targetCreature.vars().controlling} HAS BEEN REVEALED TO SCAV SQUAD LEADER!");
                    // The record holds the ID number of the host the target is controlling, plus
                    // the current cycle number, or 0 outside a story session.
                    scavenger.squad.leader.vars().knownparasitizedcreatures.Add(new Main.ParasiteVariables.RememberedParasiticCreature(scavenger.squad.targetCreature.vars().controlling.ID.number, Main.storysession ? Main.game.GetStorySession.saveState.cycleNumber : 0));
                }
            });
        }

        /// <summary>
        /// With the controlOnConsumption option on, parasite players' dangerGrasp is cleared for
        /// the duration of the original count and then put back. The original therefore counts
        /// those players as if nothing dangerous held them. With the option off, the original runs
        /// untouched.
        /// </summary>
        public static int ArenaPlayersStillActive(On.ArenaGameSession.orig_PlayersStillActive orig, ArenaGameSession self, bool addToAliveTime, bool dontCountSandboxLosers)
        {
            if (!Main.config.controlOnConsumption.Value) return orig.Invoke(self, addToAliveTime, dontCountSandboxLosers);

            // stop grasps
            Creature.Grasp[] grasps = new Creature.Grasp[self.Players.Count];
            // The grasps array is indexed like self.Players. Entries stay null for players that
            // were not changed, and the restore loop relies on that.
            for (int i = 0; i < self.Players.Count; i++)
            {
                // Each realized creature in Players is cast to Player and dereferenced, so a
                // realized non-Player entry would fail here.
                if (self.Players[i].realizedCreature != null
                    && (self.Players[i].realizedCreature as Player).dangerGrasp != null
                    && Main.isParasite(self.Players[i].realizedCreature as Player))
                {
                    grasps[i] = (self.Players[i].realizedCreature as Player).dangerGrasp;
                    (self.Players[i].realizedCreature as Player).dangerGrasp = null;
                }
            }

            int ret = orig.Invoke(self, addToAliveTime, dontCountSandboxLosers);

            // restore grasps
            for (int i = 0; i < self.Players.Count; i++)
            {
                // Only the stashed grasps are put back. For those players, any dangerGrasp the
                // original assigned during the call is replaced by the stashed one.
                if (grasps[i] != null)
                {
                    (self.Players[i].realizedCreature as Player).dangerGrasp = grasps[i];
                }
            }

            return ret;
        }

        /// <summary>
        /// After the original tracker update, a pursuer with a realized AI is made to see the host
        /// that its target player is controlling. This only happens when the pursuer has a room and
        /// the target is parasitizing.
        /// </summary>
        public static void PursuedTrackerUpdate(On.Expedition.ExpeditionGame.PursuedTracker.orig_Update orig, Expedition.ExpeditionGame.PursuedTracker self)
        {
            orig.Invoke(self);
            if (self.pursuer != null && self.pursuer.Room != null)
            {
                if (self.pursuer.abstractAI.RealAI != null
                    && self.targetPlayer != null
                    && Main.isParasitizing(self.targetPlayer))
                {
                    self.pursuer.abstractAI.RealAI.tracker.SeeCreature(self.targetPlayer.vars().controlling);
                }
            }
        }

        /// <summary>
        /// Inserts code after the original stores game.FirstAlivePlayer in local 0. The local is
        /// replaced with Main.FirstAliveNonParasitizedPlayer when both are non-null.
        /// </summary>
        public static void ILSaveStateBringUpToDate(ILContext context)
        {
            ILCursor c = new(context);
            if (!c.TryGotoNext(
                i => i.MatchLdarg(1),
                i => i.MatchCallvirt<RainWorldGame>("get_FirstAlivePlayer"),
                i => i.MatchStloc(0)
                ))
            {
                Main.logger.LogInfo("PARASITE FAILED TO MATCH ILCURSOR FOR SAVESTATE BRINGUPTODATE!");
                return;
            }

            // Three steps past the match start puts the cursor after stloc.0, so the delegate
            // reads the value just stored.
            c.Index += 3;

            c.Emit(OpCodes.Ldarg_1);
            c.Emit(OpCodes.Ldloc, 0);
            c.EmitDelegate((RainWorldGame game, AbstractCreature ply) =>
            {
                // If FirstAlivePlayer is null, the local stays null even when a non-parasitized
                // player exists. If no non-parasitized player exists, the original value is kept.
                return ply != null && Main.FirstAliveNonParasitizedPlayer != null ? Main.FirstAliveNonParasitizedPlayer : ply;
            });
            c.Emit(OpCodes.Stloc, 0);
        }

        #region ghostdespawn
        /// <summary>
        /// After the original spawn, a story session whose den room is ghost-affected
        /// (GhostAffected above 0) gets no ghost: both worldGhost and migrationInfluence are
        /// cleared.
        /// </summary>
        public static void SpawnGhost(On.World.orig_SpawnGhost orig, World self)
        {
            orig.Invoke(self);
            if (self.worldGhost != null && Main.storysession
                && self.GetAbstractRoom(self.game.GetStorySession.saveState.denPosition) != null
                && self.GetAbstractRoom(self.game.GetStorySession.saveState.denPosition).GhostAffected() > 0f)
            {
                Main.CustomLog("Despawning Ghost! Den position is in Ghost affected room!");
                self.worldGhost = null;
                self.migrationInfluence = null;
            }
        }
        #endregion

        #region pipshush
        /// <summary>
        /// Makes the first food pip blink when the HUD owner is parasitizing in a story session
        /// while the host sits in a temporary den room with food below the survival limit. The
        /// meter must also be visible.
        /// </summary>
        public static void MeterCircleUpdate(On.HUD.FoodMeter.MeterCircle.orig_Update orig, HUD.FoodMeter.MeterCircle self)
        {
            orig.Invoke(self);
            if (Main.storysession && self.meter.hud.owner is Player pla && Main.isParasitizing(pla)
                && pla.vars().creature.Room is RoomStuff.TemporaryRooms.AbstractDenRoom && pla.CurrentFood < self.meter.ShowSurvivalLimit && self.meter.visibleCounter > 0)
            {
                // timeCounter % 20 is above 10 for 9 of every 20 ticks (11 to 19). During those
                // ticks the first pip's radius shrinks by 4% per update and its colour index is
                // set to 1.
                if (self.meter.timeCounter % 20 > 10)
                {
                    self.rads[0, 0] *= 0.96f;
                    self.circles[0].color = 1;
                }
                // The pulse has a period of 20 ticks and ranges from 0.3 to 1.0. At timeCounter 5
                // it is 1.0, and at 15 it is 0.3. The pip stays invisible until it has plopped.
                float pulse = 0.65f + 0.35f * Mathf.Sin(self.meter.timeCounter / 20f * Mathf.PI * 2f);
                self.circles[0].fade = self.plopped ? self.meter.fade * pulse : 0f;
            }
        }
        #endregion

        #region timers
        public static void RainCycleTick(On.SaveState.orig_RainCycleTick orig, SaveState self, RainWorldGame game, bool depleteSwarmRoom)
        {
            // The flag is set before the original tick runs, on every rain cycle tick.
            Main.cycleEnding = true;
            orig.Invoke(self, game, depleteSwarmRoom);
        }
        #endregion

        #region textvariations
        public static void WarpAndRevivePlayer(On.JollyCoop.JollyCustom.orig_WarpAndRevivePlayer orig, AbstractCreature absPlayer, AbstractRoom newRoom, WorldCoordinate position)
        {
            // Parasitizing players are never warped or revived by this co-op helper; the original
            // is skipped entirely.
            if (Main.isParasitizing(absPlayer)) return;
            orig.Invoke(absPlayer, newRoom, position);
        }
        #endregion

        #region oegate
        public static bool customOEGateRequirements(On.RegionGate.orig_customOEGateRequirements orig, RegionGate self)
        {
            // The original requirement is checked first; the extra rule is evaluated only when it
            // fails. The extra rule opens the gate under MSC for a parasite campaign save once
            // Gourmand has been beaten in either form or the Outer Expanse unlock is enabled. Its
            // cast assumes a story session whenever it is reached.
            return orig.Invoke(self) || (ModManager.MSC && Main.isParasite((self.room.game.session as StoryGameSession).saveStateNumber) && (self.room.game.rainWorld.progression.miscProgressionData.beaten_Gourmand || self.room.game.rainWorld.progression.miscProgressionData.beaten_Gourmand_Full || MoreSlugcats.MoreSlugcats.chtUnlockOuterExpanse.Value));
        }
        #endregion

        #region void
        public static void MSCRoomSpecificScript(On.MoreSlugcats.MSCRoomSpecificScript.orig_AddRoomSpecificScript orig, Room room)
        {
            // In a parasite story campaign the room script for OE_FINAL03 is not added; every
            // other room gets the original behaviour.
            if (room.abstractRoom.name == "OE_FINAL03" && room.game.IsStorySession && Main.isParasite(room.game.GetStorySession.saveStateNumber)) 
            {
            }
            else orig.Invoke(room);
        }
        #endregion

        #region multi
        /// <summary>
        /// For the labels "Pick up / Eat", "Jump" and "Throw", splices in code after each label's
        /// string load. When the game camera follows a parasite-controlled creature, the code
        /// replaces the label local with that creature's action name, translated and line-broken. A
        /// second patch then appends an extra line to the tips text.
        /// </summary>
        public static void ILControlMapctor(ILContext context)
        {
            ILCursor c = new(context);
            // Each call rewinds the cursor to 0, so each label is searched from the start of the
            // method and a failed match affects only that label.
            Action<ILCursor, string, int> applyHook = (cur, target, localindex) =>
            {
                cur.Index = 0;
                if (!cur.TryGotoNext(
                    i => i.MatchLdstr(target)))
                {
                    // A miss is recorded in Main.runtimelogs and that label keeps its default
                    // text.
                    Main.runtimelogs += $"\nPARASITE FAILED TO MATCH ILCURSOR FOR CONTROL MAP! TARGET: {target}";
                    return;
                }

                // Emitted code lands four instructions past the label's string load. Its final
                // store overwrites the given local, which holds the label text at that point.
                cur.Index += 4;

                cur.Emit(OpCodes.Ldarg_1);
                cur.EmitDelegate((Menu.Menu menu) =>
                {
                    // Returns true, which keeps the default text, unless the menu is not a
                    // ModdingMenu, the current main loop is a game, and that game's camera 0
                    // follows a parasite-controlled creature.
                    return !(menu is not Menu.ModdingMenu && menu.manager.currentMainLoop is RainWorldGame && Main.isParasiteControlled((menu.manager.currentMainLoop as RainWorldGame).cameras[0].followAbstractCreature));
                });
                ILLabel keepDefaultText = cur.DefineLabel();
                // When the delegate returns true, the whole replacement block below is skipped.
                cur.Emit(OpCodes.Brtrue_S, keepDefaultText);
                // Stack setup: this first ldarg.0 stays below as the ControlMap for
                // ParseLineBreaks, ldarg.1 is the menu for Translate, and the second ldarg.0 with
                // the label string feeds the delegate.
                cur.Emit(OpCodes.Ldarg_0);
                cur.Emit(OpCodes.Ldarg_1);
                cur.Emit(OpCodes.Ldarg_0);
                cur.Emit(OpCodes.Ldstr, target);
                cur.EmitDelegate((Menu.ControlMap map, string tar) =>
                {
                    // This check reads Main.game rather than the menu's main loop. It returns an
                    // empty string when there is no followed, parasite-controlled creature.
                    if (Main.game == null || Main.game.cameras.Length == 0 || Main.game.cameras[0].followAbstractCreature == null
                    || !Main.isParasiteControlled(Main.game.cameras[0].followAbstractCreature)) return "";

                    // Pick up maps to the creature's pickupAction. Jump maps to jumpAction except
                    // for scavengers and lizards, which fall through to the plain label. Throw
                    // maps to throwAction, except that a lizard whose jumpAction is "Tongue" shows
                    // that jump action instead.
                    if (tar == "Pick up / Eat")
                        return map.TranslateSafariAction(Main.game.cameras[0].followAbstractCreature.creatureTemplate.pickupAction);
                    else if (tar == "Jump" && !Main.game.cameras[0].followAbstractCreature.creatureTemplate.IsScavenger() && !Main.game.cameras[0].followAbstractCreature.creatureTemplate.IsLizard)
                        return map.TranslateSafariAction(Main.game.cameras[0].followAbstractCreature.creatureTemplate.jumpAction);
                    else if (tar == "Throw")
                        return map.TranslateSafariAction(Main.game.cameras[0].followAbstractCreature.creatureTemplate.IsLizard && Main.game.cameras[0].followAbstractCreature.creatureTemplate.jumpAction == "Tongue" ? Main.game.cameras[0].followAbstractCreature.creatureTemplate.jumpAction : Main.game.cameras[0].followAbstractCreature.creatureTemplate.throwAction);
                    else return tar;
                });
                // menu.Translate consumes the menu and the delegate's string.
                cur.Emit<Menu.Menu>(OpCodes.Callvirt, "Translate");
                // ParseLineBreaks is called with the ControlMap pushed first and the translated
                // string.
                cur.Emit<Menu.ControlMap>(OpCodes.Call, "ParseLineBreaks");
                // The result overwrites the label's local (1, 2 or 3 below), which the original
                // constructor uses afterwards.
                cur.Emit(OpCodes.Stloc, localindex);
                cur.MarkLabel(keepDefaultText);
            };
            applyHook(c, "Pick up / Eat", 1);
            applyHook(c, "Jump", 2);
            applyHook(c, "Throw", 3);


            
            //// -- text changes pt 2 -- ////
            c.Index = 0;
            // The tips text is located by the sequence "  - ", ldarg.1, "Double tap to switch
            // hands".
            if (!c.TryGotoNext(
                (i) => i.MatchLdstr("  - "),
                (i) => i.MatchLdarg(1),
                (i) => i.MatchLdstr("Double tap to switch hands")))
            {
                // On a miss the tips text is left unchanged.
                Main.runtimelogs += "\nPARASITE FAILED TO MATCH ILCURSOR FOR CONTROL MAP TIPS TEXT!";
                return;
            }


            // The instruction just before the matched "  - " is taken to load the tips local; its
            // operand is reused to read and write that same local.
            c.Index -= 1;
            object tipsLocal = c.Next.Operand;
            // Moves to seven instructions past the start of the match, where the appended line is
            // inserted.
            c.Index += 8;

            c.Emit(OpCodes.Ldloc_S, tipsLocal);
            // Logs the current tips text and returns it with one more bullet line appended; the
            // result is stored back into the same local.
            c.EmitDelegate<Func<string, string>>((string local) =>
            {
                Main.CustomLog(local);
                return local + "  - the fungus strikes once more\r\n";
            });
            c.Emit(OpCodes.Stloc_S, tipsLocal);
        }

        /// <summary>
        /// After the original constructor, rewrites the pick-up instructions for a story game. When
        /// camera 0 follows the slugcat, a revive hint is appended. When it follows a
        /// parasite-controlled creature, the text is rebuilt from scratch for that creature. The
        /// first branch leaves the text as the original made it.
        /// </summary>
        public static void ControlMapctor(On.Menu.ControlMap.orig_ctor orig, Menu.ControlMap self, Menu.Menu menu, Menu.MenuObject owner, Vector2 pos, Options.ControlSetup.Preset preset, bool showPickupInstructions)
        {
            orig.Invoke(self, menu, owner, pos, preset, showPickupInstructions);

            // Main.game is dereferenced only after the storysession check, so story sessions rely
            // on RainworldGameCtor having set it.
            if (menu is Menu.ModdingMenu || self.pickupButtonInstructions == null || showPickupInstructions == false || !Main.storysession || Main.game.cameras[0].followAbstractCreature == null)
            {

            }
            else if (Main.game.cameras[0].followAbstractCreature.creatureTemplate.type == CreatureTemplate.Type.Slugcat)
            {
                self.pickupButtonInstructions.text += "  - Hold to revive dead creatures\r\n";
            }
            else if (Main.isParasiteControlled(Main.game.cameras[0].followAbstractCreature))
            {
                // Assignment, not append: the original instruction lines are dropped for
                // controlled creatures.
                self.pickupButtonInstructions.text = menu.Translate("Pick up / Eat button interactions:") + "\r\n\r\n";
                // Vultures are told to double tap to pick up; every other creature gets the
                // translated single-tap line.
                if (Main.game.cameras[0].followAbstractCreature.creatureTemplate.IsVulture) self.pickupButtonInstructions.text += $"  - Double tap to pick up objects\r\n";
                else self.pickupButtonInstructions.text += $"  - " + menu.Translate("Tap to pick up objects") + "\r\n";
                // The eating line appears only when the host is realized and
                // Main.CanEatMeatOutsideOfDen allows it.
                if (Main.game.cameras[0].followAbstractCreature.realizedCreature != null && Main.CanEatMeatOutsideOfDen(Main.game.cameras[0].followAbstractCreature.realizedCreature)) self.pickupButtonInstructions.text += $"  - " + menu.Translate("Hold to eat") + "\r\n";

                if (Main.game.cameras[0].followAbstractCreature.creatureTemplate.IsScavenger()) self.pickupButtonInstructions.text += $"  - " + menu.Translate("Press while holding down direction (crouching) to drop object") + "\r\n";
                if (Main.game.cameras[0].followAbstractCreature.creatureTemplate.IsVulture || Main.game.cameras[0].followAbstractCreature.creatureTemplate.IsLizard) self.pickupButtonInstructions.text += $"  - Hold with item in grasp to break it\r\n";
                // The exit instruction is appended for every controlled creature.
                self.pickupButtonInstructions.text += $"  - Hold with Jump and Map to exit current creature\r\n";
            }
        }
        #endregion

        #region map
        /// <summary>
        /// Temporarily gives each parasitizing player's realized body the room of the host it
        /// controls, runs the original map draw, then clears those rooms again. HUDs not owned by a
        /// Player with a world and a game bypass all of this.
        /// </summary>
        public static void HUDMapDraw(On.HUD.Map.orig_Draw orig, HUD.Map self, float timeStacker)
        {
            // If the owner is not a Player with an abstract creature in a world, or that world has
            // no game, only the original draw runs.
            if (!(self.hud.owner != null && self.hud.owner is Player && (self.hud.owner as Player).abstractCreature != null && (self.hud.owner as Player).abstractCreature.world != null) || (self.hud.owner as Player).abstractCreature.world.game == null) {
                orig(self, timeStacker);
                return;
            }
            bool calledAtAll = false;
            // Iterates Main.game's players, not only the HUD owner, so every parasitizing player
            // is moved for this draw.
            if (Main.game.Players.Count > 0)
            {
                foreach (AbstractCreature ply in Main.game.Players)
                {
                    if (ply == null) continue;
                    if (Main.isParasitizing(ply) && ply.realizedCreature != null && ply.vars().ctrledreal != null && ply.vars().ctrledreal.room != null)
                    {
                        // Only hosts that are in a room are used. calledAtAll records whether any
                        // swap happened, so the cleanup below runs only then.
                        ply.realizedCreature.room = ply.vars().ctrledreal.room;
                        calledAtAll = true;
                    }
                }
            }

            orig(self, timeStacker);

            if (calledAtAll)
            {
                foreach(AbstractCreature ply in Main.game.Players)
                {
                    if (ply == null) continue;
                    if (Main.isParasitizing(ply) && ply.realizedCreature != null)
                    {
                        // Cleared for every parasitizing player with a realized creature, including
                        // ones skipped above, which relies on those players having no room of their
                        // own while parasitizing.
                        ply.realizedCreature.room = null;
                    }
                }
            }
        }
        #endregion

        #region vision
        public static float CurrentThreatOverride(Main.orig_CurrentThreat orig, ThreatTracker.ThreatCreature self)
        {
            // A slug NPC's AI reports no threat from a parasite-controlled creature it is used to
            // (SlugNPCUsedtoParasite). Every other case uses the original threat value.
            if (self.owner.AI is MoreSlugcats.SlugNPCAI && Main.isParasiteControlled(self.creature.representedCreature) && (self.owner.AI as MoreSlugcats.SlugNPCAI).cat.SlugNPCUsedtoParasite(self.creature.representedCreature.realizedCreature))
            {
                return 0f;
            }
            else return orig.Invoke(self);
        }

        /// <summary>
        /// For a tracked Player that is parasitizing, visual contact is forced off unless its host
        /// is realized and in the same realized room as the tracking creature. Otherwise the
        /// existing flag is returned as is. This override can turn contact off but never on.
        /// </summary>
        public static bool VisualContactOverride(Main.orig_VisualContact orig, Tracker.CreatureRepresentation self)
        {
            if (self.representedCreature.realizedCreature != null && self.representedCreature.realizedCreature is Player && Main.isParasitizing(self.representedCreature.realizedCreature as Player))
            {
                AbstractCreature host = self.representedCreature.vars().controlling;
                // host is dereferenced without a null check, so a parasitizing player is expected
                // to always have a controlling entry.
                if (!(host.realizedCreature != null && self.parent.AI.creature.Room != null && host.realizedCreature.room == self.parent.AI.creature.Room.realizedRoom)) 
                { 
                    self.visualContact = false;
                }
                return self.visualContact;
            }
            else return orig.Invoke(self);
        }

        /// <summary>
        /// Before the original move, records the room number of the realized creature's last
        /// coordinate as previousroom, updating it only when that room differs from the stored
        /// value. Unrealized creatures and creatures without vars are not touched.
        /// </summary>
        public static void AbstractCreatureMove(On.AbstractCreature.orig_Move orig, AbstractCreature self, WorldCoordinate newCoord)
        {
            if (self.realizedCreature != null)
            {
                if (self.vars() != null && self.realizedCreature.lastCoord.room != self.vars().previousroom)
                {
                    self.vars().previousroom = self.realizedCreature.lastCoord.room;
                }
            }
            orig(self, newCoord);
        }

        /// <summary>
        /// Scavenger trackers update with the room's creature list edited: each parasitizing player
        /// whose host is in the scavenger's room is put in the list in place of that host. The
        /// original therefore tracks the player rather than the host. Trackers of other AIs run
        /// unmodified.
        /// </summary>
        public static void TrackerUpdate(On.Tracker.orig_Update orig, Tracker self)
        {
            if (self.AI is not ScavengerAI)
            {
                orig(self);
            }
            else
            {
                List<AbstractCreature> swappedParasites = [];
                foreach (AbstractCreature ply in self.AI.creature.world.game.Players)
                {
                    // The Contains check stops a player already in the room list from being added
                    // twice and from being swapped back out below.
                    if (Main.isParasitizing(ply) && ply.vars().controlling.Room == self.AI.creature.Room && !self.AI.creature.Room.creatures.Contains(ply))
                    {
                        self.AI.creature.Room.creatures.Add(ply);
                        self.AI.creature.Room.creatures.Remove(ply.vars().controlling);
                        swappedParasites.Add(ply);
                    }
                }
                orig(self);
                foreach(AbstractCreature parasite in swappedParasites)
                {
                    // The host is re-added at the end of the list, so its position in creatures
                    // can change across this update.
                    self.AI.creature.Room.creatures.Add(parasite.vars().controlling);
                    self.AI.creature.Room.creatures.Remove(parasite);
                }
            }
        }
        #endregion

        #region scavsecret
        /// <summary>
        /// A parasite-controlled scavenger points while jump and pick-up are held together. It
        /// returns false when there is no input.
        /// </summary>
        public static bool ScavControlPointing(Main.orig_IsControlPointing orig, Scavenger self)
        {
            if (Main.isParasiteControlled(self.abstractCreature))
            {
                return self.inputWithDiagonals.HasValue && self.inputWithDiagonals.Value.jmp && self.inputWithDiagonals.Value.pckp;
            }
            else return orig.Invoke(self);
        }
        #endregion

        #region dens
        /// <summary>
        /// After the original, unless the save is malnourished, the output of Main.saveInactiveDens
        /// is stored as an unrecognized SAVEDDENDATA entry. The entry goes to the game's story save
        /// state rather than to self.
        /// </summary>
        public static void SaveStateBringUpToDate(On.SaveState.orig_BringUpToDate orig, SaveState self, RainWorldGame game)
        {
            orig.Invoke(self, game);
            if (!self.malnourished)
            {
                game.GetStorySession.saveState.AddUnrecognized("SAVEDDENDATA", Main.saveInactiveDens());
            }
        }

        #endregion

        #region otherhuds
        /// <summary>
        /// A parasitizing player with a realized host uses the host's map-discovery rule from
        /// Main.CreatureMapDiscoveryActive instead of its own.
        /// </summary>
        public static bool MapDiscoveryActiveOverride(Main.orig_MapDiscoveryActive orig, Player self)
        {
            if (Main.isParasitizing(self) && self.vars().ctrledreal != null)
            {
                return Main.CreatureMapDiscoveryActive(self.vars().ctrledreal);
            }
            else
            {
                return orig(self);
            }
        }

        /// <summary>
        /// Reimplements the rain meter update for a parasitizing owner, with every room, world and
        /// rain-cycle reading taken from the host's realized room. A non-parasitizing owner, or one
        /// without a host, gets the original update.
        /// </summary>
        public static void RainMeterUpdate(On.HUD.RainMeter.orig_Update orig, HUD.RainMeter self)
        {
            Player player = self.hud.owner as Player;
            if (!Main.isParasitizing(player))
            {
                orig.Invoke(self);
                return;
            }

            AbstractCreature host = player.vars().controlling;
            if (host == null)
            {
                orig.Invoke(self);
                return;
            }
            Creature realHost = host.realizedCreature;

            // Rain counts as disabled only when the host is realized in a room whose game setup
            // disables rain.
            bool disableRain = realHost != null && null != realHost.room && (realHost.room.game.setupValues).disableRain;
            // Under MSC, region HR marks the half-time warning as already shown, so its blink
            // never starts there.
            if (ModManager.MSC && realHost != null && realHost.room != null && self.hud.map.RegionName == "HR")
            {
                self.halfTimeShown = true;
            }
            self.lastPos = self.pos;
            self.pos = self.hud.karmaMeter.pos;
            // The half-time blink fires once per meter, for 220 ticks, when less than half the
            // cycle remains in a room with rain danger and the region does not hide the timer.
            if (!self.halfTimeShown && !disableRain && realHost != null && realHost.room != null && realHost.room.world.rainCycle.AmountLeft < 0.5f && realHost.room.roomSettings.DangerType != RoomRain.DangerType.None && (!ModManager.MMF || !realHost.room.world.rainCycle.RegionHidesTimer))
            {
                self.halfTimeBlink = 220;
                self.halfTimeShown = true;
            }
            self.lastFade = self.fade;
            if (self.remainVisibleCounter > 0)
            {
                self.remainVisibleCounter--;
            }
            if (self.halfTimeBlink > 0)
            {
                self.halfTimeBlink--;
                // While blinking, keeps the karma meter forced visible for at least 10 more ticks.
                self.hud.karmaMeter.forceVisibleCounter = Math.Max(self.hud.karmaMeter.forceVisibleCounter, 10);
            }
            if (ModManager.MMF && MoreSlugcats.MMF.cfgTickTock.Value)
            {
                // With the tick-tock option on, the pulse decays 10% toward 0 each update;
                // otherwise it is held at 0.
                self.tickPulse = Mathf.Lerp(self.tickPulse, 0f, 0.1f);
            }
            else
            {
                self.tickPulse = 0f;
            }
            if ((self.hud.karmaMeter.fade > 0f && self.Show) || self.remainVisibleCounter > 0)
            {
                // Fades in at 1/30 per update, about 30 updates to full, and out at 0.1 per
                // update, 10 updates to empty.
                self.fade = Mathf.Min(1f, self.fade + 0.033333335f);
                if (ModManager.MMF && MoreSlugcats.MMF.cfgTickTock.Value && realHost != null && realHost.room != null && self.hud.owner.RevealMap && realHost.room.world.rainCycle.AmountLeft > 0f && !realHost.room.world.rainCycle.RegionHidesTimer)
                {
                    self.tickCounter++;
                    // Over each 240-tick period a tick sounds at 0 and a tock at 120, and each one
                    // bumps the pulse to 1.
                    if (self.tickCounter % 240 == 0)
                    {
                        realHost.room.PlaySound(MoreSlugcats.MMFEnums.MMFSoundID.Tick, 0f, 0.85f, 1f);
                        self.tickPulse = 1f;
                    }
                    if (self.tickCounter % 240 == 120)
                    {
                        realHost.room.PlaySound(MoreSlugcats.MMFEnums.MMFSoundID.Tock, 0f, 0.85f, 1f);
                        self.tickPulse = 1f;
                    }
                }
            }
            else
            {
                self.fade = Mathf.Max(0f, self.fade - 0.1f);
            }
            if (self.hud.HideGeneralHud)
            {
                self.fade = 0f;
            }
            // plop grows by 0.05 per update once fade reaches 0.7, which takes 20 updates to reach
            // 1, and drops to 0 as soon as fade falls below 0.7.
            if (self.fade >= 0.7f)
            {
                self.plop = Mathf.Min(1f, self.plop + 0.05f);
            }
            else
            {
                self.plop = 0f;
            }
            // With rain disabled the meter shows full. With no host room, fRain keeps its previous
            // value.
            if (disableRain)
            {
                self.fRain = 1f;
            }
            else if (realHost != null && realHost.room != null)
            {
                self.fRain = realHost.room.world.rainCycle.AmountLeft;
            }
            // The no-threat style needs the MMF option, a region that hides the timer, and no
            // day/night effect in the host's room.
            bool hideWhenNothreat = ModManager.MMF && MoreSlugcats.MMF.cfgHideRainMeterNoThreat.Value && realHost != null && realHost.room != null && realHost.room.world.rainCycle.RegionHidesTimer && realHost.room.roomSettings.GetEffectAmount(RoomSettings.RoomEffect.Type.DayNight) == 0f;
            for (int i = 0; i < self.circles.Length; i++)
            {
                self.circles[i].Update();
                if (self.fade > 0f || self.lastFade > 0f)
                {
                    // With, say, 10 circles, circle 3 fills while fRain runs from 0.3 to 0.4, and
                    // circleFraction is 3/9.
                    float circleFraction = (float)i / (float)(self.circles.Length - 1);
                    float fill = Mathf.InverseLerp((float)i / (float)self.circles.Length, (float)(i + 1) / (float)self.circles.Length, self.fRain);
                    // num3 is 1 for a partly filled circle and 0 for an empty or full one. For
                    // fill 0.5: InverseLerp(0.0333, 1, 0.5) is about 0.483, the distance from 0.5
                    // is about 0.017, which gives 1. For fill 0 or 1 the distance is 0.5, which
                    // gives 0.
                    float num3 = Mathf.InverseLerp(0.5f, 0.475f, Mathf.Abs(0.5f - Mathf.InverseLerp(0.033333335f, 1f, fill)));
                    if (hideWhenNothreat)
                    {
                        // The final factor is InverseLerp(0, 0.0333, 1), which is always 1, so in
                        // this style every circle is drawn as a small empty ring whatever the
                        // fill.
                        self.circles[i].rad = ((3f * Mathf.Pow(self.fade, 2f)) + (Mathf.InverseLerp(0.075f, 0f, Mathf.Abs(1f - circleFraction - Mathf.Lerp((1f - self.fRain) * self.fade - 0.075f, 1.075f, Mathf.Pow(self.plop, 0.85f)))) * 2f * self.fade)) * Mathf.InverseLerp(0f, 0.033333335f, 1f);
                        self.circles[i].thickness = 1f;
                        self.circles[i].snapGraphic = HUD.HUDCircle.SnapToGraphic.smallEmptyCircle;
                        self.circles[i].snapRad = 3f;
                        self.circles[i].snapThickness = 1f;
                    }
                    else
                    {
                        if (self.halfTimeBlink > 0)
                        {
                            // During a blink, 8 ticks out of every 15 force num3 to 1; the other 7
                            // keep its computed value.
                            num3 = Mathf.Max(num3, (self.halfTimeBlink % 15 < 7) ? 0f : 1f);
                        }
                        // The last factor hides circles whose fill is under 1/30 and gives full
                        // size to circles at or above it.
                        self.circles[i].rad = ((2f + num3) * Mathf.Pow(self.fade, 2f) + Mathf.InverseLerp(0.075f, 0f, Mathf.Abs(1f - circleFraction - Mathf.Lerp((1f - self.fRain) * self.fade - 0.075f, 1.075f, Mathf.Pow(self.plop, 0.85f)))) * 2f * self.fade) * Mathf.InverseLerp(0f, 0.033333335f, fill);
                        // Circles that are full or empty are drawn solid with Circle4. The partly
                        // filled circle becomes a ring whose thickness runs from 3.5 down to 1 as
                        // num3 grows.
                        if (num3 == 0f)
                        {
                            self.circles[i].thickness = -1f;
                            self.circles[i].snapGraphic = HUD.HUDCircle.SnapToGraphic.Circle4;
                            self.circles[i].snapRad = 2f;
                            self.circles[i].snapThickness = -1f;
                        }
                        else
                        {
                            self.circles[i].thickness = Mathf.Lerp(3.5f, 1f, num3);
                            self.circles[i].snapGraphic = HUD.HUDCircle.SnapToGraphic.smallEmptyCircle;
                            self.circles[i].snapRad = 3f;
                            self.circles[i].snapThickness = 1f;
                        }
                    }
                    // Circle i sits at angle (1 - i/n) * 360 scaled by an S-curve of fade, so the
                    // circles fan out around the karma meter as the meter fades in. The radius
                    // grows by num3 and by 4 times the tick pulse.
                    self.circles[i].pos = self.pos + Custom.DegToVec((1f - (float)i / (float)self.circles.Length) * 360f * Custom.SCurve(Mathf.Pow(self.fade, 1.5f - circleFraction), 0.6f)) * (self.hud.karmaMeter.Radius + 8.5f + num3 + 4f * self.tickPulse);
                }
                else
                {
                    // With both fades at zero, every circle gets radius 0.
                    self.circles[i].rad = 0f;
                }
            }
        }
        #endregion

        #region mapreveal
        /// <summary>
        /// A parasitizing player reveals the map only while its host is realized in a room that is
        /// not a temporary den room and the host's map input is held. Pick-up and jump must not
        /// both be held, and the player must not be in the void sea. Every other player uses the
        /// original rule.
        /// </summary>
        public static bool CreatureRevealMap(Main.orig_RevealMap orig, Player self)
        {
            if (Main.isParasitizing(self))
            {
                return self.vars().ctrledreal != null && self.vars().ctrledreal.room != null
                    && !(self.vars().ctrledreal.room.abstractRoom is RoomStuff.TemporaryRooms.AbstractDenRoom)
                    && self.vars().ctrledreal.inputWithoutDiagonals.HasValue
                    && self.vars().ctrledreal.inputWithoutDiagonals.Value.mp
                    && (!self.vars().ctrledreal.inputWithoutDiagonals.Value.pckp || !self.vars().ctrledreal.inputWithoutDiagonals.Value.jmp) && !self.inVoidSea;
            }
            else
            {
                return orig.Invoke(self);
            }
        }
        #endregion

        #region dyingmusic
        public static Player getRealizedPlayerFollowedByCamera(Main.orig_getRealizedPlayerFollowedByCamera orig, RainWorldGame game)
        {
            // Only camera 0 is checked. When it follows a parasite-controlled creature, that
            // creature's controlling player is returned instead of what the original would give.
            AbstractCreature followed = game.cameras[0].followAbstractCreature;
            if (Main.isParasiteControlled(followed))
            {
                return followed.vars().controller;
            }
            else return orig.Invoke(game);
        }
        #endregion

        #region dens
        #region denstuff
        public static void AdaptWorldToRegionState(On.RegionState.orig_AdaptWorldToRegionState orig, RegionState self)
        {
            // The original region adaptation runs first, then the den state is applied to the
            // world.
            orig.Invoke(self);
            self.AdaptWorldToRegionDens();
        }

        public static void AdaptRegionStateToWorld(On.RegionState.orig_AdaptRegionStateToWorld orig, RegionState self, int playerShelter, int activeGate)
        {
            // After the original copies world state into the region state, the den state is copied
            // as well.
            orig.Invoke(self, playerShelter, activeGate);
            self.AdaptRegionDensToWorld();
        }
        #endregion
        #endregion

        #region nonmsccontrol
        public static bool Creature_OverrideSafariControlled(Main.orig_safariControlled orig, Creature self)
        {
            // Without MSC, a creature already marked controlled that is parasite-controlled
            // reports itself as safari controlled; other cases defer to the original.
            if (!ModManager.MSC && self.abstractCreature.controlled && Main.isParasiteControlled(self.abstractCreature))
            {
                return true;
            }
            else
            {
                return orig.Invoke(self);
            }
        }
        #endregion

        #region nonmscslugpups
        public static int OverrideSlugPupMaxCount(Main.orig_slugPupMaxCount orig, StoryGameSession self)
        {
            // The override returns 3 only when the slugpup option is on, the original returned 0,
            // Gourmand was fully beaten or the slugpup unlock is set, and the save belongs to this
            // mod's slugcat. Otherwise the original is invoked a second time and its result
            // returned.
            int ret = orig.Invoke(self);
            if (Main.config.slugpupSpawns.Value && ret == 0 && (self.saveState.progression.miscProgressionData.beaten_Gourmand_Full || MoreSlugcats.MoreSlugcats.chtUnlockSlugpups.Value) && self.saveStateNumber == new SlugcatStats.Name("MelnozoParasite", true))
            {
                return 3;
            }
            else
            {
                return orig.Invoke(self);
            }
        }
        #endregion

        #region eating
        public static int FoodInRoom_Room_bool(On.Player.orig_FoodInRoom_Room_bool orig, Player self, Room checkRoom, bool eatAndDestroy)
        {
            // Parasite players report only the food already in their stomach. Nothing in the room
            // is counted or eaten, even when eatAndDestroy is true.
            if (Main.isParasite(self))
            {
                return self.FoodInStomach;
            } else return orig.Invoke(self, checkRoom, eatAndDestroy);
        }
        /// <summary>
        /// Same rule as the overload above, for the version without a room argument.
        /// </summary>
        public static int FoodInRoom_bool(On.Player.orig_FoodInRoom_bool orig, Player self, bool eatAndDestroy)
        {
            if (Main.isParasite(self))
            {
                return self.FoodInStomach;
            }
            else return orig.Invoke(self, eatAndDestroy);
        }
        #endregion
        

        #region blindness
        #region graphics
        /// <summary>
        /// After the original builds shortcut sprites, each entrance of the NPC transportation,
        /// region transportation or creature hole types gets its own named atlas element at scale
        /// 1.35, a rotation facing out of the hole, a new location and a container. Other shortcut
        /// types keep the original sprites.
        /// </summary>
        public static void ShortcutGraphicsGenerateSprites(On.ShortcutGraphics.orig_GenerateSprites orig, ShortcutGraphics self)
        {
            orig.Invoke(self);
            for (int i = 0; i < self.room.shortcuts.Length; i++)
            {
                bool restyled = false;
                if (self.room.shortcuts[i].shortCutType == ShortcutData.Type.NPCTransportation)
                {
                    if (self.entranceSprites[i, 0] != null)
                    {
                        self.entranceSprites[i, 0].SetElementByName("ShortcutNPCTransport");
                    }
                    else
                    {
                        // Entrances the original left without a sprite get a new one here.
                        self.entranceSprites[i, 0] = new("ShortcutNPCTransport");
                    }
                    self.entranceSprites[i, 0].scale = 1.35f;
                    restyled = true;
                }
                else if (self.room.shortcuts[i].shortCutType == ShortcutData.Type.RegionTransportation)
                {
                    if (self.entranceSprites[i, 0] != null)
                    {
                        self.entranceSprites[i, 0].SetElementByName("ShortcutRegionTransport");
                    }
                    else
                    {
                        self.entranceSprites[i, 0] = new("ShortcutRegionTransport");
                    }
                    self.entranceSprites[i, 0].scale = 1.35f;
                    restyled = true;
                }
                else if (self.room.shortcuts[i].shortCutType == ShortcutData.Type.CreatureHole)
                {
                    if (self.entranceSprites[i, 0] != null)
                    {
                        self.entranceSprites[i, 0].SetElementByName("ShortcutCreatureDen");
                    }
                    else
                    {
                        self.entranceSprites[i, 0] = new("ShortcutCreatureDen");
                    }
                    self.entranceSprites[i, 0].scale = 1.35f;
                    restyled = true;
                }

                if (restyled && self.entranceSprites[i, 0] != null)
                {
                    if (self.entranceSprites[i, 0].element.name != "ShortcutGate")
                    {
                        // The rotation aims from the origin along the negated hole direction.
                        self.entranceSprites[i, 0].rotation = Custom.AimFromOneVectorToAnother(new Vector2(0f, 0f), -self.room.ShorcutEntranceHoleDirection(self.room.shortcuts[i].StartTile).ToVector2());
                    }
                    // The location is the middle of the start tile pushed 15 units along the hole
                    // direction.
                    self.entranceSpriteLocations[i] = self.room.MiddleOfTile(self.room.shortcuts[i].StartTile) + self.room.ShorcutEntranceHoleDirection(self.room.shortcuts[i].StartTile).ToVector2() * 15f;
                    bool showUnderwater = ModManager.MMF && MoreSlugcats.MMF.cfgShowUnderwaterShortcuts.Value;
                    // With MMF's show-underwater-shortcuts option the sprite goes to GrabShaders.
                    // A location submerged 5 units up, in a room with water in front of terrain,
                    // goes to Items. Otherwise it goes to Shortcuts, and the second entrance
                    // sprite goes to Water.
                    if (showUnderwater || (self.room.water && self.room.waterInFrontOfTerrain && self.room.PointSubmerged(self.entranceSpriteLocations[i] + new Vector2(0f, 5f))))
                    {
                        self.camera.ReturnFContainer((showUnderwater) ? "GrabShaders" : "Items").AddChild(self.entranceSprites[i, 0]);
                    }
                    else
                    {
                        self.camera.ReturnFContainer("Shortcuts").AddChild(self.entranceSprites[i, 0]);
                        self.camera.ReturnFContainer("Water").AddChild(self.entranceSprites[i, 1]);
                    }
                }
            }
        }

        /// <summary>
        /// After the original draw, shows each restyled entrance only while some creature can use
        /// that kind of shortcut. When blindness applies, it also recolours entrances and shortcut
        /// path sprites. canApplyBlindness is sampled before the original call, and that sampled
        /// value decides the blindness part.
        /// </summary>
        public static void ShortcutGraphicsDraw(On.ShortcutGraphics.orig_Draw orig, ShortcutGraphics self, float timeStacker, Vector2 camPos)
        {
            bool canApplyBlind = Main.canApplyBlindness;

            orig.Invoke(self, timeStacker, camPos);

            for (int i = 0; i < self.entranceSprites.GetLength(0); i++)
            {
                if (self.entranceSprites[i, 0] != null)
                {
                    if (self.room.shortcuts[i].shortCutType == ShortcutData.Type.CreatureHole)
                    {
                        // A creature-hole entrance is shown only while den users exist and its den
                        // is not occupied. The den coordinate's node is the position of DestTile
                        // in exitAndDenIndex, or -1 when the tile is not listed.
                        if (Main.AnyDenUsers() && !self.room.shortcuts[i].room.abstractRoom.DenOccupied(new(self.room.abstractRoom.index, -1, -1, Array.IndexOf(self.room.exitAndDenIndex, self.room.shortcuts[i].DestTile))))
                        {
                            self.entranceSprites[i, 0].isVisible = true;
                        }
                        else
                        {
                            self.entranceSprites[i, 0].isVisible = false;
                        }
                    }
                    if (self.room.shortcuts[i].shortCutType == ShortcutData.Type.NPCTransportation)
                    {
                        // NPC transport entrances stay hidden in scavenger outposts even when pipe
                        // users exist.
                        if (Main.AnyNPCPipeUsers() && !self.room.abstractRoom.scavengerOutpost)
                        {
                            self.entranceSprites[i, 0].isVisible = true;
                        }
                        else
                        {
                            self.entranceSprites[i, 0].isVisible = false;
                        }
                    }
                    if (self.room.shortcuts[i].shortCutType == ShortcutData.Type.RegionTransportation)
                    {
                        if (Main.AnyRegionPipeUsers())
                        {
                            self.entranceSprites[i, 0].isVisible = true;
                        }
                        else
                        {
                            self.entranceSprites[i, 0].isVisible = false;
                        }
                    }
                }
            }

            if (!canApplyBlind) return;
            for (int i = 0; i < self.entranceSprites.GetLength(0); i++)
            {
                if (self.entranceSprites[i, 0] == null) continue;
                if (Main.movementBasedVision)
                {
                    // In movement vision every entrance is 70% of Unity's yellow, and because the
                    // multiplication scales all four components, alpha becomes 0.7 too.
                    self.entranceSprites[i, 0].color = Color.yellow * 0.7f;
                    continue;
                }
                // Brightness falls linearly from 1 at the first player's host to 0 at 270 units.
                // For example, an entrance 135 units away gets 0.5. With no host in a room every
                // entrance is black. Only Players[0] is considered.
                float brightness = (Main.game.Players[0].vars().ctrledreal != null && Main.game.Players[0].vars().ctrledreal.room != null) ? Mathf.InverseLerp(270f, 0f, (self.entranceSpriteLocations[i] - Vector2.Lerp(Main.game.Players[0].vars().ctrledreal.mainBodyChunk.lastPos, Main.game.Players[0].vars().ctrledreal.mainBodyChunk.pos, timeStacker)).magnitude) : 0f;
                self.entranceSprites[i, 0].color = Color.white * brightness;
            }
            if (Main.movementBasedVision) return;
            // Outside movement vision every shortcut path sprite is forced visible and painted
            // Main.black.
            foreach (KeyValuePair<int, FSprite> key in self.sprites)
            {
                if (key.Value == null) continue;
                key.Value.color = Main.black;
                key.Value.isVisible = true;
            }
        }

        public static Color ShortCutGraphicsShortCutColor(On.ShortcutGraphics.orig_ShortCutColor orig, ShortcutGraphics self, Creature crit, IntVector2 pos)
        {
            // In blind movement vision, shortcut paths use Main.movement. Submerged tiles get a
            // near-black green instead, unless MMF's underwater option is on. A submerged tile
            // here is below default water level, not an entrance, and either on a deeper layer or
            // behind water in front of terrain.
            if (Main.canApplyBlindness && Main.movementBasedVision)
            {
                Color ret = Main.movement;
                if ((!ModManager.MMF || !MoreSlugcats.MMF.cfgShowUnderwaterShortcuts.Value) && self.room.water && pos.y < self.room.defaultWaterLevel && self.room.GetTile(pos).Terrain != Room.Tile.TerrainType.ShortcutEntrance && (self.DisplayLayer(pos.x, pos.y) > 0 || self.room.waterInFrontOfTerrain))
                {
                    ret = new Color(0f, 0.007843138f, 0f);
                }
                return ret;
            }
            else return orig.Invoke(self, crit, pos);
        }
        #endregion

        #region inithuds
        public static void InitSinglePlayerHud(On.HUD.HUD.orig_InitSinglePlayerHud orig, HUD.HUD self, RoomCamera cam)
        {
            orig.Invoke(self, cam);
            // Adds one PlayerHudStuff per player to both the HUD and Main.hudstuff, which the
            // sound hooks below check. A vulture room picker is then stored on Main and added as
            // well.
            foreach (AbstractCreature ply in Main.game.Players)
            {
                PlayerHudStuff playerHud = new(self, ply);
                Main.hudstuff.Add(playerHud);
                self.AddPart(playerHud);
            }
            Main.vultureRoomPicker = new(self);
            self.AddPart(Main.vultureRoomPicker);
        }

        public static Vector2 DangerPos(Main.orig_DangerPos orig, Creature self)
        {
            // A parasitizing player with a realized host reports the host's danger position.
            if (self is Player && Main.isParasitizing(self as Player) && self.vars().ctrledreal != null)
            {
                return self.vars().ctrledreal.DangerPos;
            }
            else return orig.Invoke(self);
        }

        public static void InitMultiplayerHud(On.HUD.HUD.orig_InitMultiplayerHud orig, HUD.HUD self, ArenaGameSession session)
        {
            // The arena HUD gets the same per-player parts, but no vulture room picker.
            orig.Invoke(self, session);
            foreach (AbstractCreature ply in Main.game.Players)
            {
                PlayerHudStuff playerHud = new(self, ply);
                Main.hudstuff.Add(playerHud);
                self.AddPart(playerHud);
            }
        }
        #endregion

        #region spritelayerdrawing
        /// <summary>
        /// After the original sprite update, one of two modes applies. Without blindness,
        /// malnourished or sick creatures are tinted unless they are vulture graphics in shadow
        /// mode. With blindness, every drawable is repainted in the vision palette or hidden.
        /// </summary>
        public static void SpriteLeaserDraw(On.RoomCamera.SpriteLeaser.orig_Update orig, RoomCamera.SpriteLeaser self, float timeStacker, RoomCamera rCam, Vector2 camPos)
        {
            orig.Invoke(self, timeStacker, rCam, camPos);
            if (!Main.canApplyBlindness)
            {
                if (self.drawableObject is GraphicsModule && (self.drawableObject as GraphicsModule).owner is Creature && (((self.drawableObject as GraphicsModule).owner as Creature).vars().malnourished > 0 || ((self.drawableObject as GraphicsModule).owner as Creature).vars().sickfac > 0f) && (!(self.drawableObject is VultureGraphics) || !(self.drawableObject as VultureGraphics).spritesInShadowMode))
                {
                    // Blend strength is the larger of malnourishedFac * 0.275 and sickfac * 0.375.
                    // For example, malnourishedFac 1 with sickfac 0 gives 0.275.
                    float blendiness = Mathf.Max(((self.drawableObject as GraphicsModule).owner as Creature).vars().malnourishedFac * 0.275f, ((self.drawableObject as GraphicsModule).owner as Creature).vars().sickfac * 0.375f);
                    // The tint runs from gray toward brown by sickfac + (1 - malnourishedFac), and
                    // Color.Lerp clamps that to 1. With malnourishedFac 1 and sickfac 0 the tint
                    // is pure gray; with malnourishedFac 0.5 it is halfway.
                    Main.MixSpritesColorWithColor(self, Color.Lerp(Color.gray, new Color(0.756f, 0.44f, 0.28f), ((self.drawableObject as GraphicsModule).owner as Creature).vars().sickfac + (1 - ((self.drawableObject as GraphicsModule).owner as Creature).vars().malnourishedFac)), blendiness);
                }
            }
            else
            {
                IDrawable drawable = self.drawableObject;
                // Only gates, graphics modules, physical objects and shelter doors are repainted;
                // every other drawable is hidden outright below.
                if (drawable is RegionGate || drawable is GraphicsModule || drawable is PhysicalObject || drawable is ShelterDoor)
                {
                    // A graphics module stands for its owner. Anything that is not a
                    // PhysicalObject leaves pObj null, and its colour stays black.
                    PhysicalObject pObj = self.drawableObject is GraphicsModule ? (self.drawableObject as GraphicsModule).owner : self.drawableObject as PhysicalObject;
                    Color col = Main.black;
                    bool heldByParasite = pObj != null && pObj.grabbedByParasite();
                    bool graspedThing = heldByParasite;
                    // graspedThing also becomes true when this creature holds a
                    // parasite-controlled creature, even when no parasite holds it.
                    if (!graspedThing && pObj is Creature && (pObj as Creature).grasps != null)
                    {
                        foreach (Creature.Grasp grasp in (pObj as Creature).grasps)
                        {
                            if (grasp != null && grasp.grabbed is Creature && Main.isParasiteControlled(grasp.grabbed as Creature))
                            {
                                graspedThing = true;
                                break;
                            }
                        }
                    }
                    // In movement vision: a controlled creature is 75% toward the movement colour.
                    // Something held by a parasite is dark yellow, and something holding a
                    // controlled creature is dark red. Anything else is shaded by speed, where its
                    // average displacement divided by 9 sets the blend, so a 4.5-unit move gives
                    // 0.5 and a still object stays black. A Centipede host subtracts its own
                    // speed. All other cases are black.
                    if (pObj != null)
                        col = Main.movementBasedVision && Main.game.Players[0].vars().ctrledreal.room != null
                            ? (pObj is Creature && Main.isParasiteControlled(pObj as Creature)
                                ? Color.Lerp(Main.black, Main.movement, 0.75f)
                                : (graspedThing
                                    ? ((heldByParasite) ? Main.darkyellow : Main.darkred)
                                    : Color.Lerp(Main.black, Main.movement, Vector2.Distance(Main.AverageLastPos(pObj), Main.AveragePos(pObj)) / 9f - (Main.game.Players[0].vars().ctrledreal is Centipede ? Vector2.Distance(Main.AverageLastPos(Main.game.Players[0].vars().ctrledreal), Main.AveragePos(Main.game.Players[0].vars().ctrledreal)) / 9f : 0f))))
                            : Main.black;

                    bool shadowmode = self.drawableObject is VultureGraphics ? (self.drawableObject as VultureGraphics).spritesInShadowMode : false;

                    foreach (FSprite sprite in self.sprites)
                    {
                        // Hologram-shaded sprites, and every sprite of a vulture in shadow mode,
                        // switch to the Basic shader at alpha 0, which hides them.
                        if (sprite.shader.name.Contains("Hologram") || shadowmode)
                        {
                            sprite.shader = rCam.game.rainWorld.Shaders["Basic"];
                            sprite.alpha = 0f;
                        }
                        else
                        {
                            sprite.alpha = 1f;
                        }
                        sprite.color = col;
                        // CicadaWing-shaded sprites are switched to Basic so that the flat colour
                        // set above shows.
                        if (sprite.shader.name == "CicadaWing" || sprite.shader.name == "CicadaWing") sprite.shader = rCam.game.rainWorld.Shaders["Basic"];
                        // Custom sprites draw per-vertex colours, so each vertex is overwritten
                        // with the same colour.
                        if (sprite is CustomFSprite)
                        {
                            for (int i = 0; i < (sprite as CustomFSprite).verticeColors.Length; i++)
                            {
                                (sprite as CustomFSprite).verticeColors[i] = col;
                            }
                        }
                    }
                }
                else
                {
                    foreach (FSprite item in self.sprites)
                    {
                        item.isVisible = false;
                    }
                }
            }
        }
        #endregion

        #region applypositionchange
        public static void ApplyPositionChange(On.RoomCamera.orig_ApplyPositionChange orig, RoomCamera self)
        {
            // After every camera position change, the blindness effect is reapplied when it is
            // enabled.
            orig.Invoke(self);
            if (!Main.canApplyBlindness) return;
            Extensions.ApplyBlindness(self);
        }
        #endregion
        

        #region palettelisttweaking
        public static void ChangeRoom(On.RoomCamera.orig_ChangeRoom orig, RoomCamera self, Room newRoom, int cameraPosition)
        {
            // Without both a current room and a target room, the original runs with the position
            // untouched.
            if (self.room == null || newRoom == null)
            {
                orig.Invoke(self, newRoom, cameraPosition);
                return;
            }

            // When the new room's fade palette has fewer fades than cameraPosition requires, the
            // camera falls back to position 0. For example, 3 fades with position 5 gives 0.
            // loadingCameraPos is updated to match.
            if (newRoom.roomSettings.fadePalette != null
                && !(cameraPosition < newRoom.roomSettings.fadePalette.fades.Length))
            {
                cameraPosition = 0;
                self.loadingCameraPos = cameraPosition;
            }

            orig.Invoke(self, newRoom, cameraPosition);
        }

        #endregion
        #endregion

        #region waitthere
        /// <summary>
        /// After the region gate builds its player list in local 0 and sets local 1 to 0, inserts a
        /// delegate that appends every parasitizing player whose host is in the gate's room. Those
        /// players then take part in the gate's checks.
        /// </summary>
        public static void RegionGatePlayersStandingStill(ILContext context)
        {
            ILCursor c = new(context);
            if (!c.TryGotoNext((i) => i.MatchCall("System.Linq.Enumerable", "ToList"),
                (i) => i.MatchStloc(0),
                (i) => i.MatchLdcI4(0),
                (i) => i.MatchStloc(1)))
            {
                Main.runtimelogs += "\nPARASITE FAILED TO MATCH ILCURSOR FOR REGION GATE!";
                return;
            }

            // Six steps from the ToList call passes the four matched instructions and the two
            // after them.
            c.Index += 6;

            c.Emit(OpCodes.Ldarg_0);
            c.Emit(OpCodes.Ldloc, 0);
            c.EmitDelegate((RegionGate gate, List<AbstractCreature> players) =>
            {
                foreach (AbstractCreature ply in gate.room.game.Players)
                {
                    if (Main.isParasitizing(ply) && ply.vars().controlling.Room == gate.room.abstractRoom)
                        players.Add(ply);
                }
            });
        }

        public static bool WeaponHitThisObject(On.Weapon.orig_HitThisObject orig, Weapon self, PhysicalObject obj)
        {
            // A hit needs the original's approval and a thrower that is not a Player with a
            // carrier. With the no-friendly-fire option on, a spear thrown at a
            // parasite-controlled creature outside arena mode is also refused.
            return orig(self, obj) && (!(self.thrownBy is Player p) || p.vars().carrier == null) && (!(self is Spear && obj is Creature && Main.isParasiteControlled(obj as Creature) && !Main.arenasession) || !Main.config.noFriendlyFire.Value);
        }
        #endregion

        #region unsavepips
        public static void ShelterDoorClose(On.ShelterDoor.orig_Close orig, ShelterDoor self)
        {
            orig(self);
            // The flag is raised only when the door has actually begun closing after the original
            // Close.
            if (self.IsClosing) Main.shelterdoorclosing = true;
        }
        #endregion

        #region karma
        public static int PlayerKarma(Main.orig_Karma orig, Player self)
        {
            // Main.getExtraKarma is added on top of the original karma every time it is read.
            return orig(self) + Main.getExtraKarma();
        } 
        #endregion

        #region npcpipeoverride
        public static void SubRegionTrackerUpdate(On.HUD.SubregionTracker.orig_Update orig, HUD.SubregionTracker self)
        {
            // Brackets the original subregion update with simulatePlayerInCtrlRoom(false) before
            // and simulatePlayerInCtrlRoom(true) after.
            Main.simulatePlayerInCtrlRoom(false);
            orig.Invoke(self);
            Main.simulatePlayerInCtrlRoom(true);
        }
        #endregion

        #region npcpipekill
        public static void MoveEntityToDen(On.AbstractRoom.orig_MoveEntityToDen orig, AbstractRoom self, AbstractWorldEntity ent)
        {
            // With the creatures-harm-players option on, a creature whose grip includes a slug NPC
            // is not moved to its den unless it wants to stay there until the cycle ends. Every
            // other entity moves as usual.
            if (ent is AbstractCreature && (ent as AbstractCreature).GripHasType(MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.SlugNPC) && !(ent as AbstractCreature).WantToStayInDenUntilEndOfCycle() && Main.config.creaturesHarmPlayers.Value)
            {
            }
            else orig(self, ent);
        } 
        #endregion

        #region vistahazards
        /// <summary>
        /// Uses the same room swap as HUDMapDraw around the original vista check. Unlike the map
        /// hook, a host without a room is still swapped in, so the player's room can become null.
        /// </summary>
        public static void VistaChallengeUpdate(On.Expedition.VistaChallenge.orig_Update orig, Expedition.VistaChallenge self)
        {
            bool calledAtAll = false;
            if (Main.game.Players.Count > 0)
            {
                foreach (AbstractCreature ply in Main.game.Players)
                {
                    if (ply == null) continue;
                    if (Main.isParasitizing(ply) && ply.realizedCreature != null && ply.vars().ctrledreal != null)
                    {
                        ply.realizedCreature.room = ply.vars().ctrledreal.room;
                        calledAtAll = true;
                    }
                }
            }

            orig.Invoke(self);

            if (calledAtAll)
            {
                foreach (AbstractCreature ply in Main.game.Players)
                {
                    if (ply == null) continue;
                    if (Main.isParasitizing(ply) && ply.realizedCreature != null)
                    {
                        ply.realizedCreature.room = null;
                    }
                }
            }
        } 
        #endregion

        #region duplicationprojectsfix
        public static void AddObject(On.Room.orig_AddObject orig, Room self, UpdatableAndDeletable obj)
        {
            // A physical object already in the update list, or in its collision layer's list, is
            // not added again. Non-physical objects always reach the original.
            if (obj is PhysicalObject)
            {
                if (self.updateList.Contains(obj)
                    || self.physicalObjects[(int)(obj as PhysicalObject).collisionLayer].Contains(obj as PhysicalObject))
                {
                    return;
                }
            }
            orig(self, obj);
        }
        #endregion

        #region bitethecontroller
        public static float AICurrentPlayerAggression(On.ArtificialIntelligence.orig_CurrentPlayerAggression orig, ArtificialIntelligence self, AbstractCreature player)
        {
            // A parasite-controlled creature's AI reports zero aggression toward every player.
            if (Main.isParasiteControlled(self.creature))
            {
                return 0f;
            }
            else return orig.Invoke(self, player);
        } 
        #endregion

        #region meangroundcreatures
        /// <summary>
        /// After the original dispatch, any event whose subject or object is a parasite-controlled
        /// creature with a controller is sent again. It goes to every living creature in the room
        /// whose real AI reacts to social events and passes canReactToParasiteEvents, with the
        /// controlling player in place of the controlled creature.
        /// </summary>
        public static void SocialEventRecognizerSocialEvent(On.SocialEventRecognizer.orig_SocialEvent orig, SocialEventRecognizer self, SocialEventRecognizer.EventID ID, Creature subjectCreature, Creature objectCreature, PhysicalObject involvedItem)
        {
            orig.Invoke(self, ID, subjectCreature, objectCreature, involvedItem);
            bool subjectControlled = Main.isParasiteControlled(subjectCreature) && subjectCreature.vars().controller != null;
            bool objectControlled = Main.isParasiteControlled(objectCreature) && objectCreature.vars().controller != null;
            if (subjectControlled || objectControlled)
            {
                for (int i = 0; i < self.room.abstractRoom.creatures.Count; i++)
                {
                    // The loop can include the controlled creature itself if its AI passes these
                    // checks.
                    if (self.room.abstractRoom.creatures[i].realizedCreature != null && !self.room.abstractRoom.creatures[i].realizedCreature.dead
                        && self.room.abstractRoom.creatures[i].abstractAI != null
                        && self.room.abstractRoom.creatures[i].abstractAI.RealAI != null
                        && self.room.abstractRoom.creatures[i].abstractAI.RealAI is IReactToSocialEvents
                        && self.room.abstractRoom.creatures[i].abstractAI.RealAI.canReactToParasiteEvents())
                    {
                        (self.room.abstractRoom.creatures[i].abstractAI.RealAI as IReactToSocialEvents).SocialEvent(ID, subjectControlled ? subjectCreature.vars().controller : subjectCreature, objectControlled ? objectCreature.vars().controller : objectCreature, involvedItem);
                    }
                }
            }
        } 
        #endregion

        #region hudsoundindicator
        public static void PlaySound_SoundID_Vector2_float_float(On.Room.orig_PlaySound_SoundID_Vector2_float_float orig, Room self, SoundID soundId, Vector2 pos, float vol, float pitch)
        {
            // Before the sound plays, the first player set to visualize sounds is told where it
            // came from. Positional sounds pass no body chunk.
            if (Main.hudstuff.Count > 0 && Main.FirstPlayerToVisualizeSounds != null)
            {
                Main.FirstPlayerToVisualizeSounds.HeardSound(self, pos, null);
            }
            orig.Invoke(self, soundId, pos, vol, pitch);
        }

        public static ChunkSoundEmitter PlaySound_SoundID_BodyChunk_bool_float_float_bool(On.Room.orig_PlaySound_SoundID_BodyChunk_bool_float_float_bool orig, Room self, SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch, bool randomStartPosition)
        {
            if (Main.hudstuff.Count > 0 && Main.FirstPlayerToVisualizeSounds != null)
            {
                // The chunk's current position is reported along with the chunk itself.
                Main.FirstPlayerToVisualizeSounds.HeardSound(self, chunk.pos, chunk);
            }
            return orig.Invoke(self, soundId, chunk, loop, vol, pitch, randomStartPosition);
        } 
        #endregion

        #region tostringparasitevar
        public static string AbstractCreatureToStringStoryWorld(On.SaveState.orig_AbstractCreatureToStringStoryWorld_AbstractCreature_WorldCoordinate orig, AbstractCreature critter, WorldCoordinate pos)
        {
            string ret = orig.Invoke(critter, pos);
            // The separator avoids a doubled <cB>. For example, "x<cB>" becomes "x<cB>" plus the
            // vars, and "x" becomes "x<cB>" plus the vars. Creatures without vars get the original
            // string back.
            string separator = ret.EndsWith("<cB>") ? "" : "<cB>";
            return ret + (critter.vars() != null ? (separator + critter.vars().ToString()) : "");
        }

        public static void CreatureStateLoadFromString(On.CreatureState.orig_LoadFromString orig, CreatureState self, string[] s)
        {
            orig.Invoke(self, s);
            // The creature's vars read the same split fields after the original state load, to
            // pick up what the writer above appended.
            self.creature.vars().FromString(s, self);
        } 
        #endregion

        #region ghosttologgerfixes
        public static void LizardLoadFromString(On.LizardState.orig_LoadFromString orig, LizardState self, string[] s)
        {
            // Any exception from the original lizard state load is swallowed, leaving whatever
            // state was set before it was thrown.
            try
            {
                orig.Invoke(self, s);
            }
            catch
            {
                
            }
        }

        public static void VultureLoadFromString(On.Vulture.VultureState.orig_LoadFromString orig, Vulture.VultureState self, string[] s)
        {
            // The same exception swallowing, for vulture state loading.
            try
            {
                orig.Invoke(self, s);
            }
            catch
            {
                
            }
        }
        #endregion

        #region certainupdate
        public static void RainworldGameCtor(On.RainWorldGame.orig_ctor orig, RainWorldGame self, ProcessManager manager)
        {
            Main.CustomLog("RAIN WORLD GAME CTOR!!!");
            // Main's values are reset and Main.game is set before the original constructor runs,
            // so hooks that fire during construction already see the new game and empty den
            // tracking.
            Main.ResetValues();
            Main.game = self;
            Main.loadedDenRegion = "";
            Main.wantsToLoadDenRegion = "";
            Main.activeDens.Clear();
            orig.Invoke(self, manager);
            if (self.IsStorySession)
            {
                // Only a malnourished story save moves the queued malnourished creatures into
                // creaturesToSpawn. That list is then cleared, and in other sessions it is left
                // untouched.
                if (self.GetStorySession.saveState.malnourished)
                {
                    if (Main.malnourishedCreaturesToSpawn.Count > 0)
                    {
                        Main.CustomLog("QUEUEING UP MALNOURISHED CREATURES!");
                        foreach (Main.SavedCreatureData saved in Main.malnourishedCreaturesToSpawn)
                        {
                            Main.creaturesToSpawn.Add(saved);
                        }
                    }
                    Main.malnourishedCreaturesToSpawn.Clear();
                }
            }
        }
        #endregion
    }
}
