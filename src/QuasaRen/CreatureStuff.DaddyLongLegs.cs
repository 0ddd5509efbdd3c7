/*
 * Hooks that take over Daddy Long Legs tentacle touching, tentacle chunk physics, tentacle
 * steering and body movement while the creature is parasite-controlled, and that adjust how
 * players treat grabs by a controlled creature. The touch and act hooks run their own logic
 * instead of the original only for a controlled creature; otherwise they call orig. The
 * Main.TentacleTask_Prehensile task links them. DLLAct gives it to a tentacle while pickup is
 * held, DLLTentacleUpdate steers that tentacle or drops it back to locomotion, TentacleChunkUpdate
 * turns off its segment alignment, and DLLTouch lets it grab prey even when it is needed for
 * locomotion. Each tentacle's sticky value carries grab attempts from one touch call to the next.
 */
using RWCustom;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace QuasaRen
{
    static partial class CreatureStuff
    {
        /// <summary>
        /// Replaces the tentacle touch check for a controlled creature. Every tentacle chunk is
        /// tested against every body chunk of each eligible creature in the room, and contact can
        /// make the tentacle grab prey or start hunting it. After the scan, sticky rises if a grab
        /// was tried and falls if not.
        /// </summary>
        public static void DLLTouch(On.DaddyTentacle.orig_Touch orig, DaddyTentacle self)
        {
            if (Main.isParasiteControlled(self.daddy))
            {
                bool grabAttempted = false;
                // Without safari control grabbing is always allowed; under safari control it needs
                // pickup held this frame.
                var safariGrab = !self.daddy.safariControlled || (self.daddy.inputWithDiagonals.HasValue && self.daddy.inputWithDiagonals.Value.pckp);
                for (int i = 0; i < self.room.abstractRoom.creatures.Count; i++)
                {
                    // Skips creatures that are not realized, are in a shortcut, are
                    // tentacle-immune, or are the owner itself.
                    if (self.room.abstractRoom.creatures[i].realizedCreature != null && !self.room.abstractRoom.creatures[i].realizedCreature.inShortcut && self.room.abstractRoom.creatures[i].realizedCreature != self.daddy && !self.room.abstractRoom.creatures[i].tentacleImmune && safariGrab)
                    {
                        Creature creature = self.room.abstractRoom.creatures[i].realizedCreature;
                        // Creatures without body chunks are never touched by this controlled
                        // path.
                        if (creature.bodyChunks.Length > 0)
                        {
                            // Every tentacle chunk j is tested, but only the last ten may start a
                            // grab (see the j check below).
                            for (int j = 0; j < self.tChunks.Length; j++)
                            {
                                int k = 0;
                                // k advances only past chunks out of reach; a chunk in reach stays
                                // the current one until one of the breaks below leaves this loop
                                // and moves on to the next tentacle chunk.
                                while (k < creature.bodyChunks.Length)
                                {
                                    // Contact means the centers are closer than the two radii plus
                                    // a 4 pixel margin.
                                    if (self.tChunks[j].pos.DistLess(creature.bodyChunks[k].pos, self.tChunks[j].rad + creature.bodyChunks[k].rad + 4f))
                                    {
                                        // With eyes closed, a touch still has a 5% chance to
                                        // register the creature.
                                        if (self.daddy.eyesClosed < 1 || UnityEngine.Random.value < 0.05f)
                                        {
                                            self.daddy.AI.tracker.SeeCreature(creature.abstractCreature);
                                            if (self.daddy.graphicsModule != null)
                                            {
                                                Tracker.CreatureRepresentation creatureRepresentation = self.daddy.AI.tracker.RepresentationForObject(creature, false);
                                                (self.daddy.graphicsModule as DaddyGraphics).TentOwnerFeelSomethingWithTentacle(creatureRepresentation, self.tChunks[j].pos);
                                            }
                                        }
                                        // The touched creature, if it has a realized AI with a
                                        // tracker, becomes aware of the owner.
                                        if (creature.abstractCreature.creatureTemplate.AI && creature.abstractCreature.abstractAI.RealAI != null && creature.abstractCreature.abstractAI.RealAI.tracker != null)
                                        {
                                            creature.abstractCreature.abstractAI.RealAI.tracker.SeeCreature(self.daddy.abstractCreature);
                                        }
                                        self.CollideWithCreature(j, creature.bodyChunks[k]);
                                        // Only creatures whose relationship type is Main.eats go
                                        // on to grabbing or hunting. Any other type, or a failed
                                        // lookup that throws, stops handling this contact.
                                        bool notPrey = false;
                                        try
                                        {
                                            if (self.daddy.AI.DynamicRelationship(self.daddy.AI.tracker.RepresentationForCreature(creature.abstractCreature, true)).type != Main.eats)
                                            {
                                                notPrey = true;
                                            }
                                        }
                                        catch
                                        {
                                            notPrey = true;
                                        }
                                        if (notPrey)
                                        {
                                            break;
                                        }

                                        // Grab rules: a tentacle needed for locomotion can still
                                        // grab when it is prehensile. It must be one of the last
                                        // ten chunks, hold nothing yet, and the target must be
                                        // past its new-room invincibility. A non-SizeClass owner
                                        // must not be digesting. With eyes closed the chance is
                                        // 50% for SizeClass and 15% otherwise. Unless hunting or
                                        // prehensile, the creature must not already be caught
                                        // enough.
                                        if ((!self.neededForLocomotion || self.task == Main.TentacleTask_Prehensile) && creature.newToRoomInvinsibility < 1 && self.grabChunk == null && j >= self.tChunks.Length - 10 &&
                                            (self.daddy.SizeClass || self.daddy.digestingCounter < 1) &&
                                            (self.daddy.eyesClosed < 1 || UnityEngine.Random.value < (self.daddy.SizeClass ? 0.5f : 0.15f)) &&
                                            (self.task == DaddyTentacle.Task.Hunt || self.task == Main.TentacleTask_Prehensile || !self.IsCreatureCaughtEnough(creature.abstractCreature)))
                                        {
                                            grabAttempted = true;
                                            // The grab only takes hold when the relative speed is
                                            // under a limit that grows with sticky, from 1 at
                                            // sticky 0 to 8 at sticky 1. A fast-moving target
                                            // slips free, but it still sets grabAttempted, so repeated
                                            // touches raise sticky.
                                            if (Vector2.Distance(self.tChunks[j].vel, creature.bodyChunks[k].vel) >= Mathf.Lerp(1f, 8f, self.sticky))
                                            {
                                                break;
                                            }
                                            // A slow-enough contact locks onto this body chunk and
                                            // moves the tentacle into the Grabbing task.
                                            self.grabChunk = creature.bodyChunks[k];
                                            self.room.PlaySound(SoundID.Daddy_And_Bro_Tentacle_Grab_Creature, self.tChunks[j].pos);
                                            self.SwitchTask(DaddyTentacle.Task.Grabbing);
                                        }
                                        else
                                        {
                                            // When no grab is possible, only a free tentacle in
                                            // Locomotion or ExamineSound may switch to hunting,
                                            // and only if the creature is not already caught
                                            // enough.
                                            if (!(!self.neededForLocomotion && (self.task == DaddyTentacle.Task.Locomotion || self.task == DaddyTentacle.Task.ExamineSound)) || self.IsCreatureCaughtEnough(creature.abstractCreature))
                                            {
                                                break;
                                            }
                                            Tracker.CreatureRepresentation creatureRepresentation2 = self.daddy.AI.tracker.RepresentationForObject(creature, false);
                                            // This second check uses the engine's own Eats type
                                            // and the tracker's existing representation; a
                                            // creature the tracker does not know is skipped.
                                            if (creatureRepresentation2 == null || self.daddy.AI.DynamicRelationship(creatureRepresentation2).type != CreatureTemplate.Relationship.Type.Eats)
                                            {
                                                break;
                                            }
                                            bool alreadyHunted = false;
                                            int l = 0;
                                            // Scans all tentacles, this one included, so two
                                            // tentacles never hunt the same creature because of
                                            // touches.
                                            while (l < self.daddy.tentacles.Length && !alreadyHunted)
                                            {
                                                if (self.daddy.tentacles[l].huntCreature == creatureRepresentation2)
                                                {
                                                    alreadyHunted = true;
                                                }
                                                l++;
                                            }
                                            if (!alreadyHunted)
                                            {
                                                self.huntCreature = creatureRepresentation2;
                                                // Any pending examine sound is destroyed before the
                                                // tentacle switches to hunting.
                                                if (self.checkSound != null)
                                                {
                                                    self.checkSound.Destroy();
                                                    self.checkSound = null;
                                                }
                                                self.SwitchTask(DaddyTentacle.Task.Hunt);
                                                break;
                                            }
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        k++;
                                    }
                                }
                            }
                        }
                    }
                }
                // sticky goes up by 1/30 on a frame with a grab attempt and down by 1/60
                // otherwise. From 0 it reaches 1 after 30 attempt frames and takes 60 idle frames
                // to fall back to 0.
                if (grabAttempted)
                {
                    self.sticky = Mathf.Min(1f, self.sticky + 0.033333335f);
                    return;
                }
                self.sticky = Mathf.Max(0f, self.sticky - 0.016666668f);
                return;
            }
            // Uncontrolled creatures keep the original touch behavior.
            orig.Invoke(self);
        }
        /// <summary>
        /// Runs the original chunk update with segment alignment and backtracking off for a
        /// prehensile tentacle, so the chunks follow the steering forces from DLLTentacleUpdate
        /// instead of straightening. The finally block writes the values read from tp back into
        /// tProps, whether or not orig throws. For other tentacles this writes back the values read
        /// through tp.
        /// </summary>
        public static void TentacleChunkUpdate(On.Tentacle.TentacleChunk.orig_Update orig, Tentacle.TentacleChunk self)
        {
            var savedAlignSpeed = self.tp.alignToSegmentSpeed;
            var savedBacktrackSpeed = self.tp.backtrackSpeed;
            try
            {
                if (self.tentacle is DaddyTentacle daddyTentacle && daddyTentacle.task == Main.TentacleTask_Prehensile)
                {
                    // Clearing floatGrabDest stops the original update from pulling the chunk
                    // toward a grab point.
                    self.tentacle.floatGrabDest = null;
                    self.tentacle.tProps.alignToSegmentSpeed = 0f;
                    self.tentacle.tProps.backtrackSpeed = 0f;
                }
                orig.Invoke(self);
            }
            finally
            {

                self.tentacle.tProps.alignToSegmentSpeed = savedAlignSpeed;
                self.tentacle.tProps.backtrackSpeed = savedBacktrackSpeed;
            }

        }
        /// <summary>
        /// Runs the original update, then manages a prehensile tentacle. It falls back to
        /// locomotion when control or pickup is lost. It joins a grab in progress by hunting the
        /// grabbed creature, and otherwise steers its tip from the directional input.
        /// </summary>
        public static void DLLTentacleUpdate(On.DaddyTentacle.orig_Update orig, DaddyTentacle self)
        {
            orig.Invoke(self);
            if (self.task == Main.TentacleTask_Prehensile)
            {
                if (!Main.isParasiteControlled(self.daddy) || !self.daddy.inputWithDiagonals.HasValue || !self.daddy.inputWithDiagonals.Value.pckp)
                {
                    self.SwitchTask(DaddyTentacle.Task.Locomotion);
                }
                else
                {
                    // Only the first grabbing tentacle is checked; if it holds a creature, this
                    // tentacle hunts that creature too.
                    var grabbingTentacles = self.daddy.TentaclesWithTask(DaddyTentacle.Task.Grabbing);
                    Creature grabbed;
                    if (grabbingTentacles.Count != 0 && grabbingTentacles[0].grabChunk != null && (grabbed = (grabbingTentacles[0].grabChunk.owner as Creature)) != null)
                    {
                        self.huntCreature = self.daddy.AI.tracker.RepresentationForCreature(grabbed.abstractCreature, true);
                        self.SwitchTask(DaddyTentacle.Task.Hunt);
                    }
                    else
                    {

                        // A steered tentacle is not counted for locomotion and has no grab point.
                        self.neededForLocomotion = false;
                        self.floatGrabDest = default;
                        // Each axis of the input is zeroed when the tile one step from the tip
                        // along it is solid. The result is not normalized again, so input (1,1)
                        // gives about (0.71,0.71), and with a wall to the right, (0,0.71).
                        var steerDir = new Vector2(self.daddy.inputWithDiagonals.Value.x, self.daddy.inputWithDiagonals.Value.y).normalized;
                        if (self.room.GetTile(self.room.GetTilePosition(self.Tip.pos) + new IntVector2(self.daddy.inputWithDiagonals.Value.x, 0)).Solid)
                        {
                            steerDir.x = 0;
                        }
                        if (self.room.GetTile(self.room.GetTilePosition(self.Tip.pos) + new IntVector2(0, self.daddy.inputWithDiagonals.Value.y)).Solid)
                        {
                            steerDir.y = 0;
                        }
                        if (self.daddy.inputWithDiagonals.Value.AnyDirectionalInput)
                        {
                            
                            // Only the last chunk gets the strong push of 45 times steerDir; every
                            // other chunk gets a pull of 1 toward its next chunk, so the tentacle
                            // trails behind it. Resetting phase and phaseAttempts on each chunk
                            // happens only while there is directional input.
                            for (int i = 0; i < self.tChunks.Length; i++)
                            {
                                if (i == self.tChunks.Length - 1)
                                {
                                    self.tChunks[i].vel += steerDir * 45f;
                                }
                                else
                                {
                                    self.tChunks[i].vel += Custom.DirVec(self.tChunks[i].pos, self.tChunks[i + 1].pos) * 1f;
                                }
                                self.tChunks[i].phase = -1f;
                                self.tChunks[i].phaseAttempts = 0;
                            }
                            
                        }
                        // Outside narrow spaces the tip is drawn toward the tip returned by
                        // OtherTentacleWithTask, at most 1.65 per frame, and not at all when it
                        // returns null.
                        if (!self.room.aimap.getAItile(self.Tip.pos).narrowSpace)
                        {
                            var attract = self.OtherTentacleWithTask() is not null ? Vector2.ClampMagnitude(self.OtherTentacleWithTask().Tip.pos - self.Tip.pos, 1.75f - 0.1f) : Vector2.zero;
                            self.Tip.vel += attract;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the body movement step for a creature that is parasite-controlled,
        /// safari-controlled and has current and previous input; otherwise the original runs. It
        /// reads the input into a target, movement type, tentacle tasks and gravity scaling. It
        /// then updates stuck tracking, balances how many tentacles support the body, and applies
        /// gravity and path forces to the body chunks. Last it sets squeeze, shortcut entry and
        /// moveDirection from the movement connection.
        /// </summary>
        public static void DLLAct(On.DaddyLongLegs.orig_Act orig, DaddyLongLegs self, int legsGrabbing)
        {
            if (!(Main.isParasiteControlled(self) && self.safariControlled && self.inputWithDiagonals.HasValue) || !self.lastInputWithDiagonals.HasValue)
            {
                orig.Invoke(self, legsGrabbing);
                return;
            }
            try
            {
                // Exceptions thrown by the AI update are swallowed, so movement still runs this
                // frame.
                self.AI.Update();
            }
            catch { }
            // arrivedDistance is the tile distance counted as arrived, and turnRate how fast
            // moveDirection turns.
            float moveForce = 0.6f;
            int arrivedDistance = 3;
            float gravityFactor = 1.2f;
            float turnRate = 0.2f;
            // HD mode turns moveDirection fully toward the path each frame (turnRate 1) instead of
            // by 0.2.
            if (self.HDmode)
            {
                moveForce = 0.5f;
                arrivedDistance = 3;
                gravityFactor = 1.1f;
                turnRate = 1f;
            }
            Vector2? target = null;
            MovementConnection movementConnection = default(MovementConnection);
            bool squeezeAtEntrance = false;
            if (self.safariControlled)
            {
                self.stuckPos = null;
                // Under safari control the type picks moveForce: 0.45 for isHD, 0.35 for
                // BrotherLongLegs, 0.25 for DaddyLongLegs, else the default above.
                if (self.isHD)
                {
                    moveForce = 0.45f;
                }
                else if (self.abstractCreature.creatureTemplate.type == CreatureTemplate.Type.BrotherLongLegs)
                {
                    moveForce = 0.35f;
                }
                else if (self.abstractCreature.creatureTemplate.type == CreatureTemplate.Type.DaddyLongLegs)
                {
                    moveForce = 0.25f;
                }
                MovementConnection.MovementType movementType = MovementConnection.MovementType.Standard;
                // Later body chunks overwrite the type found by earlier ones, and it never goes
                // back to Standard once set.
                foreach (BodyChunk bodyChunk2 in self.bodyChunks)
                {
                    // A body chunk on a shortcut entrance makes the move a shortcut. A shortcut
                    // entrance or a narrow open tile one tile away makes it a squeeze. squeezeAtEntrance
                    // records whether that neighbor was the entrance itself, and the later
                    // squeezeFac limit depends on it.
                    if (self.room.GetTile(bodyChunk2.pos).Terrain == global::Room.Tile.TerrainType.ShortcutEntrance)
                    {
                        movementType = MovementConnection.MovementType.ShortCut;
                    }
                    else
                    {
                        for (int l = 0; l < RWCustom.Custom.fourDirections.Length; l++)
                        {
                            bool entranceNearby = self.room.GetTile(bodyChunk2.pos + RWCustom.Custom.fourDirections[l].ToVector2() * 20f).Terrain == global::Room.Tile.TerrainType.ShortcutEntrance;
                            if (entranceNearby || (!self.room.GetTile(bodyChunk2.pos + RWCustom.Custom.fourDirections[l].ToVector2() * 20f).Solid && self.room.aimap.getAItile(bodyChunk2.pos + RWCustom.Custom.fourDirections[l].ToVector2() * 20f).narrowSpace))
                            {
                                movementType = MovementConnection.MovementType.BigCreatureShortCutSqueeze;
                                squeezeAtEntrance = entranceNearby;
                                break;
                            }
                        }
                    }
                }
                if (self.inputWithDiagonals != null && self.lastInputWithDiagonals != null)
                {
                    if (self.inputWithDiagonals.Value.x != 0 || self.inputWithDiagonals.Value.y != 0)
                    {
                        // Holding a creature cuts moveForce to 75%; failing that, any prehensile
                        // tentacle cuts it to 20%. For a DaddyLongLegs, 0.25 becomes 0.1875 or
                        // 0.05. Both set full support.
                        bool carryingCreature = false;
                        for (int n = 0; n < self.tentacles.Length; n++)
                        {
                            if (self.tentacles[n].grabChunk != null && self.tentacles[n].grabChunk.owner is Creature)
                            {
                                carryingCreature = true;
                                break;
                            }
                        }
                        if (carryingCreature)
                        {
                            self.unconditionalSupport = 1f;
                            moveForce *= 0.75f;
                        }
                        else if ((self.TentaclesWithTask(Main.TentacleTask_Prehensile)).Count > 0) //This beautiful if statement ruins the good looks of the thing.
                        {
                            self.unconditionalSupport = 1f;
                            moveForce *= 0.2f;
                        }
                        // The target is 40 pixels, two tiles, from the main chunk in the input
                        // direction, and becomes a connection from the body's tile to that tile.
                        target = new Vector2?(self.mainBodyChunk.pos + new Vector2((float)self.inputWithDiagonals.Value.x, (float)self.inputWithDiagonals.Value.y) * 40f);
                        movementConnection = new MovementConnection(movementType, self.room.GetWorldCoordinate(self.mainBodyChunk.pos), self.room.GetWorldCoordinate(target.Value), 2);
                    }
                    else
                    {
                        self.moving = false;
                    }
                    // While pickup is held and nothing is grabbing, one more tentacle becomes
                    // prehensile per frame, up to two. The choice is the non-prehensile tentacle
                    // whose tip is nearest the point 600 pixels along vars().aim from the middle
                    // of the body.
                    if (self.inputWithDiagonals.Value.pckp && (self.TentaclesWithTask(DaddyTentacle.Task.Grabbing)).Count == 0 && (self.TentaclesWithTask(Main.TentacleTask_Prehensile)).Count < 2)
                    {
                        DaddyTentacle daddyTentacle = null;
                        float nearestTipDist = float.MaxValue;
                        foreach (DaddyTentacle daddyTentacle2 in self.tentacles)
                        {
                            if (daddyTentacle2.task != Main.TentacleTask_Prehensile && daddyTentacle2.Tip.pos.DistLess(self.MiddleOfBody + self.vars().aim * 600f, nearestTipDist))
                            {
                                daddyTentacle = daddyTentacle2;
                                nearestTipDist = Custom.Dist(daddyTentacle2.Tip.pos, self.MiddleOfBody + self.vars().aim * 600f);
                            }
                        }
                        if (daddyTentacle != null)
                        {
                            daddyTentacle.SwitchTask(Main.TentacleTask_Prehensile);
                        }
                    }
                    // A fresh throw press (not held last frame) or a held jump puts every tentacle
                    // back into locomotion.
                    if (self.inputWithDiagonals.Value.thrw && !self.lastInputWithDiagonals.Value.thrw || self.inputWithDiagonals.Value.jmp)
                    {
                        for (int p = 0; p < self.tentacles.Length; p++)
                        {
                            self.tentacles[p].neededForLocomotion = true;
                            self.tentacles[p].SwitchTask(DaddyTentacle.Task.Locomotion);
                        }
                    }
                }
                else
                {
                    self.moving = false;
                }
                if (!self.moving)
                {
                    self.unconditionalSupport = 1f;
                    if (self.isHD)
                    {
                        // For isHD, gravityFactor scales with gripping legs from 0 at none to 1 at
                        // three or more.
                        gravityFactor = global::UnityEngine.Mathf.InverseLerp(0f, 3f, (float)legsGrabbing);
                    }
                    else if (legsGrabbing > self.tentacles.Length / 2)
                    {
                        gravityFactor = 1f;
                    }
                    else
                    {
                        // The integer ratio is 1 only at exactly half the tentacles: with 12
                        // tentacles, 6 gripping legs give 1.0 and 5 give 0.5.
                        gravityFactor = 0.5f + global::UnityEngine.Mathf.Lerp(0f, 0.5f, (float)(legsGrabbing / (self.tentacles.Length / 2)));
                    }
                }
                else if (legsGrabbing < self.tentacles.Length / 2)
                {
                    // As above, the integer ratio is 0 below half, so a moving creature with too
                    // few gripping legs gets 0.6 of its gravity factor; with 12 tentacles and 4
                    // gripping legs, gravityFactor goes from 1.2 to 0.72.
                    gravityFactor *= global::UnityEngine.Mathf.Lerp(0.6f, 1f, (float)(legsGrabbing / (self.tentacles.Length / 2)));
                }
                // Jump removes support and sets every tentacle hunting. gravityFactor = -1 turns gravity
                // upward, so the creature rises while jump is held.
                if (self.inputWithDiagonals != null && self.inputWithDiagonals.Value.jmp)
                {
                    self.unconditionalSupport = 0f;

                    for (int r = 0; r < self.tentacles.Length; r++)
                    {
                        self.tentacles[r].neededForLocomotion = false;
                        self.tentacles[r].SwitchTask(DaddyTentacle.Task.Hunt);
                    }
                    gravityFactor = -1f;
                }
            }
            if (!self.stuckPos.HasValue)
            {
                // The counter climbs by one per frame, up to 200, while the effectual destination
                // differs from the real one, and falls by one otherwise.
                if (self.notFollowingPathToCurrentGoalCounter < 200 && self.AI.pathFinder.GetEffectualDestination != self.AI.pathFinder.GetDestination)
                {
                    self.notFollowingPathToCurrentGoalCounter++;
                }
                else if (self.notFollowingPathToCurrentGoalCounter > 0)
                {
                    self.notFollowingPathToCurrentGoalCounter--;
                }
                if (self.notFollowingPathToCurrentGoalCounter > 100)
                {
                    // After 100 such frames with no gripping leg, any body chunk touching terrain
                    // counts as one leg.
                    for (int s = 0; s < self.bodyChunks.Length && legsGrabbing == 0; s++)
                    {
                        if (self.bodyChunks[s].ContactPoint.x != 0 || self.bodyChunks[s].ContactPoint.y != 0)
                        {
                            legsGrabbing = 1;
                        }
                    }
                }
                int circlingCount = 0;
                if ((Custom.ManhattanDistance(self.abstractCreature.pos, self.AI.pathFinder.GetEffectualDestination) > arrivedDistance || self.notFollowingPathToCurrentGoalCounter > 100) && legsGrabbing > 0)
                {
                    // pastPositions keeps up to 80 tiles, newest first. Entries from index 40 on
                    // that lie within 4 tiles of the current tile count as circling.
                    self.pastPositions.Insert(0, self.abstractCreature.pos.Tile);
                    if (self.pastPositions.Count > 80)
                    {
                        self.pastPositions.RemoveAt(self.pastPositions.Count - 1);
                    }
                    for (int t = 40; t < self.pastPositions.Count; t++)
                    {
                        if (Custom.DistLess(self.abstractCreature.pos.Tile, self.pastPositions[t], 4f))
                        {
                            circlingCount++;
                        }
                    }
                }
                // More than 30 circling entries raise stuckCounter by 1; otherwise it drops by 2,
                // held to 0..200.
                if (circlingCount > 30)
                {
                    self.stuckCounter++;
                }
                else
                {
                    self.stuckCounter -= 2;
                }
                self.stuckCounter = Custom.IntClamp(self.stuckCounter, 0, 200);
                if (self.stuckCounter > 100)
                {
                    for (int u = 0; u < self.bodyChunks.Length; u++)
                    {
                        // Above 100 the body gets random jitter scaled by InverseLerp(100, 200):
                        // at 150 each chunk gets a random push of up to 1.5.
                        self.bodyChunks[u].vel += RWCustom.Custom.RNV() * 3f * UnityEngine.Random.value * UnityEngine.Mathf.InverseLerp(100f, 200f, (float)self.stuckCounter);
                    }
                }
                if (self.safariControlled)
                {
                    // Zeroing here means a safari-controlled creature's counter never carries over
                    // to the next frame.
                    self.stuckCounter = 0;
                }
            }
            else
            {
                self.stuckCounter = 0;
            }
            // With more than half the tentacles gripping while moving, or when stuck, the tentacle
            // with the highest ReleaseScore that is at its grab point and not hunting picks a new
            // climb grab position.
            if ((legsGrabbing > self.tentacles.Length / 2 && self.moving) || self.stuckCounter > 100)
            {
                float bestReleaseScore = float.MinValue;
                int bestRelease = -1;
                for (int v = 0; v < self.tentacles.Length; v++)
                {
                    if (self.tentacles[v].atGrabDest && self.tentacles[v].huntCreature == null && self.tentacles[v].ReleaseScore() > bestReleaseScore)
                    {
                        bestReleaseScore = self.tentacles[v].ReleaseScore();
                        bestRelease = v;
                    }
                }
                if (bestRelease > -1)
                {
                    List<IntVector2> list = null;
                    self.tentacles[bestRelease].UpdateClimbGrabPos(ref list);
                }
            }
            float support = 0f;
            float pathPull = 0f;
            for (int w = 0; w < self.tentacles.Length; w++)
            {
                // support averages the square root of gripping chunks, moved toward 1 for
                // tentacles at their grab point. pathPull is how well the holds point along
                // moveDirection.
                float tentacleSupport = global::UnityEngine.Mathf.Pow(self.tentacles[w].chunksGripping, 0.5f);
                // A tentacle with 4 gripping chunks gives sqrt(4) = 2, pulled to Lerp(2, 1, 0.75)
                // = 1.25 if it is at its grab point, so support can exceed 1. pathPull counts a
                // hold fully once its direction dots 0.85 with moveDirection, and the lower cutoff
                // drops from -0.1 to -1 as stuckCounter reaches 100.
                if (self.tentacles[w].atGrabDest && self.tentacles[w].grabDest != null)
                {
                    pathPull += global::UnityEngine.Mathf.Pow(global::UnityEngine.Mathf.InverseLerp(global::RWCustom.Custom.LerpMap((float)self.stuckCounter, 0f, 100f, -0.1f, -1f), 0.85f, global::UnityEngine.Vector2.Dot((self.tentacles[w].floatGrabDest.Value - self.mainBodyChunk.pos).normalized, self.moveDirection)), 0.8f) / self.tentacles.Length;
                    tentacleSupport = global::UnityEngine.Mathf.Lerp(tentacleSupport, 1f, 0.75f);
                }
                support += tentacleSupport / self.tentacles.Length;
            }
            // The pathPull exponent falls from 0.8 to 0.1 as stuckCounter goes from 100 to 200,
            // pushing weak pulls toward 1. Both values are then floored by squeezeFac and
            // unconditionalSupport, so unconditionalSupport 1 makes both at least 1.
            pathPull = global::UnityEngine.Mathf.Pow(pathPull * support, global::RWCustom.Custom.LerpMap((float)self.stuckCounter, 100f, 200f, 0.8f, 0.1f));
            support = global::UnityEngine.Mathf.Pow(support, 0.3f);
            pathPull = global::UnityEngine.Mathf.Max(pathPull, self.squeezeFac);
            support = global::UnityEngine.Mathf.Max(support, self.squeezeFac);
            support = global::UnityEngine.Mathf.Max(support, self.unconditionalSupport);
            pathPull = global::UnityEngine.Mathf.Max(pathPull, self.unconditionalSupport);
            // locomotionShare is the fraction of tentacles marked as needed for locomotion.
            float locomotionShare = 0f;
            for (int x = 0; x < self.tentacles.Length; x++)
            {
                if (self.tentacles[x].neededForLocomotion)
                {
                    locomotionShare += 1f / (float)self.tentacles.Length;
                }
            }
            // Too little support drafts one free tentacle into locomotion. draftScore is higher
            // for tips near terrain and much lower for tentacles grabbing (x0.01), hunting (x0.1)
            // or examining a sound (x0.6). If no tentacle is free, the random index already marked
            // as needed is used.
            if (support < 1f - locomotionShare)
            {
                float bestDraftScore = float.MinValue;
                int draftIndex = global::UnityEngine.Random.Range(0, self.tentacles.Length);
                for (int y = 0; y < self.tentacles.Length; y++)
                {
                    if (!self.tentacles[y].neededForLocomotion)
                    {
                        float draftScore = 1000f / global::UnityEngine.Mathf.Lerp(self.tentacles[y].idealLength * self.room.aimap.getTerrainProximity(self.tentacles[y].Tip.pos), 200f, 0.8f);
                        if (self.tentacles[y].task == DaddyTentacle.Task.Grabbing)
                        {
                            draftScore *= 0.01f;
                        }
                        if (self.tentacles[y].task == DaddyTentacle.Task.Hunt)
                        {
                            draftScore *= 0.1f;
                        }
                        if (self.tentacles[y].task == DaddyTentacle.Task.ExamineSound)
                        {
                            draftScore *= 0.6f;
                        }
                        if (draftScore > bestDraftScore)
                        {
                            bestDraftScore = draftScore;
                            draftIndex = y;
                        }
                    }
                }
                self.tentacles[draftIndex].neededForLocomotion = true;
            }
            else if (support > 0.85f)
            {
                self.tentacles[global::UnityEngine.Random.Range(0, self.tentacles.Length)].neededForLocomotion = false;
            }
            for (int z = 0; z < self.bodyChunks.Length; z++)
            {
                // Velocity damping grows with support: at support 1 and squeezeFac 0 each chunk
                // keeps 95% of its velocity, and at squeezeFac 1, 80%.
                self.bodyChunks[z].vel *= global::UnityEngine.Mathf.Lerp(1f, global::UnityEngine.Mathf.Lerp(0.95f, 0.8f, self.squeezeFac), support);
                BodyChunk bodyChunk3 = self.bodyChunks[z];
                if (!self.squeeze)
                {
                    // The gravity term is scaled by Lerp(support, 1, 0.69) and gravityFactor; a
                    // negative support is used as it is.
                    bodyChunk3.vel.y = bodyChunk3.vel.y + (self.gravity - self.buoyancy * self.bodyChunks[z].submersion) * ((support >= 0f) ? global::UnityEngine.Mathf.Lerp(support, 1f, 0.69f) : support) * gravityFactor;
                }
            }
            // squeezeFac stays at most 0.7 unless the squeeze neighbor found above was a shortcut
            // entrance.
            if (self.squeezeFac > 0.7f && !squeezeAtEntrance)
            {
                self.squeezeFac = 0.7f;
            }
            MovementConnection followedConnection = default(MovementConnection);
            // A positive pathPull is moved halfway to 1, so 0.4 becomes 0.7.
            if (pathPull > 0f)
            {
                pathPull = global::UnityEngine.Mathf.Lerp(pathPull, 1f, 0.5f);
            }
            if (!self.safariControlled && global::RWCustom.Custom.ManhattanDistance(self.abstractCreature.pos, self.AI.pathFinder.GetEffectualDestination) < arrivedDistance)
            {
                for (int aa = 0; aa < self.bodyChunks.Length; aa++)
                {
                    // Near the destination the body is pulled toward its tile; the clamp to 30
                    // then division by 30 limit the push to moveForce times pathPull.
                    self.bodyChunks[aa].vel += global::UnityEngine.Vector2.ClampMagnitude(self.room.MiddleOfTile(self.AI.pathFinder.GetEffectualDestination) - self.bodyChunks[0].pos, 30f) / 30f * moveForce * pathPull;
                }
            }
            else if (self.safariControlled && target != null && global::RWCustom.Custom.ManhattanDistance(self.abstractCreature.pos, RWCustom.Custom.MakeWorldCoordinate(new IntVector2((int)target.Value.x / 20, (int)target.Value.y / 20), self.abstractCreature.Room.index)) < arrivedDistance)
            {
                for (int ad = 0; ad < self.bodyChunks.Length; ad++)
                {
                    self.bodyChunks[ad].vel += global::UnityEngine.Vector2.ClampMagnitude(self.room.MiddleOfTile((int)target.Value.x / 20, (int)target.Value.y / 20) - self.bodyChunks[0].pos, 30f) / 30f * moveForce * pathPull;
                }
            }
            else
            {
                // Tries FollowPath from each body chunk's tile and then from its eight neighbors,
                // stopping at the first connection that is not default.
                for (int ab = 0; ab < self.bodyChunks.Length && followedConnection == default(MovementConnection); ab++)
                {
                    for (int ac = 0; ac < 9 && followedConnection == default(MovementConnection); ac++)
                    {
                        followedConnection = (self.AI.pathFinder as StandardPather).FollowPath(self.room.GetWorldCoordinate(self.bodyChunks[ab].pos + RWCustom.Custom.zeroAndEightDirectionsDiagonalsLast[ac].ToVector2() * 20f), true);
                    }
                }
            }
            if (self.safariControlled)
            {
                // Under safari control the input connection replaces any path found; it is default
                // when there was no directional input.
                followedConnection = movementConnection;
            }
            self.moving = (followedConnection != default(MovementConnection));
            if (followedConnection != default(MovementConnection))
            {

                if (self.shortcutDelay < 1)
                {
                    self.squeeze = (followedConnection.type == MovementConnection.MovementType.BigCreatureShortCutSqueeze);
                }
                // A shortcut connection starting on an entrance tile records it in
                // enteringShortCut and returns, skipping the rest of the movement.
                if (self.shortcutDelay < 1 && followedConnection.type == MovementConnection.MovementType.ShortCut)
                {
                    IntVector2? intVector = new IntVector2?(followedConnection.StartTile);
                    if (self.room.GetTile(intVector.Value).Terrain == Room.Tile.TerrainType.ShortcutEntrance)
                    {
                        self.enteringShortCut = new IntVector2?(followedConnection.StartTile);
                        return;
                    }
                }
                // Dropping through floors is allowed only when the connection leads downward.
                self.GoThroughFloors = (followedConnection.DestTile.y < followedConnection.StartTile.y);
                for (int i3 = 0; i3 < self.bodyChunks.Length; i3++)
                {
                    BodyChunk aa = self.bodyChunks[i3];
                    // Squeezing uses a fixed 0.35 doubled to 0.7 instead of moveForce.
                    aa.vel = aa.vel + RWCustom.Custom.DirVec(self.bodyChunks[0].pos, self.room.MiddleOfTile(followedConnection.DestTile)) * (self.squeeze ? 0.35f : moveForce) * pathPull * (self.squeeze ? 2f : 1f); // << pathing
                }
                MovementConnection movementConnection2 = followedConnection;
                Vector2 vector2 = global::RWCustom.Custom.DirVec(movementConnection2.StartTile.ToVector2(), movementConnection2.DestTile.ToVector2());
                // Looks ten connections ahead, adding their directions to vector2; a squeeze
                // within the first two steps starts squeezing early.
                for (int n3 = 0; n3 < 10; n3++)
                {
                    movementConnection2 = (self.AI.pathFinder as StandardPather).FollowPath(movementConnection2.destinationCoord, false);
                    vector2 += global::RWCustom.Custom.DirVec(movementConnection2.StartTile.ToVector2(), movementConnection2.DestTile.ToVector2());
                    if (n3 < 2 && movementConnection2.type == MovementConnection.MovementType.BigCreatureShortCutSqueeze && self.shortcutDelay < 1)
                    {
                        self.squeeze = true;
                    }
                }
                self.moveDirection = (self.moveDirection + vector2.normalized * turnRate).normalized;
                // A safari squeeze type forces squeeze and returns before any later change.
                if (self.safariControlled && movementConnection.type == MovementConnection.MovementType.BigCreatureShortCutSqueeze)
                {
                    self.squeeze = true;
                    return;
                }
            }
            else
            {
                // With no connection, the direction drifts downward by moveForce/10 each frame.
                self.moveDirection = (self.moveDirection + new Vector2(0f, -(moveForce / 10f))).normalized;
            }
        }
        /// <summary>
        /// Runs the original grab handling first, then clears dangerGrasp only when it is this
        /// grasp and its grabber is parasite-controlled.
        /// </summary>
        public static void Player_Grabbed(On.Player.orig_Grabbed orig, Player self, Creature.Grasp grasp)
        {
            //A grab by a controlled creature is not treated as a danger grasp unless creatures may harm players
            orig.Invoke(self, grasp);
            if (self.dangerGrasp == grasp && Main.isParasiteControlled(self.dangerGrasp.grabber))
            {
                if (!Main.config.creaturesHarmPlayers.Value)
                {
                    self.dangerGrasp = null;
                }
            }
        }
    }
}
