/*
 * Hook handlers that change how creatures behave while a parasite slugcat controls them. Each
 * method receives the game's original routine as orig plus the instance. When
 * Main.isParasiteControlled or a related check matches, it adjusts the data, replaces the logic or
 * adds steps; otherwise it simply calls orig. Per-creature parasite state is shared between the
 * hooks through the vars() extension: controller, controlling, sickness, attack records and
 * revival flags. Several hooks change game state just for the duration of orig and put it back
 * afterwards: the ghost sedater's creature list, a player's body mode, a pole mimic's extension
 * and the simulated player for a slug NPC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using Mono.Cecil.Cil;
using MonoMod.Cil;
using MoreSlugcats;
using Mono.Cecil;
using MonoMod.RuntimeDetour;
using HUD;
using System.Diagnostics;
using RWCustom;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using System.Runtime.CompilerServices;
using Color = UnityEngine.Color;
using Vector2 = UnityEngine.Vector2;
using Mathf = UnityEngine.Mathf;

namespace QuasaRen
{
    static partial class CreatureStuff
    {
        #region POLEMIMIC
        /// <summary>
        /// Replaces the whole pole mimic Act routine while a player drives it, so the steering
        /// input decides hunting, waking and tentacle length. The replacement runs only when both
        /// input snapshots exist and the creature is safari controlled; otherwise orig runs.
        /// </summary>
        static public void PoleMimicAct(On.PoleMimic.orig_Act orig, PoleMimic self)
        {
            if (Main.isParasiteControlled(self))
            {
                if (self.inputWithDiagonals.HasValue && self.lastInputWithDiagonals.HasValue && self.safariControlled)
                {

                    if (self.safariControlled)
                    {
                        // controlRegion is an offset measured from body chunk 1, and the input
                        // moves it each tick.
                        self.controlRegion.drawDebugPos = self.bodyChunks[1].pos;
                        self.controlRegion.Update(self.inputWithDiagonals);
                        Vector2 vector = self.bodyChunks[0].pos - self.bodyChunks[1].pos;
                        // controlDrift is how far the steered offset is from where the body
                        // actually points.
                        float controlDrift = Custom.Dist(vector, self.controlRegion.pos);
                        // Past 60 units the offset is pulled back toward the body. The pull factor
                        // rises from 0 to 0.2 over 60 to 260 units of drift: at 160 the factor is
                        // Lerp(0, 0.2, 0.5) = 0.1. Beyond 260 the clamped Lerp keeps it at 0.2.
                        if (controlDrift > 60f)
                        {
                            self.controlRegion.pos.x = Mathf.Lerp(self.controlRegion.pos.x, vector.x, Mathf.Lerp(0f, 0.2f, (controlDrift - 60f) / 200f));
                            self.controlRegion.pos.y = Mathf.Lerp(self.controlRegion.pos.y, vector.y, Mathf.Lerp(0f, 0.2f, (controlDrift - 60f) / 200f));
                        }
                        // Jump calms the mimic: it ends the hunt, zeroes the wake state and drops
                        // anything held in grasp 0.
                        if (self.inputWithDiagonals.Value.jmp)
                        {
                            self.huntCounter = 0;
                            self.wakeUpCounter = 0;
                            self.wantToWakeUp = false;

                            //drop creature 
                            if (self.grasps[0] != null && self.grasps[0].grabbed != null)
                            {
                                self.ReleaseGrasp(0);
                            }
                        }
                        else if ((self.inputWithDiagonals.Value.x != 0 || self.inputWithDiagonals.Value.y != 0) && (self.grasps[0] == null || self.grasps[0].grabbed == null))
                        {
                            self.huntCounter = 120;
                            self.huntChunk = new BodyChunk(self, 0, self.bodyChunks[1].pos + self.controlRegion.pos, 1f, 1f);
                        }
                        // Once the hunt is over, the steered offset snaps back to the resting
                        // pole, 40 units per tile along stickOutDir.
                        if (self.huntCounter <= 0)
                        {
                            self.controlRegion.pos = self.stickOutDir * self.tilePositions.Length * 40f;
                        }
                    }
                    // huntCounter starts at 120, so this holds for the first 20 ticks after
                    // directional input. Those ticks build the wish to wake and getToGoalForce,
                    // capped at 1.
                    if (self.huntCounter > 100)
                    {
                        self.wantToWakeUp = true;
                        self.getToGoalForce = Mathf.Min(1f, self.getToGoalForce + self.WakeUp / 140f);
                    }
                    // wakeUpCounter climbs by one per tick up to 250 while waking is wanted and
                    // drains back to 0 otherwise. Aggression only restores the wish to wake once
                    // the counter has drained.
                    if (self.wantToWakeUp && self.wakeUpCounter < 250)
                    {
                        self.wakeUpCounter++;
                    }
                    else if (!self.wantToWakeUp && self.wakeUpCounter > 0)
                    {
                        self.wakeUpCounter--;
                    }
                    else if (self.angeredAndAggressive > 0)
                    {
                        self.wantToWakeUp = true;
                    }
                    else
                    {
                        self.wantToWakeUp = false;
                    }
                    // snapDistance is the radius within which the head counts as back at its
                    // anchor. It grows with getToGoalForce toward 30, starting from 5 for
                    // free-standing mimics and 20 for others.
                    float snapDistance = Custom.LerpMap(self.getToGoalForce, 0.7f, 1f, self.freeStanding ? 5f : 20f, 30f);
                    if (self.tipAttached)
                    {
                        // A wall-anchored mimic always locks its head and tentacle tip to tipPos.
                        // A free-standing one locks only when close and slow enough. Each locked
                        // tick removes 1/30 from getToGoalForce.
                        if (!self.freeStanding || (Custom.DistLess(self.mainBodyChunk.pos, self.tipPos, snapDistance) && self.mainBodyChunk.vel.magnitude < snapDistance))
                        {
                            self.mainBodyChunk.pos = self.tipPos;
                            self.mainBodyChunk.vel *= 0f;
                            self.tentacle.Tip.pos = self.tipPos;
                            self.tentacle.Tip.vel *= 0f;
                            self.getToGoalForce = Mathf.Max(0f, self.getToGoalForce - 0.033333335f);
                        }
                        // With a hunt target the anchor releases at random, about 1 tick in 30, or
                        // at once for free-standing mimics.
                        if (self.huntChunk != null && (UnityEngine.Random.value < 0.033333335f || self.freeStanding))
                        {
                            self.tipAttached = false;
                        }
                    }
                    else
                    {
                        // Only a fully asleep, detached mimic builds pull back toward its anchor,
                        // by about 0.227 per tick up to 4.
                        if (self.wakeUpCounter == 0)
                        {
                            self.getToGoalForce = Mathf.Min(4f, self.getToGoalForce + 0.22714286f);
                        }
                        if (Custom.DistLess(self.mainBodyChunk.pos, self.tipPos, snapDistance))
                        {
                            self.tipAttached = true;
                        }
                    }
                    // The chance of detaching grows with WakeUp to the fifth power. At WakeUp 0.5
                    // that is about 3 percent per tick.
                    if (UnityEngine.Random.value < Mathf.Pow(self.WakeUp, 5f) || (self.freeStanding && self.WakeUp > 0f))
                    {
                        self.tipAttached = false;
                    }
                    // mimicDelayCounter counts ticks spent anchored and fully asleep. After 40
                    // such ticks the mimic value eases toward 1; otherwise it eases back to 0.
                    if (self.tipAttached && self.wakeUpCounter == 0)
                    {
                        self.mimicDelayCounter++;
                    }
                    else
                    {
                        self.mimicDelayCounter = 0;
                    }
                    if (self.mimicDelayCounter > 40)
                    {
                        self.mimic = Custom.LerpAndTick(self.mimic, 1f, 0.01f, 0.0125f);
                    }
                    else
                    {
                        self.mimic = Custom.LerpAndTick(self.mimic, 0f, 0.01f, 0.0125f);
                    }

                    // Tentacle length scales from full length down to 75 percent by the product (1
                    // - getToGoalForce) * (1 - mimic).
                    self.tentacle.idealLength = self.tilePositions.Length * 40f * Mathf.Lerp(1f, 0.75f, (1f - self.getToGoalForce) * (1f - self.mimic));
                    List<IntVector2> p = null;
                    if (self.huntChunk != null && !self.tipAttached)
                    {
                        // The tentacle only reaches for the hunt target when there is line of
                        // sight to it.
                        if (self.room.VisualContact(self.mainBodyChunk.pos, self.huntChunk.pos))
                        {
                            self.tentacle.MoveGrabDest(self.huntChunk.pos, ref p);
                        }
                        // When the target's owner is on another collision layer, normal physics
                        // would not make the two touch. Contact is therefore checked by radius and
                        // Collide is called directly.
                        if (self.huntChunk.owner.collisionLayer != self.collisionLayer && Custom.DistLess(self.huntChunk.pos, self.mainBodyChunk.pos, self.huntChunk.rad + self.mainBodyChunk.rad))
                        {
                            self.Collide(self.huntChunk.owner, self.mainBodyChunk.index, self.huntChunk.index);
                        }
                    }
                    else
                    {
                        self.tentacle.MoveGrabDest(self.tipPos, ref p);
                    }
                    if (self.huntCounter > 0)
                    {
                        self.huntCounter--;
                    }
                    // The target is dropped when the hunt timer runs out or its owner is no longer
                    // in this room.
                    if (self.huntChunk != null && (self.huntCounter < 1 || self.huntChunk.owner.room != self.room))
                    {
                        self.huntChunk = null;
                    }
                    // getToGoalForce is pinned to 2.5 at the end of every controlled tick, so the
                    // next tick starts from that value.
                    self.getToGoalForce = 2.5f;
                }
                else orig(self);
            }
            else orig(self);
        }
        #endregion

        #region PLAYER
        /// <summary>
        /// Parasite slugcats are stunned for 35 percent of the requested ticks. The int cast
        /// truncates, so 100 becomes 35 and anything below 3 becomes 0.
        /// </summary>
        static public void PlayerStun(On.Player.orig_Stun orig, Player self, int st)
        {
            if (Main.isParasite(self))
            {
                st = (int)(st * 0.35f);
            }
            orig(self, st);
        }
        #endregion

        /// <summary>
        /// Adds pickup and throw handling for a player-driven pole mimic around the normal Update.
        /// </summary>
        static public void PoleMimicUpdate(On.PoleMimic.orig_Update orig, PoleMimic self, bool eu)
        {
            bool retractOverride = false;
            if (Main.isParasiteControlled(self) && self.Consious && self.inputWithDiagonals.HasValue)
            {
                // Releasing Pick up while something is in grasp 0 lets go of everything, so
                // holding requires the button to stay pressed.
                if (!self.vars().controller.input[0].pckp && self.grasps[0] != null)
                {
                    self.LoseAllGrasps();
                }
                // Holding Throw retracts the mimic by 1/60 per tick, so a full retraction takes 60
                // ticks. At 0 it enters its shortcut and stays in the den for 60 ticks.
                if (self.vars().controller.input[0].thrw)
                {
                    retractOverride = true;
                    self.extended = Mathf.Max(0f, self.extended - 0.016666668f);
                    if (self.extended == 0f)
                    {
                        self.enteringShortCut = new IntVector2?(self.shortCutPos);
                        self.abstractCreature.remainInDenCounter = 60;
                    }
                }
            }

            // The value is saved after this tick's retraction and written back after orig, so
            // Update cannot undo the retraction while Throw is held.
            float orgExtended = self.extended;
            orig(self, eu);

            if (retractOverride)
            {
                self.extended = orgExtended;
            }
        }

        #region CREATURE
        /// <summary>
        /// Adjusts damage and records who attacked a creature before the original Violence runs.
        /// The damage passed on to orig is the scaled value.
        /// </summary>
        static public void CreatureViolence(On.Creature.orig_Violence orig, Creature self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus)
        {
            Creature attackingCrit;
            // A controlled stowaway bug takes a quarter of the damage.
            if (self is StowawayBug && Main.isParasiteControlled(self))
                damage *= 0.25f;

            // Sickness adds 25 percent per unit of sicktime: a sicktime of 2 makes the multiplier
            // 1.5.
            if (self.vars().sick)
                damage *= 1 + (self.vars().sicktime * 0.25f);

            if (source is not null && source.owner is not null)
            {
                // Hits from a controlled creature, or from a dart maggot it shot, are reported as
                // lethal attacks, with the controlled creature as the attacker.
                if (source.owner is Creature && Main.isParasiteControlled(source.owner as Creature))
                {
                    self.room.socialEventRecognizer.SocialEvent(SocialEventRecognizer.EventID.LethalAttack, source.owner as Creature, self, source.owner as Creature);
                }
                else if (source.owner is DartMaggot && Main.isParasiteControlled((source.owner as DartMaggot).shotBy))
                {
                    self.room.socialEventRecognizer.SocialEvent(SocialEventRecognizer.EventID.LethalAttack, (source.owner as DartMaggot).shotBy, self, source.owner);
                }

                // Only the first matching case is recorded, and only if it is new: the attacking
                // creature itself, a spear's thrower or a dart maggot's shooter.
                if (source.owner is Creature && !self.vars().isAttackedBy(source.owner as Creature))
                {
                    self.vars().setAttackedBy((source.owner as Creature).abstractCreature);
                }
                else if (source.owner is Spear && !self.vars().isAttackedBy((source.owner as Spear).thrownBy))
                {
                    self.vars().setAttackedBy((source.owner as Spear).thrownBy);
                }
                else if (source.owner is DartMaggot && !self.vars().isAttackedBy((source.owner as DartMaggot).shotBy))
                {
                    self.vars().setAttackedBy((source.owner as DartMaggot).shotBy);
                }
            }
            // A player hit by a controlled creature loses 140 from its usedToParasiteCounter.
            if (self is Player && source is not null && source.owner is Creature && Main.isParasiteControlled(source.owner as Creature))
                self.vars().usedToParasiteCounter -= 140;


            if (source is not null && source.owner is not null)
            {
                attackingCrit = source.owner as Creature;
                // The controlled attacker reveals itself when its template relation to the victim
                // is Pack for a scavenger, or Main.afraid for any other creature.
                if (attackingCrit is not null && Main.isParasiteControlled(attackingCrit) && ((attackingCrit is Scavenger) ? attackingCrit.Template.CreatureRelationship(self).type == CreatureTemplate.Relationship.Type.Pack : attackingCrit.Template.CreatureRelationship(self).type == Main.afraid))
                {
                    attackingCrit.vars().ParasiticReveal(attackingCrit, attackingCrit.room, 1);
                }
            }
            orig(self, source, directionAndMomentum, hitChunk, hitAppendage, type, damage, stunBonus);
        }

        // Change the camera to another controller if the followed creature is parasitizing
        static public void ChangeCameraToPlayerOverride(On.RoomCamera.orig_ChangeCameraToPlayer orig, RoomCamera self, AbstractCreature cameraTarget)
        {
            // After the normal switch, a camera that landed on a parasitizing player hands the HUD
            // to that player and then follows the creature it controls.
            orig(self, cameraTarget);
            if (Main.isParasitizing(self.followAbstractCreature))
            {
                if (self.followAbstractCreature.realizedCreature is not null && self.followAbstractCreature.realizedCreature is IOwnAHUD)
                    self.hud.owner = self.followAbstractCreature.realizedCreature as IOwnAHUD;
                self.followAbstractCreature = self.followAbstractCreature.vars().controlling;
            }
        }
        /// <summary>
        /// Changes kill credit and parasite control when a creature dies, and moves cameras off the
        /// dead body.
        /// </summary>
        static public void CreatureDie(On.Creature.orig_Die orig, Creature self)
        {
            // Captured before orig marks the creature dead, so it shows whether this call is the
            // actual death.
            bool wasNotDead = !self.dead;
            // Kill credit from a controlled creature goes to the player who controls it.
            if (self.killTag is not null && Main.isParasiteControlled(self.killTag))
            {
                self.killTag = self.killTag.vars().controllerabstract;
            }
            // A player's kill is cancelled when the victim is held by an uncontrolled creature
            // that is in its den.
            if (self.killTag is not null && self.killTag.realizedCreature is not null && self.killTag.realizedCreature is Player && self.grabbedBy != null && self.grabbedBy.Count > 0 && self.grabbedBy[0].grabber is not null && self.grabbedBy[0].grabber.abstractCreature.InDen && !Main.isParasiteControlled(self.grabbedBy[0].grabber))
            {
                self.killTag = null;
            }
            orig(self);

            if (self is not Player)
            {
                bool killedByPlayerParasite = !Main.isParasiteControlled(self.abstractCreature)
                && self.killTag is not null
                && self.killTag.realizedCreature is not null
                && self.killTag.realizedCreature is Player
                && Main.isParasitizing(self.killTag.realizedCreature as Player);
                // Shows the consume tutorial once per save the first time a parasitizing player
                // kills a creature. Vultures get the sky wording and all others the den wording.
                if (killedByPlayerParasite && self.room is not null && self.room.game is not null && self.room.game.IsStorySession && !self.room.game.GetStorySession.saveState.deathPersistentSaveData.tutorialMessages.Contains(Main.ParasiteLizardVultureTutorial))
                {
                    if (self.killTag.vars().controlling.creatureTemplate.IsVulture)
                    {
                        Main.PlyTutorialMessage("After killing a creature, you can consume them as easily as before. You can also bring them into the sky to consume them.", 80, 350);
                    }
                    else
                    {
                        Main.PlyTutorialMessage("After killing a creature, you can consume them as easily as before. You can also bring them to a den to consume them.", 80, 350);
                    }
                    self.abstractCreature.world.game.GetStorySession.saveState.deathPersistentSaveData.SetTutorialValue(Main.ParasiteLizardVultureTutorial, true);
                }

                if (Main.isParasiteControlled(self))
                {
                    // A controlled body with no killer credits whoever holds it, unless that
                    // holder is its own controller.
                    if (self.killTag == null && self.grabbedBy != null && self.grabbedBy.Count > 0 && self.grabbedBy[0].grabber != null && self.grabbedBy[0].grabber != self.vars().controller)
                    {
                        self.killTag = self.grabbedBy[0].grabber.abstractCreature;
                    }

                    // Without a living, possessable killer, the parasite cannot move on to another
                    // host.
                    if (!(self.killTag != null && self.killTag.state.alive) || Main.isUnPossessableThroughDeath(self.killTag))
                    {
                        // Without the creature lock, a controlled creature in a room bursts when
                        // its controller is fed enough to hibernate or is sick.
                        if (!Main.hasCreatureLock() && self.room is not null && (self.vars().controller.FoodInStomach >= self.vars().controller.slugcatStats.foodToHibernate || self.vars().sick))
                        {
                            self.abstractCreature.Burst();
                        }
                        else if (wasNotDead)
                        {
                            // In co-op with more than one player, only this slugcat is lost. The
                            // host bursts if it has a room, otherwise the controller is destroyed,
                            // and the host is also destroyed under the creature lock. The
                            // controller is then permanently killed with no death chances left and
                            // no kill tag.
                            if (ModManager.CoopAvailable && Main.game.Players.Count != 1)
                            {
                                Player controller = self.vars().controller;
                                if (self.room is not null)
                                {
                                    self.abstractCreature.Burst();
                                }
                                else
                                    controller.Destroy();
                                if (Main.hasCreatureLock())
                                {
                                    self.Destroy();
                                }
                                controller.vars().deathchances = 0;
                                controller.killTag = null;
                                controller.PermaDie(); // You are dead because the game doesnt revive destroyed objects, or go back a slugcat in this case
                            }
                            else
                            {
                                // With a single player the run ends: the controller dies with no
                                // death chances left, and both sides of the control link are
                                // cleared.
                                Main.IsTrueGameOver = true;
                                self.vars().ctrlervars.deathchances = 0;
                                self.vars().controller.Die();
                                self.vars().ctrlervars.clearControlled();
                                self.vars().clearController();
                            }
                        }
                    }
                    else
                    {
                        // With a living, possessable killer, the parasite moves to it. Its camera
                        // follows the killer, and the controller's link now points at the killer,
                        // which is marked as controlled.
                        RoomCamera rCam = Main.GetMyCameraOrUnused(self.abstractCreature);
                        if (rCam is not null && rCam.followAbstractCreature == self.abstractCreature)
                        {
                            rCam.followAbstractCreature = self.killTag;
                        }
                        self.vars().ctrlervars.setControlled(self.killTag);
                        self.killTag.controlled = true;

                    }
                }
                // Any camera still on the dead creature moves to a living player, or to what that
                // player controls. The loop keeps overwriting, so the last living player in the
                // list wins, and with no living player the camera stays.
                foreach (RoomCamera cam in Main.game.cameras)
                {
                    if (cam is null) { continue; }
                    if (cam.followAbstractCreature == self.abstractCreature)
                    {
                        AbstractCreature cameraFollow = null;
                        foreach (AbstractCreature ply in Main.game.Players)
                        {
                            if (ply.state.dead)
                                continue;
                            if (Main.isParasitizing(ply))
                                cameraFollow = ply.vars().controlling;
                            else
                                cameraFollow = ply;
                        }
                        if (cameraFollow is not null)
                            cam.followAbstractCreature = cameraFollow;
                    }
                }
            }
        }
        /// <summary>
        /// Controlled creatures, and creatures holding a parasite, never choose to stay in a den
        /// for the rest of the cycle. If the parasite checks throw, the original answer is used.
        /// </summary>
        static public bool WantToStayInDenUntilEndOfCycle(On.AbstractCreature.orig_WantToStayInDenUntilEndOfCycle orig, AbstractCreature self)
        {
            try
            {
                if (Main.isParasiteControlled(self) || (self.realizedCreature is not null && Main.GraspsHasParasite(self.realizedCreature)))
                {
                    return false;
                }
                return orig(self);
            }
            catch
            {
                return orig(self);
            }
        }
        static public void OnNewRoom(On.Creature.orig_NewRoom orig, Creature self, Room newRoom)
        {
            // Per-creature parasite state is notified before the room change runs.
            if (self.vars() != null)
            {
                self.vars().NewRoom();
            }
            orig(self, newRoom);
            // After the move, the path finder's stored non-shortcut entrance is cleared.
            if (self.abstractCreature.abstractAI != null && self.abstractCreature.abstractAI.RealAI != null && self.abstractCreature.abstractAI.RealAI.pathFinder != null)
            {
                self.abstractCreature.abstractAI.RealAI.pathFinder.nonShortcutRoomEntrancePos = null;
            }
            // When your controlled entity enters a room
            if (Main.isParasiteControlled(self.abstractCreature))
            {
                // A controlled lizard is forced back into its standard animation on entry.
                if (self is Lizard)
                {
                    (self as Lizard).EnterAnimation(Lizard.Animation.Standard, true);
                }

                // The input packages are structs, so they are changed as copies and assigned back.
                // Movement, jump, throw and map are zeroed in both the current and the last
                // snapshot, so a held button does not carry over into the new room.
                if (self.inputWithDiagonals.HasValue && self.inputWithoutDiagonals.HasValue)
                {
                    Player.InputPackage wInput = self.inputWithDiagonals.Value;
                    Player.InputPackage woInput = self.inputWithoutDiagonals.Value;
                    wInput.mp = false;
                    wInput.jmp = false;
                    wInput.thrw = false;
                    wInput.x = 0;
                    wInput.y = 0;
                    woInput.mp = false;
                    woInput.jmp = false;
                    woInput.thrw = false;
                    woInput.x = 0;
                    woInput.y = 0;
                    self.inputWithDiagonals = wInput;
                    self.inputWithoutDiagonals = woInput;
                    self.lastInputWithDiagonals = wInput;
                    self.lastInputWithoutDiagonals = woInput;
                }

                Main.CustomLog("CONTROLLED ENTITY " + self.abstractCreature.creatureTemplate.name + " ENTERING " + self.room.abstractRoom.name);
                // When camera scrolling is on and the new room is a temporary den room, cameras
                // following this creature jump to the room's first camera position.
                if (Main.cameraScroll && self.room.abstractRoom is RoomStuff.TemporaryRooms.AbstractDenRoom)
                {
                    foreach (RoomCamera cam in Main.game.cameras)
                    {
                        if (cam.followAbstractCreature != self.abstractCreature)
                            continue;
                        cam.pos = self.room.cameraPositions[0];
                    }
                }
            }
        }
        #endregion

        #region SLUGNPC
        /// <summary>
        /// Replaces movement for a slug NPC held by a non-player creature and skips orig in that
        /// case. The NPC copies the holder's x, y and jump, never picks up, and drops any grab
        /// target and pole catching.
        /// </summary>
        static public void SlugNPCMove(On.MoreSlugcats.SlugNPCAI.orig_Move orig, SlugNPCAI self)
        {
            Player.InputPackage input = default;
            if (self.behaviorType == SlugNPCAI.BehaviorType.BeingHeld && self.cat.grabbedBy[0].grabber is not Player)
            {
                Creature grabber = self.cat.grabbedBy[0].grabber;
                input.x = grabber.inputWithDiagonals.HasValue ? grabber.inputWithDiagonals.Value.x : 0;
                input.y = grabber.inputWithDiagonals.HasValue ? grabber.inputWithDiagonals.Value.y : 0;
                input.jmp = grabber.inputWithDiagonals.HasValue ? grabber.inputWithDiagonals.Value.jmp : false;
                input.pckp = false;
                self.grabTarget = null;
                self.catchPoles = false;
                // While wiggling, the NPC pushes away from its holder along x, jumps on 95 percent
                // of ticks and is slowed for 10 ticks.
                if (self.heldWiggle > 0)
                {
                    input.x = (int)Mathf.Sign(self.cat.mainBodyChunk.pos.x - self.cat.grabbedBy[0].grabber.mainBodyChunk.pos.x);
                    input.jmp = Random.value < 0.95f;
                    self.cat.slowMovementStun = 10;
                }
                self.cat.input[0] = input;
            }
            else orig(self);
        }
        /// <summary>
        /// A parasitizing player's body mode is hidden as null only while the NPC communicates with
        /// it, then restored.
        /// </summary>
        static public void SlugNPCCommunicate(On.MoreSlugcats.SlugNPCAI.orig_Communicate orig, SlugNPCAI self, Player player)
        {
            bool parasite = Main.isParasitizing(player);
            Player.BodyModeIndex bodyMode = player.bodyMode;
            if (parasite)
                player.bodyMode = null;
            orig(self, player);
            if (parasite)
                player.bodyMode = bodyMode;
        }

        static public void SlugNPCDecideBehavior(On.MoreSlugcats.SlugNPCAI.orig_DecideBehavior orig, SlugNPCAI self)
        {
            // An NPC used to the controlled creature holding it accepts being held and has its
            // danger-grasp timer reset. If it rides a carrier it is used to, it behaves as if on a
            // head.
            if (self.cat.grabbedBy.Count > 0 && Main.isParasiteControlled(self.cat.grabbedBy[0].grabber.abstractCreature) && self.cat.SlugNPCUsedtoParasite(self.cat.grabbedBy[0].grabber))
            {
                self.behaviorType = SlugNPCAI.BehaviorType.BeingHeld;
                self.cat.dangerGraspTime = 0;
            }
            else if (self.cat.vars().carrier is not null && self.cat.SlugNPCUsedtoParasite(self.cat.vars().carrier.realizedCreature))
                self.behaviorType = SlugNPCAI.BehaviorType.OnHead;
            else orig(self);
        }
        static public void SlugNPCUpdate(On.MoreSlugcats.SlugNPCAI.orig_Update orig, SlugNPCAI self)
        {
            // The && means the player simulation is started only for NPCs used to parasites. The
            // result is passed to the reset so it can tell whether a simulation was started.
            bool simulatingPlayer = self.cat.SlugNPCUsedtoParasite() && self.simulatePlayerInRoom(false); // Workaround to simulate being a player in the SlugNPCAI Update
            try
            {
                orig(self);

            }
            catch (SystemException ex)
            {
                // The simulation is undone even when orig throws, and the exception is logged and
                // rethrown.
                self.simulatePlayerReset(simulatingPlayer);
                Main.CustomLog("Exception? " + ex);
                throw;
            }
            self.simulatePlayerReset(simulatingPlayer);
        }
        #endregion

        #region GHOSTCREATURESEDATER
        /// <summary>
        /// The ghost sedater runs on a filtered copy of the room's creature list that has no
        /// controlled creatures in it, so it does not sedate them. The real list is put back
        /// afterwards.
        /// </summary>
        static public void GhostSedaterUpdate(On.GhostCreatureSedater.orig_Update orig, GhostCreatureSedater self, bool eu)
        {
            List<AbstractCreature> orgList = self.room.abstractRoom.creatures;
            self.room.abstractRoom.creatures = new List<AbstractCreature>(orgList);
            for (int i = 0; i < orgList.Count; i++)
            {
                if (Main.isParasiteControlled(orgList[i]))
                {
                    self.room.abstractRoom.creatures.Remove(orgList[i]);
                }
            }
            orig(self, eu);
            self.room.abstractRoom.creatures = orgList;
        }
        #endregion

        #region ABSTRACTCREATURE
        static public bool DrainWorldDenFlooded(On.AbstractCreature.orig_DrainWorldDenFlooded orig, AbstractCreature self)
        {
            // Controlled creatures are never drained from a flooded den.
            if (Main.isParasiteControlled(self)) return false;
            return orig(self);
        }
        #endregion
        #region IUSEARELATIONSHIPTRACKER
        /// <summary>
        /// Computes the normal relationship first, then overrides it when the tracked creature is
        /// parasite controlled.
        /// </summary>
        static public CreatureTemplate.Relationship SlugNPCOverrideRelationship(On.MoreSlugcats.SlugNPCAI.orig_IUseARelationshipTracker_UpdateDynamicRelationship orig, SlugNPCAI self, RelationshipTracker.DynamicRelationship dRelation)
        {
            CreatureTemplate.Relationship ogRelationship = orig(self, dRelation);
            if (Main.isParasiteControlled(dRelation.trackerRep.representedCreature))
            {

                // An NPC that is not used to parasites yet, and is not being held, moves one step
                // closer each time it evaluates such a creature.
                if (!self.cat.vars().usedToParasite && !self.cat.isGrabbed())
                {
                    self.cat.vars().usedToParasiteTick(true);
                }
                // Once the NPC is used to it, the controlled creature poses no threat:
                // annoyingThreat is cleared and the NPC ignores it at intensity 0.
                if (self.cat.SlugNPCUsedtoParasite(dRelation.trackerRep.representedCreature.realizedCreature))
                {
                    ((MoreSlugcats.SlugNPCAI.SlugNPCTrackState)dRelation.state).annoyingThreat = 0;
                    return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0);
                }
            }
            return ogRelationship;
        }
        #endregion

        #region PLAYERGRAB
        static public void SlugcatGrab(On.Player.orig_SlugcatGrab orig, Player self, PhysicalObject obj, int graspUsed)
        {
            orig(self, obj, graspUsed);
            // In a parasite campaign, the first grab of a dead creature that is not edible through
            // EdibleOverride shows the revive tutorial once per save.
            if (Main.isParasite(self.room.game.StoryCharacter))
            {
                if (obj is Creature && (obj as Creature).dead && (!(obj is IPlayerEdible) ? true : !(obj as IPlayerEdible).EdibleOverride()) && self.room.game.IsStorySession && !self.room.game.GetStorySession.saveState.deathPersistentSaveData.tutorialMessages.Contains(Main.ParasiteReviveTutorial))
                {
                    Main.PlyTutorialMessage("While holding a creature, holding Pick up will revive the creature and take control of them", 10, 350);
                    self.room.game.GetStorySession.saveState.deathPersistentSaveData.SetTutorialValue(Main.ParasiteReviveTutorial, true);
                }
            }
        }
        #endregion

        #region BIGNEEDLEWORM
        static public void BigNeedleWormSwish(On.BigNeedleWorm.orig_Swish orig, BigNeedleWorm self)
        {
            orig(self);

            // Right after the swish, a controlled needle worm that has just impaled a dead
            // creature with meat, while its stuck time is 0, feeds that creature to its
            // controller.
            if (Main.isParasiteControlled(self) && self.impaleChunk is not null && self.impaleChunk.owner is Creature && (self.impaleChunk.owner as Creature).dead && (self.impaleChunk.owner as Creature).Template.meatPoints > 0 && self.stuckTime == 0f)
                Main.CreatureConsumed(self, self.impaleChunk.owner, self.vars().controller, false);
        }
        #endregion

        #region MSC
        static public void AddCreatureToRespawn(On.SaveState.orig_AddCreatureToRespawn orig, SaveState self, AbstractCreature critter)
        {
            // Creatures revived by a parasite, now or before, are never queued to respawn.
            if (critter.vars().revived || critter.vars().wasrevived)
            {
                Main.CustomLog("NOT RESPAWNING " + critter + "! CRITTER WAS REVIVED BY PARASITE!");
            }
            else
                orig(self, critter);
        }
        #endregion

        #region DEER
        static public void DeerUpdate(On.Deer.orig_Update orig, Deer self, bool eu)
        {
            if (Main.isParasiteControlled(self))
            {
                // A controlled deer lets slug NPCs climb into its antlers. Only realized NPCs in
                // this room count, and only if they are not on a back, not grabbed and within the
                // antler radius. Their urge to grab is cleared.
                if (self.graphicsModule is not null)
                {
                    List<AbstractCreature> playerEnts = self.room.abstractRoom.getCreaturesOfThisTemplate(MoreSlugcatsEnums.CreatureTemplateType.SlugNPC);
                    for (int i = 0; i < playerEnts.Count; i++)
                    {
                        if (playerEnts[i].pos.room == self.room.abstractRoom.index && playerEnts[i].realizedCreature is not null && (playerEnts[i].realizedCreature as Player).onBack is null && !(playerEnts[i].realizedCreature as Player).isGrabbedNonExclusive() && Custom.DistLess(playerEnts[i].realizedCreature.mainBodyChunk.pos, self.antlers.pos, self.antlers.rad))
                        {
                            (playerEnts[i].realizedCreature as Player).wantToGrab = 0;
                            bool notInAntlers = true;
                            // Linear search that stops at the first entry already holding this
                            // NPC.
                            for (int j = 0; j < self.playersInAntlers.Count && notInAntlers; j++)
                            {
                                notInAntlers = self.playersInAntlers[j].player != (playerEnts[i].realizedCreature as Player);
                            }
                            if (notInAntlers)
                            {
                                // Any previous antler hold the NPC had is marked disconnected
                                // before a new hold is added for this deer.
                                if ((playerEnts[i].realizedCreature as Player).playerInAntlers is not null)
                                {
                                    (playerEnts[i].realizedCreature as Player).playerInAntlers.playerDisconnected = true;
                                }
                                self.playersInAntlers.Add(new Deer.PlayerInAntlers(playerEnts[i].realizedCreature as Player, self));
                            }
                        }
                    }
                }
            }
            orig(self, eu);
            // After the normal update, a conscious controlled deer near a border exit leaves
            // through a side exit. The three 30s are passed to Main.CanAccessBorderExit as they
            // stand.
            if (Main.isParasiteControlled(self) && self.Consious && Main.CanAccessBorderExit(self.abstractCreature.pos, self.room, 30, 30, 30))
            {
                self.AccessBorderExit(AbstractRoomNode.Type.SideExit);
            }
        }
        #endregion
    }
}
