/*
 * Replaces scavenger behaviour while Main.isParasiteControlled reports the scavenger as
 * parasite-controlled, and otherwise hands each call to the original game method passed in as
 * orig. On the controlled path, player input (inputWithDiagonals and lastInputWithDiagonals)
 * drives movement, dodging, jumping, picking up and throwing, and per-creature values such as aim,
 * jump timers and the controller are kept in the object returned by vars(). Jumping runs from
 * ScavengerUpdate to JumpLogicUpdate to InitiateJump, which starts a PrepareToJumpAnimation. That
 * animation's Update either launches directly (non-Elite) or calls Jump (Elite). Throwing runs
 * from ScavengerControlledBehavior to ScavengerTryThrow to ScavengerThrow. For scavengers that are
 * not controlled, the AI update, relationship and social-event hooks make them react to
 * parasitizing players they know about, which can start a RevealingParasite gesture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RWCustom;
using MoreSlugcats;
using static QuasaRen.Main;
using static QuasaRen.Extensions;

namespace QuasaRen
{
    /// <summary>
    /// Every hook here tests whether the scavenger, or its AI's creature, is parasite-controlled,
    /// then either runs its own logic or calls orig unchanged. A few hooks call orig in both cases
    /// and only adjust arguments or state around it. Because shared values live in vars(), the
    /// order in which these hooks run within a frame decides which values each one sees.
    /// </summary>
    internal static class ScavengerStuff
    {
        /// <summary>
        /// Lets a controlled scavenger eat seed cobs by grabbing them. An opened, living cob is
        /// grabbed through orig, let go again and counted as food for the controller. Any other
        /// object goes straight to orig, and scavengers that are not controlled are untouched.
        /// </summary>
        public static bool ScavengerGrab(On.Scavenger.orig_Grab orig, Scavenger self, PhysicalObject obj, int graspUsed, int chunkGrabbed, Creature.Grasp.Shareability shareability, float dominance, bool overrideEquallyDominant, bool pacifying)
        {
            bool parasiteControlled = Main.isParasiteControlled(self.abstractCreature);
            if(parasiteControlled == false)
            {
                return orig(self, obj, graspUsed, chunkGrabbed, shareability, dominance, overrideEquallyDominant, pacifying);
            }
            else
            {
                if(obj is SeedCob)
                {
                    // A cob that is dead or not yet opened is refused with false, and orig is
                    // never reached, so no grasp is made on it.
                    if(!(obj as SeedCob).AbstractCob.dead && (obj as SeedCob).AbstractCob.opened)
                    {
                        bool returnvalue = orig(self, obj, graspUsed, chunkGrabbed, shareability, dominance, overrideEquallyDominant, pacifying);
                        if (obj.abstractPhysicalObject.type == AbstractPhysicalObject.AbstractObjectType.SeedCob)
                        {
                            // The grasp is dropped in the same call, so the scavenger never
                            // carries the cob. graspUsed is the slot orig was asked to fill.
                            self.ReleaseGrasp(graspUsed);
                            if ((obj as SeedCob).AbstractCob.opened && !(obj as SeedCob).AbstractCob.dead)
                            {
                                // Food is credited here once per call: AddFood gets the controller
                                // from vars() and the amount 1, and AddEat gets the same
                                // controller and the cob. The opened and not-dead test is repeated
                                // after orig has run.
                                AddFood(self, self.vars().controller, 1f);
                                AddEat(self.vars().controller, obj);
                            }
                        }
                        // The caller still gets orig's result, even though the grasp has already
                        // been released.
                        return returnvalue;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return orig(self, obj, graspUsed, chunkGrabbed, shareability, dominance, overrideEquallyDominant, pacifying);
                }

            }
        }

        /// <summary>
        /// Gives a player-driven scavenger four dodge moves, each taken only if the map button is
        /// newly pressed while a threat is detected. A weapon must pass several gates: heavy,
        /// moving sideways toward the body, in range, arriving in about 6 frames, and on a
        /// colliding path. Then duck, upward dodge, drop and hop are tried in that order, and the
        /// first whose new body layout clears the path is applied. When the scavenger is
        /// parasite-controlled but not safariControlled, neither this logic nor orig runs.
        /// </summary>
        public static void ScavengerFlyingWeapon(On.Scavenger.orig_FlyingWeapon orig, Scavenger self, Weapon weapon)
        {
            if (Main.isParasiteControlled(self.abstractCreature) && self.safariControlled)
            {
                // skill is fixed at 1. That makes the detection radius 800 px, and the timing
                // tolerance checked below 11 frames plus 10 times the AI's agitation.
                float skill = 1f;
                
                // Leaves unless all of these hold: dodgeDelay has run out, the weapon is within
                // 120 px vertically and 800 px overall, it moves at least 1 px sideways per frame,
                // and it is a HeavyWeapon. It also leaves when the weapon moves away from the main
                // body chunk, e.g. a weapon moving left while the body is to its right.
                if (!(self.dodgeDelay <= 0 && !(Mathf.Abs(weapon.firstChunk.pos.y - self.mainBodyChunk.pos.y) > 120f) && (Custom.DistLess(weapon.firstChunk.pos, self.mainBodyChunk.pos, 400f + 400f * skill) && !(Mathf.Abs(weapon.firstChunk.pos.x - weapon.firstChunk.lastPos.x) < 1f)) && weapon.HeavyWeapon) || (weapon.firstChunk.pos.x < weapon.firstChunk.lastPos.x) != (self.mainBodyChunk.pos.x < weapon.firstChunk.pos.x))
                {
                    return;
                }
                // Frames until the weapon reaches the body's x, from horizontal gap over
                // horizontal speed. The speed was already required to be at least 1 px per frame,
                // so this never divides by zero. Example: 60 px apart at 10 px per frame gives 6.
                float framesToReach = Mathf.Abs(self.mainBodyChunk.pos.x - weapon.firstChunk.pos.x) / Mathf.Abs(weapon.firstChunk.pos.x - weapon.firstChunk.lastPos.x);
                // Only threats arriving near frame 6 are answered. With agitation 0 the allowed
                // deviation is 11, so anything up to 17 frames passes; a weapon 180 px away at 10
                // px per frame (18 frames) is ignored.
                if (Mathf.Abs(framesToReach - 6f) > 1f + skill * 10f + skill * self.AI.agitation * 10f)
                {
                    return;
                }
                // onCourse tests every body chunk against the weapon's last segment with a wide
                // radius: chunk radius plus weapon radius plus 35. The last argument, 0.45 for
                // spears and 0.9 otherwise, is passed the same way to every trajectory test in
                // this method.
                bool onCourse = false;
                for (int i = 0; i < self.bodyChunks.Length; i++)
                {
                    if (self.BallisticCollision(self.bodyChunks[i].pos, weapon.firstChunk.lastPos, weapon.firstChunk.pos, self.bodyChunks[i].rad + weapon.firstChunk.rad + 5f + 30f, (weapon is Spear) ? 0.45f : 0.9f))
                    {
                        onCourse = true;
                        break;
                    }
                }
                if (!onCourse)
                {
                    return;
                }
                // These two controller fields are set on every frame a weapon passes all the gates
                // above, before and regardless of whether the player presses the dodge button.
                self.vars().controller.mushroomCounter = 5;
                self.vars().controller.mushroomEffect = 1f;

                // crossHeight is the y at which the weapon's path crosses the main chunk's x. Each
                // dodge compares it with body heights to decide whether going down or going up
                // helps.
                float crossHeight = self.CrossHeight(self.mainBodyChunk.pos.x, weapon.firstChunk.lastPos, weapon.firstChunk.pos, (weapon is Spear) ? 0.45f : 0.9f);
                // testLayout holds one candidate position per body chunk. The loops below index it
                // by bodyChunks.Length, so they depend on the scavenger having exactly three
                // chunks.
                Vector2[] testLayout = new Vector2[]
                {
                    self.bodyChunks[0].pos,
                    self.bodyChunks[1].pos,
                    self.bodyChunks[2].pos
                };
                // Duck: only when chunk 1 is on a Floor tile and map is pressed this frame but was
                // not last frame. The candidate floor line is 10 px below the middle of chunk 1's
                // tile, and ducking is tried only if the path crosses above that line.
                if (self.room.aimap.getAItile(self.bodyChunks[1].pos).acc == AItile.Accessibility.Floor && self.inputWithDiagonals.HasValue && self.inputWithDiagonals.Value.mp && !self.lastInputWithDiagonals.Value.mp)
                {
                    float y = self.room.MiddleOfTile(self.bodyChunks[1].pos).y - 10f;
                    if (crossHeight > y)
                    {
                        for (int j = 0; j < self.bodyChunks.Length; j++)
                        {
                            // Each chunk is lowered so that its bottom edge rests on the floor
                            // line: its centre goes to the line plus its own radius.
                            testLayout[j].y = y + self.bodyChunks[j].rad;
                        }
                        // OutOfDanger tests the candidate layout against the weapon segment with a
                        // margin of weapon radius plus 5. Only a layout that passes is applied.
                        if (self.OutOfDanger(weapon.firstChunk.lastPos, weapon.firstChunk.pos, testLayout, weapon.firstChunk.rad + 5f, (weapon is Spear) ? 0.45f : 0.9f))
                        {
                            Main.CustomLog("DUCK!");
                            // dodgeDelay 25 blocks further dodges for a while, since the first
                            // gate requires it to be at most 0.
                            self.dodgeDelay = 25;
                            for (int k = 0; k < self.bodyChunks.Length; k++)
                            {
                                self.bodyChunks[k].pos.y = testLayout[k].y;
                                // ScavengerUpdate sets dodgeSkill to 1 for controlled scavengers.
                                // This line therefore adds 4 × max(1, 1.5) = 6 px per frame
                                // downward after the chunks snap to the layout.
                                self.bodyChunks[k].vel.y -= 4f * Mathf.Max(1f, 0.5f + self.dodgeSkill);
                            }
                            return;
                        }
                    }
                }
                // Upward dodge: the path must cross below the higher of chunks 0 and 1, and there
                // must be room above. Room means a tile 20 px above chunk 0 or chunk 1 is
                // accessible, or the tile 20 px above the first chunk is open and the one 40 px
                // above is accessible.
                if (crossHeight < Mathf.Max(self.bodyChunks[0].pos.y, self.bodyChunks[1].pos.y) && (self.room.aimap.TileAccessibleToCreature(self.bodyChunks[0].pos + new Vector2(0f, 20f), self.Template) || self.room.aimap.TileAccessibleToCreature(self.bodyChunks[1].pos + new Vector2(0f, 20f), self.Template) || !self.room.GetTile(self.firstChunk.pos + new Vector2(0f, 20f)).Solid && self.room.aimap.TileAccessibleToCreature(self.firstChunk.pos + new Vector2(0f, 40f), self.Template)))
                {
                    // centre counts chunks 0 and 1 twice and chunk 2 once. Example: chunk heights
                    // 100, 80 and 120 give (200 + 160 + 120) / 5 = 96.
                    Vector2 centre = (self.bodyChunks[0].pos * 2f + self.bodyChunks[1].pos * 2f + self.bodyChunks[2].pos) / 5f;
                    if (!self.room.GetTile(centre + new Vector2(0f, 25f)).Solid)
                    {
                        // The target is raised 15 px, and chunks below it move three quarters of
                        // the way up. Continuing the example, a centre of 111 takes the chunk at
                        // 80 to 80 + 0.75 × 31 = 103.25, while the chunk at 120 stays.
                        centre.y += 15f;
                        for (int l = 0; l < self.bodyChunks.Length; l++)
                        {
                            testLayout[l] = self.bodyChunks[l].pos;
                            if (testLayout[l].y < centre.y)
                            {
                                testLayout[l].y = Mathf.Lerp(testLayout[l].y, centre.y, 0.75f);
                            }
                        }
                        // Unlike the duck, the layout is tested before the fresh map press is
                        // checked, so the press matters only when a clear layout exists.
                        if (self.OutOfDanger(weapon.firstChunk.lastPos, weapon.firstChunk.pos, testLayout, weapon.firstChunk.rad + 5f, (weapon is Spear) ? 0.45f : 0.9f) && self.inputWithDiagonals.HasValue && self.inputWithDiagonals.Value.mp && !self.lastInputWithDiagonals.Value.mp)
                        {
                            Main.CustomLog("UP DODGE!");
                            self.dodgeDelay = 25;
                            for (int m = 0; m < self.bodyChunks.Length; m++)
                            {
                                if (self.bodyChunks[m].pos.y < centre.y)
                                {
                                    // Only chunks that started below the target get the upward
                                    // kick of 6 px per frame (dodgeSkill 1); then every chunk
                                    // snaps to its tested height.
                                    self.bodyChunks[m].vel.y += 4f * Mathf.Max(1f, 0.5f + self.dodgeSkill);
                                }
                                self.bodyChunks[m].pos.y = testLayout[m].y;
                            }
                            return;
                        }
                    }
                }
                // Drop: needs the path to cross above the lower of chunks 0 and 1, open space 20
                // px below chunk 1, and a fresh map press. Each chunk with open space beneath it
                // is tested 25 px lower.
                if (crossHeight > Mathf.Min(self.bodyChunks[0].pos.y, self.bodyChunks[1].pos.y) && !self.room.GetTile(self.bodyChunks[1].pos + new Vector2(0f, -20f)).Solid && self.inputWithDiagonals.HasValue && self.inputWithDiagonals.Value.mp && !self.lastInputWithDiagonals.Value.mp)
                {
                    for (int n = 0; n < self.bodyChunks.Length; n++)
                    {
                        testLayout[n] = self.bodyChunks[n].pos;
                        if (!self.room.GetTile(testLayout[n] + new Vector2(0f, -20f)).Solid)
                        {
                            testLayout[n].y -= 25f;
                        }
                    }
                    if (self.OutOfDanger(weapon.firstChunk.lastPos, weapon.firstChunk.pos, testLayout, weapon.firstChunk.rad + 5f, (weapon is Spear) ? 0.45f : 0.9f))
                    {
                        Main.CustomLog("DROP DODGE!");
                        // The state set here matches what Act sets for a drop connection: swing
                        // state cleared, footing restarted, drop on and a 20-frame move
                        // commitment. Act's drop branches then carry the fall.
                        self.dodgeDelay = 25;
                        self.swingPos = null;
                        self.nextSwingPos = null;
                        self.footingCounter = 0;
                        self.drop = true;
                        self.commitToMoveCounter = 20;
                        for (int i = 0; i < self.bodyChunks.Length; i++)
                        {
                            // The move actually applied is 8 px down plus 4 px per frame of
                            // downward speed, not the full 25 px that was tested.
                            self.bodyChunks[i].pos.y -= 8f;
                            self.bodyChunks[i].vel.y -= 4f;
                        }
                        return;
                    }
                }
                // Hop: the weapon must hit chunk 1 with a tighter radius (without the extra 30)
                // and arrive in under 6 frames. The scavenger must also stand on solid ground with
                // open space above its main chunk.
                if (self.BallisticCollision(self.bodyChunks[1].pos, weapon.firstChunk.lastPos, weapon.firstChunk.pos, self.bodyChunks[1].rad + weapon.firstChunk.rad + 5f, (weapon is Spear) ? 0.45f : 0.9f) && framesToReach < 6f && self.room.GetTile(self.bodyChunks[1].pos + new Vector2(0f, -self.bodyChunks[1].rad - 10f)).Solid && !self.room.GetTile(self.mainBodyChunk.pos + new Vector2(0f, 20f)).Solid)
                {
                    for (int i = 0; i < self.bodyChunks.Length; i++)
                    {
                        // With dodgeSkill 1 the tested lift is 13 + 3 = 16 px, while the lift
                        // applied below is 15 + 3 = 18 px.
                        testLayout[i] = self.bodyChunks[i].pos + new Vector2(0f, 13f + self.dodgeSkill * 3f);
                    }
                    if (self.OutOfDanger(weapon.firstChunk.lastPos, weapon.firstChunk.pos, testLayout, weapon.firstChunk.rad + 5f, (weapon is Spear) ? 0.45f : 0.9f) && self.inputWithDiagonals.HasValue && self.inputWithDiagonals.Value.mp && !self.lastInputWithDiagonals.Value.mp)
                    {
                        Main.CustomLog("HOP!");
                        self.dodgeDelay = 25;
                        self.footingCounter = 0;
                        for (int i = 0; i < self.bodyChunks.Length; i++)
                        {
                            self.bodyChunks[i].pos.y += 15f + self.dodgeSkill * 3f;
                        }
                        // Upward speeds are scaled by max(1, 0.5 + dodgeSkill) = 1.5, giving 3,
                        // 10.5 and 4.5 px per frame for chunks 0, 1 and 2, so chunk 1 leads the
                        // hop.
                        self.bodyChunks[0].vel.y = 2f * Mathf.Max(1f, 0.5f + self.dodgeSkill);
                        self.bodyChunks[1].vel.y = 7f * Mathf.Max(1f, 0.5f + self.dodgeSkill);
                        self.bodyChunks[2].vel.y = 3f * Mathf.Max(1f, 0.5f + self.dodgeSkill);
                        return;
                    }
                }
            }
            else
            {
                orig(self, weapon);
            }
        }

        /// <summary>
        /// Per-frame movement for a controlled scavenger, in place of orig. Outside a jump wind-up
        /// it advances the AI, animation and combat, picks a tile to occupy, and builds a short
        /// path of up to five connections through FollowPath (hooked below to follow input). It
        /// then decides whether the scavenger is moving and in which mode, applies forces for that
        /// mode, and tracks the stuck and ghost counters. While a PrepareToJumpAnimation is active,
        /// only beam centering and the animation update run.
        /// </summary>
        public static void ScavengerControlledAct(On.Scavenger.orig_Act orig, Scavenger self)
        {
            if (Main.isParasiteControlled(self))
            {
                if (self.animation == null || !(self.animation is Scavenger.PrepareToJumpAnimation))
                {
                    // The AI, then the animation, then CombatUpdate are advanced here in this
                    // order, before any movement is worked out.
                    self.AI.Update();
                    if (self.animation != null)
                    {
                        if (!self.animation.Continue)
                        {
                            self.animation = null;
                        }
                        else
                        {
                            self.animation.Update();
                        }
                    }
                    self.CombatUpdate();
                    if (self.animation == null)
                    {
                        // A lerp factor of 1 sets visionFactor outright: 0.6 while moving, 0.75
                        // when still. The other cases move 80% of the way toward 0.3 (rummaging),
                        // 1 (attentive), or the same moving and still values.
                        self.visionFactor = Mathf.Lerp(self.visionFactor, self.moving ? 0.6f : 0.75f, 1f);
                    }
                    else if (self.Rummaging)
                    {
                        self.visionFactor = Mathf.Lerp(self.visionFactor, 0.3f, 0.8f);
                    }
                    else if (self.animation is Scavenger.AttentiveAnimation)
                    {
                        self.visionFactor = Mathf.Lerp(self.visionFactor, 1f, 0.8f);
                    }
                    else
                    {
                        self.visionFactor = Mathf.Lerp(self.visionFactor, self.moving ? 0.6f : 0.75f, 0.8f);
                    }
                    if (self.narrowVision < 1f)
                    {
                        // narrowVision climbs back toward 1 at a rate set by personality energy:
                        // 1/40 per frame at energy 0, 1/10 at energy 1.
                        self.narrowVision = Mathf.Min(1f, self.narrowVision + 1f / Mathf.Lerp(40f, 10f, self.abstractCreature.personality.energy));
                    }
                    // movMode is reset to Run every frame, so the test below always passes and the
                    // Climb test further down always clears the swing state. Any other mode chosen
                    // later holds only from that point to the end of the frame.
                    self.movMode = Scavenger.MovementMode.Run;
                    if (self.movMode == Scavenger.MovementMode.Run || self.movMode == Scavenger.MovementMode.StandStill)
                    {
                        // Upright push between chunks 0 and 1. The strength maps the body's
                        // alignment with straight up: chunk 0 directly above chunk 1 gives 0.3,
                        // directly below gives 5.5. It then shrinks with LittleStuck and with
                        // injury squared, down to a tenth at full injury.
                        self.WeightedPush(0, 1, new Vector2(0f, 1f), Custom.LerpMap(Vector2.Dot((self.bodyChunks[0].pos - self.bodyChunks[1].pos).normalized, new Vector2(0f, 1f)), -1f, 1f, 5.5f, 0.3f) * (1f - self.LittleStuck) * Mathf.Lerp(1f, 0.1f, Mathf.Pow(self.Injured, 2f)));
                    }
                    self.WeightedPush(0, 1, self.HeadLookDir, 0.05f * (1f - self.LittleStuck));
                    // a is where chunk 2 is pulled: ahead of the main chunk along HeadLookDir by
                    // the length of chunk connection 1, or 40% of it while pointing.
                    // shortcutComingUp still holds last frame's value here, because it is reset
                    // only further down.
                    Vector2 a = self.mainBodyChunk.pos + self.HeadLookDir * self.bodyChunkConnections[1].distance * (self.Pointing ? 0.4f : 1f);
                    if (self.shortcutComingUp != default(MovementConnection))
                    {
                        a = self.room.MiddleOfTile(self.shortcutComingUp.startCoord);
                    }
                    // The pull is capped at 12 px while attentive and 5 otherwise, and the weight
                    // is 0.8 divided by that cap. The capped vector times the weight is therefore
                    // never longer than 0.8 in either case; the cap only changes the distance at
                    // which the pull stops growing.
                    float pullCap = (self.animation != null && self.animation is Scavenger.AttentiveAnimation) ? 12f : 5f;
                    self.WeightedPush(2, 0, Vector2.ClampMagnitude(a - self.bodyChunks[2].pos, pullCap), 0.8f / pullCap);
                    self.GetUnstuckRoutine();
                    // Per-frame reset of the path choice. An occupyTile of (-1, -1) means no tile,
                    // and InitiateJump, ScavengerUpdate and the beam branch below test for that
                    // exact value.
                    MovementConnection follow = default(MovementConnection);
                    int followFreeChunk = -1;
                    self.occupyTile = new IntVector2(-1, -1);
                    bool crawl = false;
                    self.shortcutComingUp = default(MovementConnection);
                    if (self.movMode != Scavenger.MovementMode.Climb)
                    {
                        self.swingPos = null;
                        self.swingClimbCounter = 0;
                    }
                    // commitToMoveCounter is positive while a special move is being carried out,
                    // and counts down. Negative values are a cooldown that counts back up to 0;
                    // e.g. the -5 set after an abandoned commitment takes 5 frames.
                    if (self.commitToMoveCounter > 0)
                    {
                        self.commitToMoveCounter--;
                        if (!self.drop)
                        {
                            // A commitment holds while frames remain and the committed follow
                            // chunk has not yet reached the move's destination tile. Otherwise it
                            // is dropped into the -5 cooldown.
                            bool keepCommit = self.commitToMoveCounter > 0 && self.room.GetTilePosition(self.bodyChunks[self.commitedMoveFollowChunk].pos) != self.commitedToMove.DestTile;
                            for (int i = 0; i < self.connections.Count && !keepCommit; i++)
                            {
                                if (self.room.GetTilePosition(self.bodyChunks[self.commitedMoveFollowChunk].pos) != self.connections[i].DestTile)
                                {
                                    keepCommit = false;
                                }
                            }
                            if (keepCommit)
                            {
                                self.occupyTile = self.commitedToMove.StartTile;
                                follow = self.commitedToMove;
                                followFreeChunk = self.commitedMoveFollowChunk;
                            }
                            else
                            {
                                self.commitToMoveCounter = -5;
                            }
                        }
                    }
                    else
                    {
                        if (self.commitToMoveCounter < 0)
                        {
                            self.commitToMoveCounter++;
                        }
                        // While hanging from a swing point, the tile under that point is occupied
                        // and chunk 0 follows the path.
                        if (self.swingPos != null)
                        {
                            self.occupyTile = self.room.GetTilePosition(self.swingPos.Value);
                            follow = (self.FollowPath(self.room.GetWorldCoordinate(self.occupyTile), true));
                            followFreeChunk = 0;
                        }
                        // Otherwise chunk 0 and then chunk 1 are tried, each at its centre and one
                        // radius out in the four directions. The first accessible tile becomes
                        // occupyTile, and that chunk becomes the follow chunk. The loop conditions
                        // stop at the first hit, and skip the search entirely if the swing point
                        // already set a chunk.
                        for (int j = 0; j < 2 && followFreeChunk < 0; j++)
                        {
                            for (int k = 0; k < 5 && followFreeChunk < 0; k++)
                            {
                                if (self.room.aimap.TileAccessibleToCreature(self.bodyChunks[j].pos + Custom.fourDirectionsAndZero[k].ToVector2() * self.bodyChunks[j].rad, self.Template))
                                {
                                    self.occupyTile = self.room.GetTilePosition(self.bodyChunks[j].pos + Custom.fourDirectionsAndZero[k].ToVector2() * self.bodyChunks[j].rad);
                                    follow = (self.FollowPath(self.room.GetWorldCoordinate(self.occupyTile), true));
                                    followFreeChunk = j;
                                }
                            }
                        }
                        // Swim mode starts at once, without the usual change delay, when the body
                        // is submerged and the tile is undefined (y below -100) or a swim tile.
                        if (self.Submersion > 0f && (self.occupyTile.y < -100 || self.SwimTile(self.occupyTile)))
                        {
                            self.movMode = Scavenger.MovementMode.Swim;
                            self.moveModeChangeCounter = 0;
                        }
                        // The connection list is rebuilt only when no move is committed; during a
                        // commitment the list from earlier frames is kept.
                        self.connections.Clear();
                        if (self.safariControlled && self.inputWithDiagonals.HasValue && self.inputWithDiagonals.Value.AnyDirectionalInput)
                        {
                            self.AI.runSpeedGoal = 1f;
                            Vector2 goal = ((self.swingPos != null) ? self.swingPos.Value : self.mainBodyChunk.pos);
                            // With directional input, the AI destination is placed 80 px per input
                            // unit from the swing point or the main chunk, e.g. input (1, -1)
                            // gives 80 px right and 80 px down. runSpeedGoal is set to full.
                            self.abstractCreature.abstractAI.SetDestination(self.room.GetWorldCoordinate(goal + new Vector2(self.inputWithDiagonals.Value.x, self.inputWithDiagonals.Value.y) * 80f));
                        }
                    }
                    // moving starts true when the destination is in another room, or at least 3
                    // tiles from either the main chunk's tile or occupyTile. It is also set when
                    // RayTraceTilesForTerrain finds no clear line to the destination.
                    self.moving = (self.AI.pathFinder.GetDestination.room != self.abstractCreature.pos.room || self.room.GetTilePosition(self.mainBodyChunk.pos).FloatDist(self.AI.pathFinder.GetDestination.Tile) >= 3f || self.occupyTile.FloatDist(self.AI.pathFinder.GetDestination.Tile) >= 3f);
                    if (!self.moving && !SharedPhysics.RayTraceTilesForTerrain(self.room, self.room.GetTilePosition(self.mainBodyChunk.pos), self.AI.pathFinder.GetDestination.Tile))
                    {
                        self.moving = true;
                    }
                    // The checks below run in order and each can overwrite moving, so later ones
                    // win. Fear above 0.8 forces movement, but a safari scavenger with no
                    // direction or with jump held stops, and the Jumping animation forces movement
                    // last of all.
                    if (self.moving && self.occupyTile.FloatDist(self.AI.pathFinder.GetEffectualDestination.Tile) < 3f && self.AI.agitation < 0.5f && !self.safariControlled)
                    {
                        self.moving = false;
                    }
                    if (self.animation != null && self.animation is Scavenger.AttentiveAnimation && (self.animation as Scavenger.AttentiveAnimation).stop && !self.safariControlled)
                    {
                        self.moving = false;
                    }
                    if (ModManager.MSC && self.animation != null && self.animation.id == DLCSharedEnums.ScavengerAnimationID.PrepareToJump)
                    {
                        self.moving = false;
                    }
                    if (self.AI.scared > 0.8f)
                    {
                        self.moving = true;
                    }
                    if(self.safariControlled && (!self.inputWithDiagonals.HasValue || (self.inputWithDiagonals.Value.x == 0 && self.inputWithDiagonals.Value.y == 0))) 
                    {
                        self.moving = false;
                    }
                    if (self.safariControlled && self.inputWithDiagonals.HasValue && self.inputWithDiagonals.Value.jmp)
                    {
                        self.moving = false;
                    }
                    if(ModManager.MSC && self.animation != null && self.animation.id == DLCSharedEnums.ScavengerAnimationID.Jumping) { self.moving = true; }
                    // During a drop the path is not used for steering. footingCounter counts
                    // frames in which a path exists; after more than 10 such frames with no
                    // commitment left, the drop ends. Without a path the counter restarts, and the
                    // commitment is cleared once the main chunk's tile row is below the committed
                    // destination row plus 2.
                    if (self.drop)
                    {
                        if (follow != default(MovementConnection)) {
                            self.footingCounter++;
                            if (self.footingCounter > 10 && self.commitToMoveCounter == 0)
                            {
                                self.drop = false;
                            }
                        }
                        else
                        {
                            self.footingCounter = 0;
                            if (self.room.GetTilePosition(self.mainBodyChunk.pos).y < self.commitedToMove.destinationCoord.y + 2)
                            {
                                self.commitToMoveCounter = 0;
                            }
                        }
                        follow = (default(MovementConnection));
                        followFreeChunk = -1;
                        self.occupyTile = new IntVector2(-1, -1);
                    }
                    if (self.ReallyStuck > 0f)
                    {
                        for (int l = 0; l < 3; l++)
                        {
                            // Random jitter grows with the cube of ReallyStuck: at 0.5, each chunk
                            // gets up to 3 × 0.125 = 0.375 px per frame in a random direction.
                            self.bodyChunks[l].vel += Custom.RNV() * UnityEngine.Random.value * 3f * Mathf.Pow(self.ReallyStuck, 3f);
                        }
                    }
                    if (follow != default(MovementConnection)) {
                        if (self.commitToMoveCounter < 1)
                        {
                            // Walks up to five connections ahead. A destination squeezed between
                            // solid tiles above and below, or left and right, sets crawl. A Climb
                            // tile sets climbingUpComing, and the first shortcut connection is
                            // remembered. The walk stops on an empty connection or one whose
                            // destination is already listed, so the origin-to-origin step
                            // ScavengerFollowPath returns without input lists one connection and
                            // stops.
                            MovementConnection movementConnection = follow;
                            self.climbingUpComing = false;
                            for (int m = 0; m < 5; m++)
                            {
                                if (!crawl && (self.room.GetTile(movementConnection.destinationCoord + new IntVector2(0, 1)).Solid && self.room.GetTile(movementConnection.destinationCoord + new IntVector2(0, -1)).Solid || (self.room.GetTile(movementConnection.destinationCoord + new IntVector2(1, 0)).Solid && self.room.GetTile(movementConnection.destinationCoord + new IntVector2(-1, 0)).Solid)))
                                {
                                    crawl = true;
                                }
                                if (!self.climbingUpComing && self.moving && self.room.aimap.getAItile(movementConnection.destinationCoord).acc == AItile.Accessibility.Climb)
                                {
                                    self.climbingUpComing = true;
                                }
                                self.connections.Add(movementConnection);
                                if (self.shortcutComingUp == default(MovementConnection) && movementConnection.type == MovementConnection.MovementType.ShortCut)
                                {
                                    self.shortcutComingUp = movementConnection;
                                }
                                movementConnection = self.FollowPath(movementConnection.destinationCoord, false);
                                for (int n = 0; n < self.connections.Count; n++)
                                {
                                    if (self.connections[n].destinationCoord == movementConnection.destinationCoord)
                                    {
                                        movementConnection = default(MovementConnection);
                                    }
                                }
                                if (movementConnection == default(MovementConnection))
                                {
                                    break;
                                }
                            }
                        }
                        if (self.commitToMoveCounter < 1 && self.AllowIdleMoves)
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                // When a little stuck, each chunk is also pulled toward the next
                                // tile, scaled by LittleStuck × (1 - ReallyStuck).
                                self.bodyChunks[i].vel += Custom.DirVec(self.bodyChunks[i].pos, self.room.MiddleOfTile(follow.destinationCoord)) * self.LittleStuck * (1f - self.ReallyStuck);
                            }
                        }
                        // While charging a throw, movement stops if the end of the path, or the
                        // first step, runs to the opposite side from the throw's target.
                        if (self.animation != null && self.animation.id == Scavenger.ScavengerAnimation.ID.ThrowCharge && self.animation.Active && self.connections.Count > 0 && (self.room.MiddleOfTile(self.connections[self.connections.Count - 1].destinationCoord).x < self.mainBodyChunk.pos.x != (self.animation as Scavenger.ThrowChargeAnimation).UseTarget.x < self.mainBodyChunk.pos.x || (follow.destinationCoord.x != follow.startCoord.x && follow.destinationCoord.x < follow.startCoord.x != (self.animation as Scavenger.ThrowChargeAnimation).UseTarget.x < self.mainBodyChunk.pos.x)))
                        {
                            self.moving = false;
                        }
                        // A scavenger that is not under safari control and is idling stops rather
                        // than step onto a tile the discomfort tracker rates worse than its
                        // current one.
                        if (!self.safariControlled && self.moving) //idle
                        {
                            if (self.AI.behavior == ScavengerAI.Behavior.Idle && self.AI.discomfortTracker.DiscomfortOfTile(self.room.GetWorldCoordinate(self.NextTile)) > self.AI.discomfortTracker.DiscomfortOfTile(self.room.GetWorldCoordinate(self.occupyTile)))
                            {
                                self.moving = false;
                            }
                        }
                        // Chunk connection 0 only pulls while crawling or when more than half
                        // stuck.
                        self.bodyChunkConnections[0].type = ((self.movMode == Scavenger.MovementMode.Crawl || self.LittleStuck > 0.5f) ? PhysicalObject.BodyChunkConnection.Type.Pull : PhysicalObject.BodyChunkConnection.Type.Normal);
                        // Mode choice: Run by default, and Crawl when the walk found a tight tile.
                        // Climb when both the occupied and the next tile are climbable, except
                        // while rising in the Jumping animation. StandStill when Run is chosen but
                        // the scavenger is not moving.
                        Scavenger.MovementMode tempMovMode = Scavenger.MovementMode.Run;
                        if (crawl)
                        {
                            tempMovMode = Scavenger.MovementMode.Crawl;
                        }
                        if (self.room.aimap.getAItile(self.occupyTile).acc == AItile.Accessibility.Climb && self.room.aimap.getAItile(follow.destinationCoord).acc == AItile.Accessibility.Climb && (!(ModManager.MSC && self.animation != null) || self.animation.id != DLCSharedEnums.ScavengerAnimationID.Jumping || self.mainBodyChunk.vel.y < 0f))
                        {
                            tempMovMode = Scavenger.MovementMode.Climb;
                        }
                        if (tempMovMode == Scavenger.MovementMode.Run && !self.moving)
                        {
                            tempMovMode = Scavenger.MovementMode.StandStill;
                        }
                        if (self.movMode == Scavenger.MovementMode.Swim)
                        {
                            // Leaving water is sped up: setting the counter to 10 lets the
                            // increment below pass its threshold of 10 in this same frame.
                            if (!self.SwimTile(follow.DestTile))
                            {
                                self.moveModeChangeCounter = 10;
                            }
                            else
                            {
                                for (int i = 0; i < Mathf.Min(5, self.connections.Count); i++)
                                {
                                    if (Custom.DistLess(self.mainBodyChunk.pos, self.room.MiddleOfTile(self.connections[i].destinationCoord), 50f) && !self.SwimTile(self.connections[i].DestTile))
                                    {
                                        self.moveModeChangeCounter = 10;
                                        break;
                                    }
                                }
                            }
                        }
                        // A different mode is adopted only after it has been wanted for 11 frames
                        // in a row; a frame where the modes agree resets the counter.
                        if (tempMovMode != self.movMode)
                        {
                            self.moveModeChangeCounter++;
                            if (self.moveModeChangeCounter > 10)
                            {
                                self.movMode = tempMovMode;
                            }
                        }
                        else
                        {
                            self.moveModeChangeCounter = 0;
                        }
                        // When not swinging or swimming, gravity is added back upward to all three
                        // chunks. Their speeds are then damped (0.9 for chunk 0, 0.8 for chunks 1
                        // and 2) unless the Jumping animation is playing. While swinging or
                        // swimming, only chunk 2 gets this treatment.
                        if (self.swingPos == null && self.movMode != Scavenger.MovementMode.Swim)
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                self.bodyChunks[i].vel.y += self.gravity;
                            }
                            if (!(ModManager.MSC && self.animation != null && self.animation.id == DLCSharedEnums.ScavengerAnimationID.Jumping))
                            {
                                self.bodyChunks[0].vel *= 0.9f;
                                self.bodyChunks[1].vel *= 0.8f;
                                self.bodyChunks[2].vel *= 0.8f;
                            }
                        }
                        else
                        {
                            self.bodyChunks[2].vel *= 0.8f;
                            self.bodyChunks[2].vel.y += self.gravity;
                        }
                        // When running or standing on a floor, chunk 1's vertical speed is halved.
                        // It is also pulled a tenth of the way to its tile's middle height, e.g.
                        // 12 px low gives +1.2 px per frame.
                        if (self.ReallyStuck < 0.5 && (self.movMode == Scavenger.MovementMode.Run || self.movMode == Scavenger.MovementMode.StandStill) && self.room.aimap.getAItile(follow.startCoord).acc == AItile.Accessibility.Floor && (follow.startCoord.y == follow.destinationCoord.y || self.movMode == Scavenger.MovementMode.StandStill) && !(ModManager.MSC && self.animation != null && self.animation.id == DLCSharedEnums.ScavengerAnimationID.Jumping))
                        {
                            self.bodyChunks[1].vel.y *= 0.5f;
                            self.bodyChunks[1].vel.y += (self.room.MiddleOfTile(self.occupyTile).y - self.bodyChunks[1].pos.y) * 0.1f;
                        }
                        // A drop connection commits the scavenger for 20 frames and switches on
                        // drop mode, which the drop branches in this method then handle.
                        if (follow.IsDrop)
                        {
                            self.commitedToMove = follow;
                            self.commitToMoveCounter = 20;
                            self.commitedMoveFollowChunk = followFreeChunk;
                            self.drop = true;
                            self.swingPos = null;
                            self.nextSwingPos = null;
                        }
                        else
                        {
                            // Only scavengers that are neither under safari control nor King enter
                            // shortcuts from the path here, and region transport also requires
                            // Elite. Safari-controlled entry is handled in
                            // ScavengerControlledBehavior. The return ends this frame's movement.
                            if (self.shortcutDelay < 1 && !self.safariControlled && !self.King && ((follow.type == MovementConnection.MovementType.ShortCut || follow.type == MovementConnection.MovementType.NPCTransportation) || (follow.type == MovementConnection.MovementType.RegionTransportation && self.Elite)))
                            {
                                self.enteringShortCut = new IntVector2?(follow.StartTile);
                                if (follow.type == MovementConnection.MovementType.NPCTransportation)
                                {
                                    self.NPCTransportationDestination = follow.destinationCoord;
                                }
                                else if (self.room.shortcutData(follow.StartTile).shortCutType == ShortcutData.Type.RegionTransportation)
                                {
                                    self.NPCTransportationDestination = self.AI.pathFinder.BestRegionTransportationGoal();
                                }
                                self.shortcutDelay = 100;
                                return;
                            }
                            // Any non-standard move is committed for 20 frames, except reaching
                            // down onto a tile that has solid ground beneath it.
                            if (self.commitToMoveCounter == 0 && follow.type != MovementConnection.MovementType.Standard)
                            {
                                bool commit = true;
                                if (follow.type == MovementConnection.MovementType.ReachDown && self.room.GetTile(follow.DestTile + new IntVector2(0, -1)).Solid)
                                {
                                    commit = false;
                                }
                                if (commit)
                                {
                                    self.commitedToMove = follow;
                                    self.commitToMoveCounter = 20;
                                    self.commitedMoveFollowChunk = followFreeChunk;
                                }
                            }
                        }
                        // Near the end of a special move, chunk 1 is nudged toward the tile one
                        // step back from the destination along the move. This needs it within 3
                        // tiles of that tile and not yet on the destination.
                        if (follow.type != MovementConnection.MovementType.Standard && self.room.GetTilePosition(self.bodyChunks[1].pos) != follow.DestTile && self.room.GetTilePosition(self.bodyChunks[1].pos).FloatDist(follow.DestTile + IntVector2.ClampAtOne(follow.StartTile - follow.DestTile)) < 3f && self.AllowIdleMoves)
                        {
                            self.bodyChunks[1].vel += Custom.DirVec(self.bodyChunks[1].pos, self.room.MiddleOfTile(follow.DestTile + IntVector2.ClampAtOne(follow.StartTile - follow.DestTile)));
                        }
                        if (self.movMode == Scavenger.MovementMode.Run)
                        {
                            self.GoThroughFloors = false;
                            if (!(ModManager.MSC && self.animation != null && self.animation.id == DLCSharedEnums.ScavengerAnimationID.Jumping))
                            {
                                // Run steering for chunks 0 and 1, defaulting to the first
                                // connection's direction. Searching from the far end of the path,
                                // chunk 0 first looks for the tile above a listed destination,
                                // within 5 tiles and in sight. Failing that, either chunk looks
                                // for a destination within 5 tiles that both chunks can see. The
                                // first hit sets a direction of length at most 1.
                                for (int num10 = 0; num10 < 2; num10++)
                                {
                                    Vector2 a2 = Custom.DirVec(self.room.MiddleOfTile(follow.startCoord), self.room.MiddleOfTile(follow.destinationCoord));
                                    bool foundTarget = false;
                                    if (num10 == 0)
                                    {
                                        for (int num11 = self.connections.Count - 1; num11 >= 0 && !foundTarget; num11--)
                                        {
                                            if (self.room.GetTilePosition(self.bodyChunks[num10].pos).FloatDist(self.connections[num11].DestTile + new IntVector2(0, 1)) < 5f && self.room.VisualContact(self.bodyChunks[num10].pos, self.room.MiddleOfTile(self.connections[num11].DestTile + new IntVector2(0, 1))))
                                            {
                                                a2 = Vector2.ClampMagnitude(self.room.MiddleOfTile(self.connections[num11].DestTile + new IntVector2(0, 1)) - self.bodyChunks[num10].pos, 5f) / 5f;
                                                foundTarget = true;
                                            }
                                        }
                                    }
                                    for (int num12 = self.connections.Count - 1; num12 >= 0 && !foundTarget; num12--)
                                    {
                                        if (self.room.GetTilePosition(self.bodyChunks[num10].pos).FloatDist(self.connections[num12].DestTile) < 5f && self.room.VisualContact(self.bodyChunks[0].pos, self.room.MiddleOfTile(self.connections[num12].DestTile)) && self.room.VisualContact(self.bodyChunks[1].pos, self.room.MiddleOfTile(self.connections[num12].DestTile)))
                                        {
                                            a2 = Vector2.ClampMagnitude(self.room.MiddleOfTile(self.connections[num12].DestTile) - self.bodyChunks[num10].pos, 5f) / 5f;
                                            foundTarget = true;
                                        }
                                    }
                                    if (!self.GoThroughFloors)
                                    {
                                        self.GoThroughFloors = (a2.y < 0f);
                                    }
                                    // Steep directions are halved vertically: chunk 0 heading down
                                    // past -0.35, or chunk 1 heading up past 0.35.
                                    if (a2.y < -0.35f && num10 == 0 || (a2.y > 0.35f && num10 == 1))
                                    {
                                        a2.y *= 0.5f;
                                    }
                                    self.bodyChunks[num10].vel += a2 * 0.8f * self.MovementSpeed;
                                }
                                if (self.knucklePos != null && self.bodyChunks[0].ContactPoint.x == 0 && self.bodyChunks[0].ContactPoint.y == 0 && self.bodyChunks[1].ContactPoint.x == 0 && self.bodyChunks[1].ContactPoint.y > -1)
                                {
                                    // When neither chunk touches a wall, chunk 0 touches nothing
                                    // and chunk 1 is not resting on ground, the knuckle spot
                                    // steers chunk 1 along flip. It pushes forward when the spot
                                    // is 10 px or less ahead and backward at 40 px or more. The
                                    // weight rises from 0.5 to 3.5 as the average forward speed
                                    // goes from 0 to 5.
                                    float num13 = Mathf.InverseLerp(40f, 10f, (self.knucklePos.Value.x - self.mainBodyChunk.pos.x) * Mathf.Sign(self.flip));
                                    self.WeightedPush(1, 0, new Vector2(self.flip * Mathf.Lerp(-1f, 1f, num13), 0f), Custom.LerpMap((self.bodyChunks[0].vel.x + self.bodyChunks[1].vel.x) / 2f * Mathf.Sign(self.flip), 0f, 5f, 0.5f, 3.5f));
                                }
                            }
                        }
                        else if (self.movMode == Scavenger.MovementMode.Crawl)
                        {
                            // Crawling moves only the follow chunk, toward the farthest path
                            // destination within 2 tiles that it can see, at 1.5 × MovementSpeed.
                            // knucklePos goes to the fourth listed destination, or the last if
                            // there are fewer. flip drifts 10% per frame toward the path's
                            // horizontal direction clamped to ±0.5.
                            Vector2 a3 = Custom.DirVec(self.bodyChunks[followFreeChunk].pos, self.room.MiddleOfTile(follow.destinationCoord));
                            if (self.LittleStuck < 0.5f)
                            {
                                for (int i = self.connections.Count - 1; i >= 0; i--)
                                {
                                    if (self.room.GetTilePosition(self.bodyChunks[followFreeChunk].pos).FloatDist(self.connections[i].DestTile) < 2f && self.room.VisualContact(self.bodyChunks[followFreeChunk].pos, self.room.MiddleOfTile(self.connections[i].DestTile)))
                                    {
                                        a3 = Vector2.ClampMagnitude(self.room.MiddleOfTile(self.connections[i].DestTile) - self.bodyChunks[followFreeChunk].pos, 5f) / 5f;
                                        break;
                                    }
                                }
                            }
                            self.bodyChunks[followFreeChunk].vel += a3 * 1.5f * self.MovementSpeed;
                            self.GoThroughFloors = (a3.y < 0f);
                            self.knucklePos = new Vector2?(self.room.MiddleOfTile(self.connections[Mathf.Min(self.connections.Count - 1, 3)].destinationCoord));
                            self.flip = Mathf.Lerp(self.flip, Mathf.Clamp((float)(self.connections[self.connections.Count - 1].destinationCoord.x - follow.startCoord.x), -0.5f, 0.5f), 0.1f);
                        }
                        else if (self.movMode == Scavenger.MovementMode.Climb)
                        {
                            // swingClimbCounter rises to at most 40 while a level swing between
                            // legal tiles is possible, and falls otherwise. Above 10 with a swing
                            // point the scavenger swings; below 30 without one it climbs tightly.
                            if (self.swingingForbidden < 1 && self.TileLegalForSwinging(self.occupyTile) && self.TileLegalForSwinging(self.connections[self.connections.Count - 1].DestTile) && follow.startCoord.y == follow.destinationCoord.y && Mathf.Abs(self.occupyTile.y - self.connections[self.connections.Count - 1].destinationCoord.y) < 2)
                            {
                                self.swingClimbCounter = Mathf.Min(self.swingClimbCounter + 1, 40);
                            }
                            else
                            {
                                self.swingClimbCounter = Mathf.Max(self.swingClimbCounter - 1, 0);
                            }
                            if (self.swingPos != null)
                            {
                                if (self.ReallyStuck > 0.1f)
                                {
                                    // Being stuck while swinging forbids swinging for 200 frames,
                                    // counted down at the end of this mode.
                                    self.swingingForbidden = 200;
                                }
                                if (self.swingClimbCounter > 10)
                                {
                                    self.Swing();
                                }
                                else
                                {
                                    // Not yet swinging: the swing radius shrinks by 4 per frame to
                                    // a minimum of 10, and the main chunk is drawn to the swing
                                    // point. The swing point is dropped once the chunk is within 5
                                    // px of it or on a climbable tile.
                                    self.swingRadius = Mathf.Max(self.swingRadius - 4f, 10f);
                                    self.mainBodyChunk.vel *= 0.8f;
                                    if (self.AllowIdleMoves)
                                    {
                                        self.mainBodyChunk.vel += Custom.DirVec(self.mainBodyChunk.pos, self.swingPos.Value) * 1.4f;
                                    }
                                    if (Custom.DistLess(self.mainBodyChunk.pos, self.swingPos.Value, 5f) || self.room.aimap.getAItile(self.mainBodyChunk.pos).acc == AItile.Accessibility.Climb)
                                    {
                                        self.swingPos = null;
                                        self.nextSwingPos = null;
                                        self.swingClimbCounter = 0;
                                    }
                                }
                            }
                            else if (self.swingClimbCounter < 30 && self.connections.Count > 0)
                            {
                                self.TightClimbing(follow, crawl);
                            }
                            if (self.swingingForbidden > 0)
                            {
                                self.swingingForbidden--;
                            }
                        }
                        else if (self.movMode == Scavenger.MovementMode.StandStill)
                        {
                            // Standing within 5 tiles of the destination, the main chunk is drawn
                            // toward it when on a climb tile and off the floor; otherwise chunk 1
                            // is. The pull is the offset capped at 10 px, divided by 10.
                            if (self.occupyTile.FloatDist(self.AI.pathFinder.GetDestination.Tile) < 5f && self.AllowIdleMoves)
                            {
                                if (self.room.aimap.getAItile(self.occupyTile).acc == AItile.Accessibility.Climb && self.room.aimap.getAItile(self.bodyChunks[1].pos).acc != AItile.Accessibility.Floor)
                                {
                                    self.mainBodyChunk.vel += Vector2.ClampMagnitude(self.room.MiddleOfTile(self.AI.pathFinder.GetDestination) - self.mainBodyChunk.pos, 10f) / 10f;
                                }
                                else
                                {
                                    self.bodyChunks[1].vel += Vector2.ClampMagnitude(self.room.MiddleOfTile(self.AI.pathFinder.GetDestination) - self.bodyChunks[1].pos, 10f) / 10f;
                                }
                            }
                        }
                        else if (self.movMode == Scavenger.MovementMode.Swim)
                        {
                            if (self.moving)
                            {
                                // Swimming toward a swim tile aims at the water surface with a
                                // weak push of 0.25; toward a dry tile the push is 1.25.
                                // Horizontal speed above 5 is damped, and flip steps 0.07 per
                                // frame toward the target's side, decaying when within 5 px of it.
                                Vector2 swimTarget = self.room.MiddleOfTile(follow.destinationCoord);
                                if (Mathf.Abs(self.mainBodyChunk.vel.x) > 5f)
                                {
                                    self.mainBodyChunk.vel.x *= 0.8f;
                                }
                                if (self.SwimTile(follow.DestTile))
                                {
                                    swimTarget.y = self.room.FloatWaterLevel(swimTarget);
                                    self.mainBodyChunk.vel += Custom.DirVec(self.mainBodyChunk.pos, swimTarget) * 0.25f;
                                }
                                else
                                {
                                    self.mainBodyChunk.vel += Custom.DirVec(self.mainBodyChunk.pos, swimTarget) * 1.25f;
                                }
                                if (Mathf.Abs(self.mainBodyChunk.pos.x - swimTarget.x) < 5f)
                                {
                                    self.flip *= 0.9f;
                                }
                                else if (self.mainBodyChunk.pos.x < swimTarget.x)
                                {
                                    self.flip = Mathf.Min(self.flip + 0.07f, 1f);
                                }
                                else
                                {
                                    self.flip = Mathf.Max(self.flip - 0.07f, -1f);
                                }
                                self.bodyChunks[2].vel *= 0.9f;
                                // Chunk 2 is pulled toward the path's end, blended toward straight
                                // up the deeper it sits in water.
                                self.bodyChunks[2].vel += Vector2.Lerp(Custom.DirVec(self.mainBodyChunk.pos, self.room.MiddleOfTile(self.connections[self.connections.Count - 1].destinationCoord)), new Vector2(0f, 1f), self.bodyChunks[2].submersion) * 2f;
                            }
                            else
                            {
                                if (self.AllowIdleMoves)
                                {
                                    // Idle in water: a gentle drift toward the destination (the
                                    // offset capped at 10 px, divided by 60), with flip following
                                    // the look direction.
                                    self.mainBodyChunk.vel += Vector2.ClampMagnitude(self.room.MiddleOfTile(self.AI.pathFinder.GetDestination) - self.mainBodyChunk.pos, 10f) / 60f;
                                }
                                self.flip = Mathf.Lerp(self.flip, Mathf.Clamp(self.HeadLookDir.x * 1.5f, -1f, 1f), 0.1f);
                            }
                        }
                        if (self.ReallyStuck < 0.5f && self.moving && self.movMode != Scavenger.MovementMode.StandStill && self.movMode != Scavenger.MovementMode.Swim && self.moving)
                        {
                            // Chunk 2 is led toward the first path tile, searching from the far
                            // end, that lies 3 to 7 tiles from occupyTile, aiming one tile above
                            // it. The push grows from 1 when chunk 2 already points that way to 4
                            // when it points the opposite way, curved with exponent 1.5.
                            Vector2 a4 = Custom.DirVec(self.room.MiddleOfTile(follow.startCoord), self.room.MiddleOfTile(follow.destinationCoord + new IntVector2(0, 1)));
                            for (int i = self.connections.Count - 1; i >= 0; i--)
                            {
                                if (self.connections[i].DestTile.FloatDist(self.occupyTile) > 3f && self.connections[i].DestTile.FloatDist(self.occupyTile) < 7f)
                                {
                                    a4 = Custom.DirVec(self.bodyChunks[2].pos, self.room.MiddleOfTile(self.connections[i].destinationCoord + new IntVector2(0, 1)));
                                    break;
                                }
                            }
                            self.bodyChunks[2].vel += a4 * Custom.LerpMap(Vector2.Dot(a4, Custom.DirVec(self.mainBodyChunk.pos, self.bodyChunks[2].pos)), 1f, -1f, 1f, 4f, 1.5f);
                            for (int i = 0; i < 3; i++)
                            {
                                // A chunk pressed against a wall in the direction of travel is
                                // pulled toward the start tile's middle on the other axis, by a
                                // tenth of the offset capped at 5 px.
                                if (follow.startCoord.x != follow.destinationCoord.x && self.bodyChunks[i].ContactPoint.x == Custom.IntClamp(follow.destinationCoord.x - follow.startCoord.x, -1, 1) && self.AllowIdleMoves)
                                {
                                    self.bodyChunks[i].vel.y += Mathf.Clamp(self.room.MiddleOfTile(follow.startCoord).y - self.bodyChunks[i].pos.y, -5f, 5f) * 0.1f;
                                }
                                else if (follow.startCoord.y != follow.destinationCoord.y && self.bodyChunks[i].ContactPoint.y == Custom.IntClamp(follow.destinationCoord.y - follow.startCoord.y, -1, 1) && self.AllowIdleMoves)
                                {
                                    self.bodyChunks[i].vel.x += Mathf.Clamp(self.room.MiddleOfTile(follow.startCoord).x - self.bodyChunks[i].pos.x, -5f, 5f) * 0.1f;
                                }
                            }
                        }
                    }
                    else if (self.drop)
                    {
                        // Dropping without a path: below 5 px per frame sideways, the main chunk
                        // is steered toward the committed destination's column at up to 4 px per
                        // frame.
                        if (Mathf.Abs(self.mainBodyChunk.vel.x) < 5f)
                        {
                            self.mainBodyChunk.vel.x *= 0.8f;
                            if (self.AllowIdleMoves)
                            {
                                self.mainBodyChunk.vel.x += Mathf.Clamp((self.room.MiddleOfTile(self.commitedToMove.destinationCoord).x - self.mainBodyChunk.pos.x) / 3f, -4f, 4f);
                            }
                        }
                        // While chunk 1 is still level with or above the drop's start row and one
                        // column off it, it is pulled back toward that column.
                        if (self.room.GetTilePosition(self.bodyChunks[1].pos).y >= self.commitedToMove.startCoord.y && Mathf.Abs(self.room.GetTilePosition(self.bodyChunks[1].pos).x - self.commitedToMove.startCoord.x) == 1 && self.AllowIdleMoves)
                        {
                            self.bodyChunks[1].vel.x += Mathf.Clamp((self.room.MiddleOfTile(self.commitedToMove.startCoord).x - self.bodyChunks[1].pos.x) / 3f, -4f, 4f);
                        }
                    }
                    if (self.movMode == Scavenger.MovementMode.Run)
                    {
                        // Run facing: with more than 2 connections, or any for a safari scavenger,
                        // flip moves toward the side of the path's end by a 10% blend plus 0.05,
                        // clamped to ±1. Otherwise it decays by 0.8 per frame.
                        if (self.connections.Count > 2 || (self.safariControlled && self.connections.Count > 0))
                        {
                            if (self.room.MiddleOfTile(self.connections[self.connections.Count - 1].destinationCoord).x > self.mainBodyChunk.pos.x)
                            {
                                self.flip = Mathf.Min(Mathf.Lerp(self.flip, 1f, 0.1f) + 0.05f, 1f);
                            }
                            else
                            {
                                self.flip = Mathf.Max(Mathf.Lerp(self.flip, -1f, 0.1f) - 0.05f, -1f);
                            }
                        }
                        else
                        {
                            self.flip *= 0.8f;
                        }
                        if (self.knucklePos == null)
                        {
                            // A new knuckle spot is sought for up to the first five listed
                            // destinations, farthest first. For each, a ray goes from the main
                            // chunk to the tile below the destination, extended 40 px, and the
                            // first legal hit is kept.
                            for (int i = Mathf.Min(4, self.connections.Count - 1); i >= 0; i--)
                            {
                                if (self.knucklePos != null)
                                {
                                    break;
                                }
                                Vector2 rayEnd = self.room.MiddleOfTile(self.connections[i].destinationCoord + new IntVector2(0, -1));
                                rayEnd += Custom.DirVec(self.mainBodyChunk.pos, rayEnd) * 40f;
                                Vector2? knuckleSpot = SharedPhysics.ExactTerrainRayTracePos(self.room, self.mainBodyChunk.pos, rayEnd);
                                if (self.KnucklePosLegal(knuckleSpot))
                                {
                                    // A contact sound plays only when the spot is at least 16 px
                                    // from both of the last two sound positions, which are then
                                    // shifted along. spearSound flips each time, so on solid
                                    // ground the spear sound alternates with the knuckle sound.
                                    if ( self.graphicsModule != null && !Custom.DistLess(knuckleSpot.Value, (self.graphicsModule as ScavengerGraphics).lastKnuckleSoundPos, 16f) && !Custom.DistLess(knuckleSpot.Value, (self.graphicsModule as ScavengerGraphics).lastLastKnuckleSoundPos, 16f))
                                    {
                                        if (self.room.GetTile(knuckleSpot.Value + new Vector2(0f, -10f)).Solid)
                                        {
                                            self.room.PlaySound(((self.graphicsModule as ScavengerGraphics).spearSound && self.graphicsModule != null && (self.graphicsModule as ScavengerGraphics).hands[0].spearPosAdd.magnitude > 1f) ? SoundID.Scavenger_Spear_Blunt_Hit_Ground : SoundID.Scavenger_Knuckle_Hit_Ground, knuckleSpot.Value);
                                        }
                                        else
                                        {
                                            self.room.PlaySound(SoundID.Scavenger_Grab_Terrain, knuckleSpot.Value);
                                        }
                                        (self.graphicsModule as ScavengerGraphics).lastLastKnuckleSoundPos = (self.graphicsModule as ScavengerGraphics).lastKnuckleSoundPos;
                                        (self.graphicsModule as ScavengerGraphics).lastKnuckleSoundPos = knuckleSpot.Value;
                                        (self.graphicsModule as ScavengerGraphics).spearSound = !(self.graphicsModule as ScavengerGraphics).spearSound;
                                    }
                                    self.knucklePos = knuckleSpot;
                                }
                            }
                        }
                        else if (!self.KnucklePosLegal(self.knucklePos))
                        {
                            self.knucklePos = null;
                        }
                    }
                    else if (self.movMode == Scavenger.MovementMode.Climb)
                    {
                        if (self.drop)
                        {
                            self.swingPos = null;
                        }
                    }
                    else if (self.movMode == Scavenger.MovementMode.StandStill)
                    {
                        self.flip = Mathf.Lerp(self.flip, Mathf.Clamp(self.HeadLookDir.x * 10f, -1f, 1f), 0.1f);
                    }
                    else if (self.movMode == Scavenger.MovementMode.Swim)
                    {
                        // Swimming floats the body toward a depth halfway between the local water
                        // level and the room's water level. Chunk 1 loses gravity in proportion to
                        // how far chunk 2 is out of the water, and speeds are damped with
                        // submersion. The vertical pull is the gap divided by 14, capped at ±0.5,
                        // e.g. a 28 px gap gives 0.5.
                        float targetDepth = Mathf.Lerp(self.room.FloatWaterLevel(self.mainBodyChunk.pos), self.room.waterObject.fWaterLevel, 0.5f);
                        self.bodyChunks[1].vel.y -= self.gravity * (1f - self.bodyChunks[2].submersion);
                        self.bodyChunks[2].vel *= Mathf.Lerp(1f, 0.9f, self.mainBodyChunk.submersion);
                        self.mainBodyChunk.vel.y *= Mathf.Lerp(1f, 0.95f, self.mainBodyChunk.submersion);
                        self.bodyChunks[1].vel.y *= Mathf.Lerp(1f, 0.95f, self.bodyChunks[1].submersion);
                        self.mainBodyChunk.vel.y += Mathf.Clamp((targetDepth - self.mainBodyChunk.pos.y) / 14f, -0.5f, 0.5f);
                        // Chunk 1 aims one chunk-connection length below the main chunk's target
                        // depth.
                        self.bodyChunks[1].vel.y += Mathf.Clamp((targetDepth - self.bodyChunkConnections[0].distance - self.bodyChunks[1].pos.y) / 14f, -0.5f, 0.5f);
                    }
                    // This counter climbs to 200 while the AI's effectual destination differs from
                    // its chosen one, and falls by 1 otherwise. Above 100, it makes the position
                    // history record even when the scavenger is not moving.
                    if (self.notFollowingPathToCurrentGoalCounter < 200 && self.AI.pathFinder.GetEffectualDestination != self.AI.pathFinder.GetDestination)
                    {
                        self.notFollowingPathToCurrentGoalCounter++;
                    }
                    else if (self.notFollowingPathToCurrentGoalCounter > 0)
                    {
                        self.notFollowingPathToCurrentGoalCounter--;
                    }
                    int nearPastTiles = 0;
                    if (self.moving || self.notFollowingPathToCurrentGoalCounter > 100)
                    {
                        // pastPositions is newest first and capped at 60. Entries 30 to 59 that
                        // lie within 4 tiles of the current tile are counted; more than 20 of
                        // those 30 raises stuckCounter by 1, otherwise it drops by 4, kept within
                        // 0 to 200.
                        self.pastPositions.Insert(0, self.abstractCreature.pos.Tile);
                        if (self.pastPositions.Count > 60)
                        {
                            self.pastPositions.RemoveAt(self.pastPositions.Count - 1);
                        }
                        for (int i = 30; i < self.pastPositions.Count; i++)
                        {
                            if (Custom.DistLess(self.abstractCreature.pos.Tile, self.pastPositions[i], 4f))
                            {
                                nearPastTiles++;
                            }
                        }
                    }
                    if (nearPastTiles > 20)
                    {
                        self.stuckCounter++;
                    }
                    else
                    {
                        self.stuckCounter -= 4;
                    }
                    self.stuckCounter = Custom.IntClamp(self.stuckCounter, 0, 200);
                    // A shy scavenger heading for another room while no camera sees it counts
                    // ghost frames. Past Lerp(600, 40, Shyness) frames (40 at Shyness 1), each
                    // moving frame teleports all chunks to the next path tile with zero speed.
                    // Shortcut steps and undefined tiles are not teleported to.
                    if ((self.abstractCreature.abstractAI as ScavengerAbstractAI).Shyness > 0f && (self.abstractCreature.abstractAI as ScavengerAbstractAI).GhostOutOfCurrentRoom && self.AI.pathFinder.GetDestination.room != self.room.abstractRoom.index && !self.room.ViewedByAnyCamera(self.mainBodyChunk.pos, 200f))
                    {
                        self.ghostCounter++;
                        if (self.moving && self.ghostCounter > Mathf.Lerp(600f, 40f, (self.abstractCreature.abstractAI as ScavengerAbstractAI).Shyness) && follow != default(MovementConnection) && follow.type != MovementConnection.MovementType.ShortCut && follow.destinationCoord.TileDefined)
                        {
                            for (int i = 0; i < self.bodyChunks.Length; i++)
                            {
                                self.bodyChunks[i].HardSetPosition(self.room.MiddleOfTile(follow.destinationCoord));
                                self.bodyChunks[i].vel *= 0f;
                            }
                        }
                    }
                    else
                    {
                        self.ghostCounter = 0;
                    }
                }
                else
                {
                    // Jump wind-up branch: only beam centering runs. occupyTile keeps its value
                    // from the last full frame, because it is reset only in the other branch.
                    if (self.occupyTile != new IntVector2(-1, -1))
                    {
                        float limit = 2f;

                        // On a horizontal beam with no vertical input, chunk 0's y is drawn toward
                        // the tile's middle with Approach. Outside a band of ±2 px, its vertical
                        // speed is reversed when heading further out. The vertical-beam block does
                        // the same on x when there is no horizontal input.
                        if (self.room.GetTile(self.occupyTile).horizontalBeam && self.getInput()[0].y == 0)
                        {
                            float ymin = self.room.MiddleOfTile(self.occupyTile).y - limit;
                            float ymax = self.room.MiddleOfTile(self.occupyTile).y + limit;
                            if (self.bodyChunks[0].pos.y > ymin)
                            {
                                self.bodyChunks[0].pos.y = Approach(self.bodyChunks[0].pos.y, self.room.MiddleOfTile(self.occupyTile).y, 8f, 8f);
                            }
                            if (self.bodyChunks[0].pos.y < ymax)
                            {
                                self.bodyChunks[0].pos.y = Approach(self.bodyChunks[0].pos.y, self.room.MiddleOfTile(self.occupyTile).y, 8f, 8f);
                            }
                            if (self.bodyChunks[0].pos.y < ymin && self.bodyChunks[0].vel.y < 0f)
                                self.bodyChunks[0].vel.y *= -1;
                            if (self.bodyChunks[0].pos.y > ymax && self.bodyChunks[0].vel.y > 0f)
                                self.bodyChunks[0].vel.y *= -1;
                        }
                        if (self.room.GetTile(self.occupyTile).verticalBeam && self.getInput()[0].x == 0)
                        {
                            float xmin = self.room.MiddleOfTile(self.occupyTile).x - limit;
                            float xmax = self.room.MiddleOfTile(self.occupyTile).x + limit;
                            if (self.bodyChunks[0].pos.x > xmin)
                            {
                                self.bodyChunks[0].pos.x = Approach(self.bodyChunks[0].pos.x, self.room.MiddleOfTile(self.occupyTile).x, 8f, 8f);
                            }
                            if (self.bodyChunks[0].pos.x < xmax)
                            {
                                self.bodyChunks[0].pos.x = Approach(self.bodyChunks[0].pos.x, self.room.MiddleOfTile(self.occupyTile).x, 8f, 8f);
                            }
                            if (self.bodyChunks[0].pos.x < xmin && self.bodyChunks[0].vel.x < 0f)
                                self.bodyChunks[0].vel.x *= -1;
                            if (self.bodyChunks[0].pos.x > xmax && self.bodyChunks[0].vel.x > 0f)
                                self.bodyChunks[0].vel.x *= -1;
                        }
                    }
                    // The animation is known to be non-null here, since this branch only runs
                    // while a PrepareToJumpAnimation is set.
                    if (!self.animation.Continue)
                    {
                        self.animation = null;
                    }
                    else
                    {
                        self.animation.Update();
                    }
                }
            }
            else
            {
                orig(self);
            }
        }

        /// <summary>
        /// orig always runs first, so its work still happens for controlled scavengers, but its
        /// result is discarded for them. While cyanlizardJumpLimit is positive an empty connection
        /// is returned, and with no directional input a zero-length Standard connection from origin
        /// to origin. Otherwise the result is a Standard step of cost 1 to the tile one step in the
        /// input direction, e.g. input (-1, 1) gives the tile up and left of origin.
        /// </summary>
        public static MovementConnection ScavengerFollowPath(On.Scavenger.orig_FollowPath orig, Scavenger self, WorldCoordinate origin, bool actuallyFollowingThisPath)
        {
            MovementConnection original = orig(self, origin, actuallyFollowingThisPath);
            if (Main.isParasiteControlled(self))
            {
                {
                    if (self.vars().cyanlizardJumpLimit > 0) return new MovementConnection();

                    if (!self.inputWithDiagonals.HasValue || !self.inputWithDiagonals.Value.AnyDirectionalInput)
                    {
                        return new MovementConnection(MovementConnection.MovementType.Standard, origin, origin, 0);
                    }
                    IntVector2 intVector = new IntVector2(self.inputWithDiagonals.Value.x, self.inputWithDiagonals.Value.y);
                    return new MovementConnection(MovementConnection.MovementType.Standard, origin, self.room.GetWorldCoordinate(origin.Tile + intVector), 1);
                }
            }
            return original;
        }

        /// <summary>
        /// Per-frame AI behaviour for a controlled scavenger, in place of orig. It takes the
        /// scavenger out of its squad, pins autonomous AI fields to fixed values, handles a melee
        /// stab and keeps social memory ticking. It then reads the pickup button for tap and hold
        /// actions, and finally handles throw, point or move input; throw wins over point, and
        /// point wins over move.
        /// </summary>
        public static void ScavengerControlledBehavior(On.ScavengerAI.orig_ControlledBehavior orig, ScavengerAI self)
        {
            if (Main.isParasiteControlled(self.creature))
            {
                // Leaving the squad happens once; later frames find squad already null.
                if ((self.creature.abstractAI as ScavengerAbstractAI).squad != null)
                {
                    (self.creature.abstractAI as ScavengerAbstractAI).squad.RemoveMember(self.scavenger.abstractCreature);
                    (self.creature.abstractAI as ScavengerAbstractAI).squad = null;
                }
                (self.creature.abstractAI as ScavengerAbstractAI).controlledMigrateTime--;
                // These fields are overwritten every frame with the same values, so nothing the
                // normal AI sets in them carries over while the scavenger is controlled.
                self.backedByPack = 0f;
                self.scavageItemCheck = 200;
                self.goToSquadLeaderFirstTime = 1000;
                self.arrangeInventoryCounter = 400;
                self.runSpeedGoal = 1f;
                self.scavengeCandidate = null;
                self.agitation = 0f;
                self.scared = 0f;
                self.discomfortWithOtherCreatures = 0f;
                self.idleCounter = 0;
                self.alreadyIdledAt.Clear();
                self.tradeSpot = null;
                self.wantToTradeWith = null;
                self.giftForMe = null;
                self.scavenger.GoThroughFloors = false;
                self.controlWalkCooldown--;
                if (self.creature.abstractAI.path.Count > 0)
                {
                    // The abstract AI's path advances one step on each frame that it has one.
                    self.creature.abstractAI.FollowPath(1);
                }
                // Hearing is 0.8 while moving. When still, agitation was pinned to 0 just above,
                // so the lerp gives 1.4.
                self.noiseTracker.hearingSkill = (self.scavenger.moving ? 0.8f : Mathf.Lerp(1.4f, 0.9f, self.agitation));

                // Melee stab: jump and throw held together on a fresh jump press, with a Weapon in
                // grasp 0 and no throw already running. The weapon is thrown from chunk 0's
                // position, sideways by the sign of the aim's x (0 counts as right), with the same
                // force values ScavengerThrow uses.
                if (self.scavenger.inputWithDiagonals.HasValue &&
                    self.scavenger.grasps[0] != null &&
                    self.scavenger.grasps[0].grabbed is Weapon &&
                    self.scavenger.inputWithDiagonals.Value.jmp && self.scavenger.inputWithDiagonals.Value.thrw && self.scavenger.lastInputWithDiagonals.HasValue && !self.scavenger.lastInputWithDiagonals.Value.jmp &&
                    !(self.scavenger.animation is Scavenger.ThrowAnimation)
                    )
                {
                    self.scavenger.animation = new Scavenger.ThrowAnimation(self.scavenger, self.scavenger.grasps[0].grabbed, self.scavenger.vars().aim.normalized.x);
                    (self.scavenger.grasps[0].grabbed as Weapon).Thrown(self.scavenger, self.scavenger.bodyChunks[0].pos, null, new IntVector2((self.scavenger.vars().aim.x < 0 ? -1 : 1), 0), self.scavenger.Elite ? 0.75f : ModManager.MSC ? 0.35f : 1.3f, false);
                    // A spear in melee range is clashed with first; otherwise the nearest creature
                    // chunk within 77 px in the aim direction is hit.
                    Spear spear = self.scavenger.NearestSpearInMeleeRange();
                    BodyChunk b = (spear != null) ? spear.firstChunk : Main.getNearestCreatureBodyChunkTo(self.scavenger.room, self.scavenger.bodyChunks[0], 77f, false, true, default, false, self.scavenger.vars().aim.normalized, true);
                    if (b != null)
                    {
                        (self.scavenger.grasps[0].grabbed as Weapon).meleeHitChunk = b;
                        // Knockback on the hit chunk is the weapon's speed × 4 × weapon mass /
                        // target mass, e.g. 20 px per frame with a 1:10 mass ratio adds 8 px per
                        // frame.
                        b.vel += self.scavenger.grasps[0].grabbed.firstChunk.vel * 4f * self.scavenger.grasps[0].grabbed.firstChunk.mass / b.mass;
                        if (spear == null)
                        {
                            // Against a creature the weapon is let go; in a clash it is not
                            // released here.
                            self.scavenger.ReleaseGrasp(0);
                        }
                        else
                        {
                            // In arena sessions, each clash adds one to the parries of players[0].
                            if ((self.scavenger.grasps[0].grabbed as Weapon).abstractPhysicalObject.world.game.IsArenaSession)
                            {
                                (self.scavenger.grasps[0].grabbed as Weapon).abstractPhysicalObject.world.game.GetArenaGameSession.arenaSitting.players[0].parries++;
                            }
                            Vector2 clashPos = Vector2.Lerp(spear.firstChunk.lastPos, (self.scavenger.grasps[0].grabbed as Weapon).firstChunk.lastPos, 0.5f);
                            int sparkCount = 7;
                            // Seven sparks burst from the midpoint of the two weapons' previous
                            // positions. Each starts up to 5 px off that point and moves in a
                            // random direction at 2 to 7 times 7, i.e. 14 to 49 px per frame.
                            for (int i = 0; i < sparkCount; i++)
                            {
                                (self.scavenger.grasps[0].grabbed as Weapon).room.AddObject(new Spark(clashPos + Custom.DegToVec(UnityEngine.Random.value * 360f) * 5f * UnityEngine.Random.value, Custom.DegToVec(UnityEngine.Random.value * 360f) * Mathf.Lerp(2f, 7f, UnityEngine.Random.value) * sparkCount, new Color(1f, 1f, 1f), null, 10, 170));
                            }
                            // Both weapons are deflected along one random direction and its
                            // opposite, each with the held weapon's speed.
                            Vector2 deflectDir = Custom.DegToVec(UnityEngine.Random.value * 360f);
                            (self.scavenger.grasps[0].grabbed as Weapon).WeaponDeflect(clashPos, deflectDir, (self.scavenger.grasps[0].grabbed as Weapon).firstChunk.vel.magnitude);
                            spear.WeaponDeflect(clashPos, -deflectDir, (self.scavenger.grasps[0].grabbed as Weapon).firstChunk.vel.magnitude);
                            (self.scavenger.grasps[0].grabbed as Weapon).room.PlaySound(SoundID.Spear_Bounce_Off_Creauture_Shell, clashPos);
                        }
                    }
                }
                // Every frame while controlled, relationship temperatures are evened out. The
                // entry whose subject ID number is 0 is copied into likeB and tempLikeB.
                for (int m = 0; m < self.creature.state.socialMemory.relationShips.Count; m++)
                {
                    self.creature.state.socialMemory.relationShips[m].EvenOutTemps(0.0005f); //Always run social logic
                    if (self.creature.state.socialMemory.relationShips[m].subjectID.number == 0)
                    {
                        self.likeB = self.creature.state.socialMemory.relationShips[m].like;
                        self.tempLikeB = self.creature.state.socialMemory.relationShips[m].tempLike;
                    }
                }
                if (self.scavenger.inputWithDiagonals.HasValue)
                {
                    {
                        // Pickup button: lastPickupPressed counts frames since release and stays 0
                        // while held, so numPickupPressed counts only fresh presses. A second
                        // fresh press within about 20 frames of the last release cycles the
                        // inventory.
                        if (self.scavenger.inputWithDiagonals.Value.pckp)
                        {
                            if (self.lastPickupPressed != 0)
                            {
                                self.numPickupPressed++;
                                if (self.numPickupPressed == 2)
                                {
                                    self.numPickupPressed = 0;
                                    self.scavenger.ControlCycleInventory();
                                }
                            }
                            self.lastPickupPressed = 0;
                            // pickupDownTime is 0 on the first held frame, so the hold action
                            // fires on the sixth frame in a row. With down held, the item cycled
                            // into the primary hand is put on the ground and recorded as placed by
                            // the controller; otherwise LookForItemsToPickUp runs.
                            if (self.pickupDownTime == 5)
                            {
                                if (self.scavenger.inputWithDiagonals.Value.y < 0)
                                {
                                    self.scavenger.CycleItemIntoPrimaryHand();
                                    if (self.scavenger.grasps[0] != null)
                                    {
                                        self.scavenger.room.socialEventRecognizer.CreaturePutItemOnGround(self.scavenger.grasps[0].grabbed, self.creature.vars().controller);
                                        self.scavenger.ReleaseGrasp(0);
                                    }
                                }
                                else
                                {
                                    self.scavenger.LookForItemsToPickUp();
                                }
                            }
                            self.pickupDownTime++;
                        }
                        else
                        {
                            self.lastPickupPressed++;
                            if (self.lastPickupPressed > 20)
                            {
                                self.numPickupPressed = 0;
                            }
                            self.pickupDownTime = 0;
                        }
                    }
                }
                else
                {
                    // With no input at all, the button counts as released.
                    self.lastPickupPressed++;
                    if (self.lastPickupPressed > 20)
                    {
                        self.numPickupPressed = 0;
                    }
                    self.pickupDownTime = 0;
                }
                // Without a room, only the pickup timers above have been updated this frame.
                if (self.scavenger.room == null)
                {
                    return;
                }
                self.pathFinder.walkPastPointOfNoReturn = true;
                self.UpdateLookPoint();
                // runSpeedGoal stays 0 unless the move branch below raises it to 1.
                self.runSpeedGoal = 0f;

                if (self.scavenger.inputWithDiagonals.HasValue)
                    if (self.scavenger.inputWithDiagonals.Value.thrw)
                    {
                        // Throw: an item is cycled into the primary hand, then the target is the
                        // visible, realized creature with the best throw score, excluding
                        // scavengers and pack members. The score is scaled by 0.2 + 0.8 ×
                        // InverseLerp(0.5, 0.7, horizontal share of the direction), so a target
                        // level with the scavenger keeps all of it and a steep one keeps 20%.
                        self.scavenger.CycleItemIntoPrimaryHand();
                        float bestScore = -1f;
                        Creature creature = null;
                        for (int i = 0; i < self.tracker.CreaturesCount; i++)
                        {
                            if (self.tracker.GetRep(i).VisualContact && self.tracker.GetRep(i).representedCreature.realizedCreature != null && self.tracker.GetRep(i).representedCreature.creatureTemplate.type != CreatureTemplate.Type.Scavenger && self.tracker.GetRep(i).dynamicRelationship.currentRelationship.type != CreatureTemplate.Relationship.Type.Pack)
                            {
                                float score = self.WantToThrowSpearAtCreature(self.tracker.GetRep(i));
                                score *= 0.2f + 0.8f * Mathf.InverseLerp(0.5f, 0.7f, Mathf.Abs(Custom.DirVec(self.scavenger.mainBodyChunk.pos, self.tracker.GetRep(i).representedCreature.realizedCreature.DangerPos).x));
                                if (score > bestScore)
                                {
                                    bestScore = score;
                                    creature = self.tracker.GetRep(i).representedCreature.realizedCreature;
                                }
                            }
                        }
                        int aimChunkIndex = -1;
                        if (creature != null)
                        {
                            // Of that creature's chunks, the one whose direction is most
                            // horizontal, within 1000 px and with a clear terrain line, is aimed
                            // at. A chunk also has to be more than half horizontal or within 40 px
                            // in height.
                            float bestHorizontal = 0f;
                            for (int j = 0; j < creature.bodyChunks.Length; j++)
                            {
                                float horizontal = Mathf.Abs(Custom.DirVec(self.scavenger.mainBodyChunk.pos, creature.bodyChunks[j].pos).x);
                                if (horizontal > bestHorizontal && (horizontal > 0.5f || Mathf.Abs(self.scavenger.mainBodyChunk.pos.y - creature.bodyChunks[j].pos.y) < 40f) && Custom.DistLess(self.scavenger.mainBodyChunk.pos, creature.bodyChunks[j].pos, 1000f) && SharedPhysics.RayTraceTilesForTerrain(self.scavenger.room, self.scavenger.mainBodyChunk.pos, creature.bodyChunks[j].pos))
                                {
                                    bestHorizontal = horizontal;
                                    aimChunkIndex = j;
                                }
                            }
                        }
                        if (aimChunkIndex >= 0)
                        {
                            self.scavenger.TryThrow(creature.bodyChunks[aimChunkIndex], ScavengerAI.ViolenceType.Lethal);
                        }
                        else
                        {
                            // With no usable chunk the throw aims 250 px ahead in the facing
                            // direction. Either way it goes through the ScavengerTryThrow hook as
                            // Lethal.
                            Vector2? aimPosition = new Vector2?(self.scavenger.mainBodyChunk.pos + new Vector2(self.scavenger.flip * 250f, 0f));
                            self.scavenger.TryThrow(null, ScavengerAI.ViolenceType.Lethal, aimPosition);
                        }
                    }
                    else if (self.scavenger.IsControlPointing && !(self.scavenger.animation is Scavenger.ThrowAnimation) && self.scavenger.swingPos == null)
                    {
                        self.runSpeedGoal = 0f;
                        if (self.scavenger.animation == null || !(self.scavenger.animation is Scavenger.GeneralPointAnimation))
                        {
                            self.scavenger.animation = new Scavenger.GeneralPointAnimation(self.scavenger, null, self.scavenger.HeadLookPoint, new List<Tracker.CreatureRepresentation>());
                        }
                        Scavenger.GeneralPointAnimation generalPointAnimation = self.scavenger.animation as Scavenger.GeneralPointAnimation;
                        generalPointAnimation.creatureRep = null;
                        generalPointAnimation.stop = false;
                        if (self.scavenger.inputWithDiagonals.Value.x == 0 && self.scavenger.inputWithDiagonals.Value.y == 0)
                        {
                            generalPointAnimation.point = self.scavenger.HeadLookPoint;
                        }
                        else
                        {
                            generalPointAnimation.point = self.scavenger.mainBodyChunk.pos + new Vector2(self.scavenger.inputWithDiagonals.Value.x, self.scavenger.inputWithDiagonals.Value.y) * 150f;
                        }
                    }
                    else if (self.scavenger.inputWithDiagonals.Value.x != 0 || self.scavenger.inputWithDiagonals.Value.y != 0)
                    {
                        self.runSpeedGoal = 1f;
                        if (self.scavenger.inputWithDiagonals.Value.y < 0)
                        {
                            self.scavenger.GoThroughFloors = true;
                        }
                        if (self.scavenger.shortcutDelay < 1 && self.scavenger.grabbedBy.Count == 0)
                        {
                            for (int k = 0; k <= 2; k++)
                            {
                                // Shortcut entry is checked for each of chunks 0 to 2 standing on
                                // a usable entrance: not a dead end, and region transport only for
                                // Elite. Entry starts when the input pushes against the hole
                                // direction on an axis where that direction is nonzero, e.g. hole
                                // direction (-1, 0) with input x = 1.
                                if (!self.scavenger.enteringShortCut.HasValue && self.scavenger.room.GetTile(self.scavenger.bodyChunks[k].pos).Terrain == Room.Tile.TerrainType.ShortcutEntrance && self.scavenger.room.shortcutData(self.scavenger.room.GetTilePosition(self.scavenger.bodyChunks[k].pos)).shortCutType != ShortcutData.Type.DeadEnd && (self.scavenger.room.shortcutData(self.scavenger.room.GetTilePosition(self.scavenger.bodyChunks[k].pos)).shortCutType != ShortcutData.Type.RegionTransportation || self.scavenger.Elite))
                                {
                                    IntVector2 intVector = self.scavenger.room.ShorcutEntranceHoleDirection(self.scavenger.room.GetTilePosition(self.scavenger.bodyChunks[k].pos));
                                    if ((Custom.SignZero((float)self.scavenger.inputWithDiagonals.Value.x) == -Custom.SignZero((float)intVector.x) && intVector.x != 0) || (Custom.SignZero((float)self.scavenger.inputWithDiagonals.Value.y) == -Custom.SignZero((float)intVector.y) && intVector.y != 0))
                                    {
                                        self.scavenger.enteringShortCut = new IntVector2?(self.scavenger.room.GetTilePosition(self.scavenger.bodyChunks[k].pos));
                                        // Region transport sets a long-term migration goal and
                                        // uses it as the travel destination.
                                        if (self.scavenger.room.shortcutData(self.scavenger.room.GetTilePosition(self.scavenger.bodyChunks[k].pos)).shortCutType == ShortcutData.Type.RegionTransportation && self.scavenger.Elite)
                                        {
                                            (self.scavenger.abstractCreature.abstractAI as ScavengerAbstractAI).ControlledLongTermDestination();
                                            self.scavenger.NPCTransportationDestination = (self.scavenger.abstractCreature.abstractAI as ScavengerAbstractAI).longTermMigration;
                                        }
                                        else
                                        {
                                            // Entering from an NPC transport tile sends the
                                            // scavenger to a random other NPC transport entrance
                                            // in the room. From any other shortcut the transport
                                            // destination is left unchanged.
                                            bool fromNPCTransport = false;
                                            List<IntVector2> options = new List<IntVector2>();
                                            foreach (ShortcutData shortcut in self.scavenger.room.shortcuts)
                                            {
                                                if (shortcut.shortCutType == ShortcutData.Type.NPCTransportation &&
                                                    shortcut.StartTile != self.scavenger.room.GetTilePosition(self.scavenger.bodyChunks[k].pos))
                                                {
                                                    options.Add(shortcut.StartTile);
                                                }
                                                if (shortcut.shortCutType == ShortcutData.Type.NPCTransportation && 
                                                    shortcut.StartTile == self.scavenger.room.GetTilePosition(self.scavenger.bodyChunks[k].pos))
                                                {
                                                    fromNPCTransport = true;
                                                }
                                            }
                                            if (fromNPCTransport)
                                            {
                                                if (options.Count > 0)
                                                {
                                                    RXRandom.Shuffle(options);
                                                    self.scavenger.NPCTransportationDestination = self.scavenger.room.GetWorldCoordinate(options[0]);
                                                }
                                            }
                                        }
                                        // shortcutDelay 100 blocks another entry until it runs
                                        // down, and the loop stops at the first chunk that enters.
                                        self.scavenger.shortcutDelay = 100;
                                        break;
                                    }
                                    // A chunk on an entrance whose direction didn't match clears
                                    // enteringShortCut, so the next chunk is still checked.
                                    self.scavenger.enteringShortCut = null;
                                }
                            }
                        }
                    }
            }
            else
            {
                orig(self);
            }
        }

        /// <summary>
        /// Controlled pickup, in place of orig; only under safari control does anything happen. One
        /// object per call is taken and placed in the inventory, and items are preferred over
        /// corpses. The scan goes through the room's object layers in order and the first match
        /// wins, which is not necessarily the nearest.
        /// </summary>
        public static void ScavengerLookForItemsToPickUp(On.Scavenger.orig_LookForItemsToPickUp orig, Scavenger self)
        {
            if (!Main.isParasiteControlled(self.abstractCreature))
            {
                orig(self);
            }
            else
            {
                if (self.safariControlled)
                {
                    bool pickedUp = false;
                    for (int m = 0; m < self.room.physicalObjects.Length; m++)
                    {
                        for (int n = 0; n < self.room.physicalObjects[m].Count; n++)
                        {
                            PhysicalObject physicalObject = self.room.physicalObjects[m][n];
                            // Eligible items are non-creatures, players (only when
                            // config.creaturesHarmPlayers is off and the player is not in the
                            // carrying set), and creatures whose IPlayerEdible EdibleOverride is
                            // true. They must be within 50 px of the main chunk, in sight and not
                            // already held; a seed cob may match by either of its first two
                            // chunks.
                            if((!(physicalObject is Creature) || (physicalObject is Player && !config.creaturesHarmPlayers.Value && !self.vars().carrying.Contains(physicalObject as Player))
                                || physicalObject is IPlayerEdible && (physicalObject as IPlayerEdible).EdibleOverride())
                                && (Custom.DistLess(self.mainBodyChunk.pos, physicalObject.firstChunk.pos, 50f)
                                || (physicalObject is SeedCob && 
                                (Custom.DistLess(self.mainBodyChunk.pos, physicalObject.bodyChunks[0].pos, 50f) ||
                                Custom.DistLess(self.mainBodyChunk.pos, physicalObject.bodyChunks[1].pos, 50f))))
                                && self.room.VisualContact(self.mainBodyChunk.pos, physicalObject.firstChunk.pos)
                                && !self.grasps.GraspContains(physicalObject))
                            {
                                // Weapons in flight are skipped.
                                if (physicalObject is Weapon && (physicalObject as Weapon).mode == Weapon.Mode.Thrown)
                                {
                                    continue;
                                }
                                // Every other holder is made to release the object, and stuck
                                // objects are detached from it, before it is placed in the
                                // inventory.
                                while (physicalObject.grabbedBy.Count > 0)
                                {
                                    physicalObject.grabbedBy[0].Release();
                                }
                                physicalObject.abstractPhysicalObject.LoseAllStuckObjects();
                                self.PickUpAndPlaceInInventory(physicalObject, false);
                                pickedUp = true;
                                break;
                            }
                        }
                        if (pickedUp)
                        {
                            break;
                        }
                    }
                    if (pickedUp)
                    {
                        return;
                    }
                    // Second pass, only if no item was taken: a dead creature with meatPoints
                    // above 0 within 50 px and in sight, taken after releasing grasp 0.
                    for (int j = 0; j < self.room.physicalObjects.Length; j++)
                    {
                        for (int k = 0; k < self.room.physicalObjects[j].Count; k++)
                        {
                            PhysicalObject physicalObject = self.room.physicalObjects[j][k];
                            if (physicalObject is Creature && (physicalObject as Creature).dead && (physicalObject as Creature).Template.meatPoints > 0 && Custom.DistLess(self.mainBodyChunk.pos, physicalObject.firstChunk.pos, 50f) && self.room.VisualContact(self.mainBodyChunk.pos, physicalObject.firstChunk.pos) && !self.grasps.GraspContains(physicalObject))
                            {
                                self.ReleaseGrasp(0);
                                self.PickUpAndPlaceInInventory(physicalObject, false);
                                pickedUp = true;
                                break;
                            }
                            
                        }
                        if (pickedUp)
                        {
                            break;
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Jump input for a controlled scavenger, in place of orig. Pressing jump with a direction,
        /// or releasing a jump held without one, calls InitiateJump; if the directionless hold
        /// lasted 20 frames or more, the jump is long. ScavengerUpdate calls this every frame for
        /// non-Elite controlled scavengers.
        /// </summary>
        public static void ScavJumpLogicUpdate(On.Scavenger.orig_JumpLogicUpdate orig, Scavenger self)
        {
            if (Main.isParasiteControlled(self))
            {
                if (self.dead || self.room == null)
                {
                    return;
                }
                // An unconscious scavenger loses any jump wind-up or jump in progress.
                if (!self.Consious && self.animation != null && (self.animation is Scavenger.PrepareToJumpAnimation || self.animation is Scavenger.JumpingAnimation))
                {
                    self.animation = null;
                }
                if (self.safariControlled)
                {
                    // No jump while throw or pickup is held or a throw animation is running; those
                    // frames reset the hold timer.
                    if (self.inputWithDiagonals.HasValue && self.lastInputWithDiagonals.HasValue && !self.inputWithDiagonals.Value.thrw && !self.inputWithDiagonals.Value.pckp && !(self.animation is Scavenger.ThrowAnimation))
                    {
                        if (!self.inputWithDiagonals.Value.jmp && self.lastInputWithDiagonals.Value.jmp && !self.inputWithDiagonals.Value.AnyDirectionalInput || 
                            (self.inputWithDiagonals.Value.jmp && !self.lastInputWithDiagonals.Value.jmp && self.inputWithDiagonals.Value.AnyDirectionalInput))
                        {
                            // The release frame reads jumpholdtime before it is reset below in the
                            // same frame, so holding for 25 frames and then releasing gives a long
                            // jump.
                            self.vars().longjump = self.vars().jumpholdtime >= 20;
                            self.InitiateJump(null, 30);
                        }
                        // The hold counts only while jump is held with no direction, on an
                        // occupied tile that is not a beam.
                        if (!self.inputWithDiagonals.Value.AnyDirectionalInput && self.inputWithDiagonals.Value.jmp && self.occupyTile != new IntVector2(-1,-1) &&
                        (self.room.GetTile(self.occupyTile) == null || !self.room.GetTile(self.occupyTile).AnyBeam))
                            self.vars().jumpholdtime++;
                        else
                            self.vars().jumpholdtime = 0;
                        // At exactly 20 frames, a non-Elite scavenger plays the jump sound and
                        // chunk 1 gets 4 px per frame upward.
                        if (self.vars().jumpholdtime == 20 && !self.Elite)
                        {
                            self.room.PlaySound(SoundID.Slugcat_Normal_Jump, self.mainBodyChunk, false, 2f, 1f);
                            self.bodyChunks[1].vel.y += 4f;
                        }
                    }
                    else
                        self.vars().jumpholdtime = 0;
                }
                // An active Jumping animation is updated here.
                if (self.animation != null && self.animation.id == DLCSharedEnums.ScavengerAnimationID.Jumping)
                {
                    self.JumpingUpdate();
                }
            }
            else
            {
                orig(self);
            }
        }

        /// <summary>
        /// Starts a jump for a controlled scavenger, ignoring the given JumpFinder and jumpTime. It
        /// needs an occupied tile and no cooldown. It records the aim direction and chunk 0's
        /// position as the start, then begins a wind-up of 30 frames for Elite and 6 otherwise.
        /// </summary>
        public static void ScavInitiateJump(On.Scavenger.orig_InitiateJump orig, Scavenger self, Scavenger.JumpFinder jump, int jumpTime)
        {
            if (Main.isParasiteControlled(self))
            {
                if (self.occupyTile == new IntVector2(-1, -1) || self.vars().jumpcooldown > 0) return;

                self.vars().jumpdir = self.vars().aim.normalized;
                self.vars().jumpstartpos = self.bodyChunks[0].pos;

                self.animation = new Scavenger.PrepareToJumpAnimation(self, self.Elite ? 30 : 6);
            }
            else
            {
                orig(self, jump, jumpTime);
            }
        }

        /// <summary>
        /// Runs the jump wind-up for a controlled scavenger. A non-Elite scavenger launches on the
        /// first frame, and the animation ends there. An Elite one crouches back at its start
        /// position and calls Jump near the end of the wind-up; it cancels if unconscious or more
        /// than 50 px from the start tile's middle.
        /// </summary>
        public static void ScavPrepareToJumpUpdate(On.Scavenger.PrepareToJumpAnimation.orig_Update orig, Scavenger.PrepareToJumpAnimation self)
        {
            if (Main.isParasiteControlled(self.scavenger))
            {
                if (!self.scavenger.Elite)
                {
                    if(self.age == 0)
                    {
                        // In open space, a long jump is (last input x × 17, 7) and a normal jump
                        // is (input x × 2, 11). In a narrow space the input without diagonals is
                        // scaled to (x × 10, y × 14). Vertical speed is zeroed first, and chunk 1
                        // gets 1.2 times the impulse.
                        Vector2 jumpV = !self.scavenger.room.aimap.getAItile(self.scavenger.occupyTile).narrowSpace ?
                            (self.scavenger.vars().longjump ? new Vector2(self.scavenger.vars().lastinputxdir * 17f, 7f) : new Vector2(self.scavenger.inputWithDiagonals.Value.x * 2f , 11f))
                            :
                            new Vector2(self.scavenger.inputWithoutDiagonals.Value.x, self.scavenger.inputWithoutDiagonals.Value.y * 1.4f) * 10f;
                        self.scavenger.bodyChunks[0].vel.y = 0f;
                        self.scavenger.bodyChunks[1].vel.y = 0f;
                        self.scavenger.bodyChunks[0].vel += jumpV;
                        self.scavenger.bodyChunks[1].vel += jumpV*1.2f;
                        // On a beam the horizontal speed is replaced with input x × 8 for chunk 0
                        // and × 9 for chunk 1 on a vertical beam, or × 6 and × 7 on a horizontal
                        // one.
                        if (self.scavenger.room.GetTile(self.scavenger.occupyTile).AnyBeam)
                        {
                            self.scavenger.bodyChunks[0].vel.x = self.scavenger.inputWithDiagonals.Value.x * (self.scavenger.room.GetTile(self.scavenger.occupyTile).verticalBeam ? 8f : 6f);
                            self.scavenger.bodyChunks[1].vel.x = self.scavenger.inputWithDiagonals.Value.x * (self.scavenger.room.GetTile(self.scavenger.occupyTile).verticalBeam ? 9f : 7f);
                        }
                        self.scavenger.animation = null;
                        // Open ground gives a 30-frame cooldown, which blocks InitiateJump, and 13
                        // frames of cyanlizardJumpLimit; a vertical beam or narrow space gives 5
                        // and 5. While that limit is positive, ScavengerFollowPath returns an
                        // empty connection. ScavengerUpdate counts both down once per frame.
                        self.scavenger.vars().jumpcooldown = !self.scavenger.room.GetTile(self.scavenger.occupyTile).verticalBeam && !self.scavenger.room.aimap.getAItile(self.scavenger.occupyTile).narrowSpace ? 30 : 5;
                        self.scavenger.vars().cyanlizardJumpLimit = !self.scavenger.room.GetTile(self.scavenger.occupyTile).verticalBeam && !self.scavenger.room.aimap.getAItile(self.scavenger.occupyTile).narrowSpace ? 13 : 5;
                    }
                }
                self.age++;
                if (self.scavenger.room == null || !self.scavenger.Elite)
                {
                    return;
                }
                // Elite: jumpdir becomes the aim scaled to 40 px, which Jump later uses both as
                // the launch offset and as the speed.
                self.scavenger.vars().jumpdir = self.scavenger.vars().aim.normalized * 40;
                if (self.scavenger.Consious && Custom.DistLess(self.scavenger.bodyChunks[0].pos, self.scavenger.room.MiddleOfTile(self.scavenger.vars().jumpstartpos), 50f))
                {
                    self.scavenger.bodyChunks[0].vel *= 0.5f;
                    // Chunk 0 is eased 20% toward a point behind the start tile's middle that
                    // moves back half a pixel per frame of age, while chunk 2 is pushed forward
                    // and chunk 1 back along the jump direction.
                    self.scavenger.bodyChunks[0].pos = Vector2.Lerp(self.scavenger.bodyChunks[0].pos, self.scavenger.room.MiddleOfTile(self.scavenger.vars().jumpstartpos)-self.scavenger.vars().jumpdir.normalized*self.age*0.5f, 0.2f);
                    self.scavenger.bodyChunks[2].vel += self.scavenger.vars().jumpdir.normalized * 1.5f;
                    self.scavenger.bodyChunks[1].vel -= self.scavenger.vars().jumpdir.normalized * 2f;
                    self.cycleTime++;
                    // Chunk 1 wobbles sideways with a sine of cycleTime, whose size grows with age
                    // over the animation length up to 10 px.
                    self.scavenger.bodyChunks[1].pos += Custom.PerpendicularVector(Custom.DirVec(self.scavenger.bodyChunks[0].pos, self.scavenger.bodyChunks[1].pos)) * Mathf.Sin(self.cycleTime) * ((float)self.age / (float)self.animationLength) * 10f;
                    // With a 30-frame wind-up, the jump fires once age exceeds 25.
                    if (self.age > self.animationLength - 5)
                    {
                        self.scavenger.Jump();
                        self.scavenger.animation = null;
                    }
                }
                else
                {
                    self.cancelAnimation = true;
                }
            }
            else
                orig(self);
        }
        /// <summary>
        /// Launches a controlled scavenger along vars().jumpdir from vars().jumpstartpos, in place
        /// of orig. Movement state is cleared first, so Act starts over in Run mode.
        /// </summary>
        public static void ScavJump(On.Scavenger.orig_Jump orig, Scavenger self)
        {
            if (Main.isParasiteControlled(self))
            {
                self.movMode = Scavenger.MovementMode.Run;
                self.moveModeChangeCounter = 0;
                self.drop = false;
                self.swingPos = null;
                self.nextSwingPos = null;
                self.climbingUpComing = false;
                self.commitToMoveCounter = 0;
                Vector2 startPos = self.room.MiddleOfTile(self.vars().jumpstartpos);
                for (int i = 0; i < self.bodyChunks.Length; i++)
                {
                    // With a lerp factor of 1 each chunk is placed exactly: chunk 0 8 px ahead of
                    // the start tile's middle along the jump, chunk 1 on it, and chunk 2 8 px
                    // behind.
                    self.bodyChunks[i].pos = Vector2.Lerp(self.bodyChunks[i].pos, startPos + self.vars().jumpdir.normalized * (float)(1 - i) * 8f, 1f);
                }
                // All chunks are then shifted so chunk 0 sits one jumpdir ahead of the start.
                // Speed is jumpdir with x clamped to ±22 and y capped at 17. With the 40 px
                // jumpdir from the Elite wind-up, aiming straight up gives (0, 17) and straight
                // right gives (22, 0).
                Vector2 b = startPos + self.vars().jumpdir - self.bodyChunks[0].pos;
                for (int j = 0; j < self.bodyChunks.Length; j++)
                {
                    self.bodyChunks[j].pos += b;
                    self.bodyChunks[j].vel = new Vector2(Mathf.Clamp(self.vars().jumpdir.x, -22f, 22f), Mathf.Min(self.vars().jumpdir.y, 17f));
                }
                self.jumpCounter = 0;
                self.addDelay = 20;
                self.spin = 0;
            }
            else
            {
                orig(self);
            }
        }

        /// <summary>
        /// Reduces damage to chunk index 2 of a controlled scavenger before orig applies it: halved
        /// for a King, and a tenth otherwise, e.g. 1.0 becomes 0.1. Every other hit passes through
        /// unchanged.
        /// </summary>
        public static void ScavViolence(On.Scavenger.orig_Violence orig, Scavenger self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus)
        {
            if (Main.isParasiteControlled(self) && hitChunk.index == 2)
            {
                if (self.King)
                    damage /= 2f;
                else
                    damage /= 10f;
            }
            orig(self, source, directionAndMomentum, hitChunk, hitAppendage, type, damage, stunBonus);
        }

        /// <summary>
        /// Moves an item between grasps for a controlled scavenger, in place of orig. The item is
        /// first put into the right graphics container (when graphics exist), then the old grasp is
        /// released and the item grabbed into the new one. The grab uses dominance 0.5, sets
        /// overrideEquallyDominant, and is pacifying for everything except players.
        /// </summary>
        public static void ScavMoveItemBetweenGrasps(On.Scavenger.orig_MoveItemBetweenGrasps orig, Scavenger self, PhysicalObject obj, int fromGrasp, int toGrasp)
        {
            if (!Main.isParasiteControlled(self.abstractCreature))
            {
                orig(self, obj, fromGrasp, toGrasp);
            }
            else
            {
                if (self.graphicsModule != null)
                {
                    self.PlacedGrabbedObjectInCorrectContainer(obj, toGrasp);
                }
                if (fromGrasp > -1)
                {
                    self.ReleaseGrasp(fromGrasp);
                }
                self.Grab(obj, toGrasp, 0, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 0.5f, true, !(obj is Player));
            }
        }

        /// <summary>
        /// For scavengers that are not controlled, simulatePlayerInRoom runs before orig and
        /// simulatePlayerReset runs after it. The reset also runs if orig throws a SystemException,
        /// which is logged and rethrown. When a player was simulated, the first visible
        /// parasitizing player whose controlled creature this scavenger knows, and wants to reveal,
        /// makes it start a RevealingParasite animation toward that creature.
        /// </summary>
        public static void ScavengerAIUpdate(On.ScavengerAI.orig_Update orig, ScavengerAI self)
        {
            bool simulatedPlayer = !Main.isParasiteControlled(self.scavenger) && Extensions.simulatePlayerInRoom(self, true);
            try
            {
                orig(self);
            }
            catch (SystemException e)
            {
                Extensions.simulatePlayerReset(self, simulatedPlayer);
                CustomLog("Exception? " + e);
                throw;
            }
            if (simulatedPlayer)
            {
                for (int i = 0; i < self.tracker.CreaturesCount; i++)
                {
                    Player player;
                    if (self.tracker.GetRep(i).VisualContact && self.tracker.GetRep(i).representedCreature.realizedCreature != null && (player = (self.tracker.GetRep(i).representedCreature.realizedCreature as Player)) != null && isParasitizing(player) && self.scavenger.vars().KnowsItsParasite(player.vars().controlling))
                    {
                        if (self.scavenger.WantsToRevealParasite(player.vars().ctrledreal))
                        {
                            self.scavenger.animation = new RevealingParasite(self.scavenger, self.tracker.RepresentationForCreature(player.vars().controlling, true), self.scavenger.room.MiddleOfTile(self.tracker.RepresentationForCreature(player.vars().controlling, true).BestGuessForPosition()));
                            CustomLog(self.scavenger + " Revealing Parasite");
                            break;
                        }
                    }
                }
            }
            // The reset runs on the normal path too, with false when nothing was simulated.
            self.simulatePlayerReset(simulatedPlayer);
        }

        /// <summary>
        /// A communication gesture that points at a known parasite-controlled creature and then
        /// waves, calling ParasiticGestureReveal each frame after the first 40. It registers itself
        /// as the communication module's playing animation, and lasts 90 frames.
        /// </summary>
        public class RevealingParasite : Scavenger.CommunicationAnimation
        {
            public RevealingParasite(Scavenger scavenger, Tracker.CreatureRepresentation creatureRep, Vector2 point) : base(scavenger, creatureRep, point, Main.alertForParasite)
            {
                this.scavenger.AI.communicationModule.playingAnim = this;
            }

            public override void Update()
            {
                base.Update();

                // cycle advances by Lerp(0.5, 1.5, sqrt(energy × agitation)) / 20 per frame, i.e.
                // 0.025 to 0.075, and drives the wave in GestureArmPos.
                this.cycle += UnityEngine.Mathf.Lerp(0.5f, 1.5f, UnityEngine.Mathf.Pow(scavenger.abstractCreature.personality.energy * scavenger.AI.agitation, 0.5f)) / 20f;
                // From frame 41 to the end, the reveal is repeated every frame while the target's
                // creature is realized.
                if (this.age > 40 && this.creatureRep.representedCreature.realizedCreature != null)
                    this.scavenger.vars().ParasiticGestureReveal(scavenger, this.creatureRep.representedCreature.realizedCreature, scavenger.room);
            }

            public override bool Continue
            {
                get
                {
                    return this.age < 90;
                }
            }

            public override UnityEngine.Vector2 GestureArmPos()
            {
                // For the first 20 frames the arm points 50 px toward the target's best-guess
                // position. Afterwards it waves 60 px above the body, swinging up to 28 px
                // sideways with sin(7.8512387 × cycle).
                return this.scavenger.mainBodyChunk.pos + ((this.age < 20) ? (Custom.DirVec(this.scavenger.mainBodyChunk.pos, this.scavenger.room.MiddleOfTile(this.creatureRep.BestGuessForPosition())) * 50f) :
                    new Vector2(Mathf.Sin(7.8512387f * this.cycle) * 28f, 60f));
            }

            /// <summary>
            /// Phase of the wave, starting at 0 and advanced only by Update.
            /// </summary>
            public float cycle;
        }

        /// <summary>
        /// A controlled scavenger ignores every creature, and any scavenger ignores a
        /// parasite-controlled creature it knows about. Otherwise, seeing a parasitizing creature
        /// whose controlled creature is known refreshes that memory by ID, and then orig decides
        /// the relationship.
        /// </summary>
        public static CreatureTemplate.Relationship ScavengerOverrideDynamicRelationship(On.ScavengerAI.orig_IUseARelationshipTracker_UpdateDynamicRelationship orig, ScavengerAI self, RelationshipTracker.DynamicRelationship dRelation)
        {
            if (Main.isParasiteControlled(self.creature) || (dRelation.trackerRep.representedCreature != null && Main.isParasiteControlled(dRelation.trackerRep.representedCreature) && self.scavenger.vars().KnowsItsParasite(dRelation.trackerRep.representedCreature)))
            {
                return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0f);
            }
            else
            {
                if(Main.isParasitizing(dRelation.trackerRep.representedCreature) && self.scavenger.vars().KnowsItsParasite(dRelation.trackerRep.representedCreature.vars().controlling) && dRelation.trackerRep.VisualContact) self.scavenger.vars().RefreshThisParasiticCreature(dRelation.trackerRep.representedCreature.vars().controlling.ID);
                return orig(self, dRelation);
            }
        }

        public static void ScavengerSocialEvent(On.ScavengerAI.orig_SocialEvent orig, ScavengerAI self, SocialEventRecognizer.EventID ID, Creature subjectCrit, Creature objectCrit, PhysicalObject involvedItem)
        {
            // The original social event handler runs unless the subject is parasitizing and not
            // yet known to this scavenger. Every event is logged, so a null subjectCrit would
            // throw here.
            if (!Main.isParasitizing(subjectCrit.abstractCreature) || self.creature.vars().KnowsItsParasite(subjectCrit.abstractCreature)) orig(self, ID, subjectCrit, objectCrit, involvedItem);
            Main.CustomLog(ID);
            Main.CustomLog(subjectCrit);
        }
        /// <summary>
        /// Per-frame setup for a controlled scavenger before orig: dodge and block skills at 1,
        /// jump input and its timers, slowly rising aggression, stuck weapons returned to the hand,
        /// escape from a pacifying grab, and sideways control in zero gravity. orig runs for every
        /// scavenger.
        /// </summary>
        public static void ScavengerUpdate(On.Scavenger.orig_Update orig, Scavenger self, bool eu)
        {
            bool wormgrassTilesIgnored = self.abstractCreature.creatureTemplate.wormgrassTilesIgnored;
            if (Main.isParasiteControlled(self.abstractCreature))
            {
                // This flag is set on the template object, which other creatures share, so it is
                // set back after this scavenger's own update.
                self.abstractCreature.creatureTemplate.wormgrassTilesIgnored = true;
                // The dodge formulas in ScavengerFlyingWeapon depend on these skill values being
                // 1.
                self.dodgeSkill = 1f;
                self.blockingSkill = 1f;
                // Non-Elite jump input is handled first; the cooldown and cyanlizardJumpLimit set
                // by ScavPrepareToJumpUpdate are then counted down once per frame.
                if (!self.Elite)
                    self.JumpLogicUpdate();
                if (self.vars().jumpcooldown > 0)
                    self.vars().jumpcooldown--;
                if (self.vars().cyanlizardJumpLimit > 0)
                    self.vars().cyanlizardJumpLimit--;
                // Aggression creeps up by 0.00025 per frame until it reaches 0.61; starting from
                // 0, that takes about 2440 frames.
                if (self.abstractCreature.personality.aggression < 0.61f)
                {
                    self.abstractCreature.personality.aggression += 0.00025f;
                }
                // A weapon in grasp 0 that is left in a stuck mode is set back to Carried.
                if (self.grasps[0] != null && self.grasps[0].grabbed is Weapon && ((self.grasps[0].grabbed as Weapon).mode == Weapon.Mode.StuckInCreature || (self.grasps[0].grabbed as Weapon).mode == Weapon.Mode.StuckInWall))
                {
                    (self.grasps[0].grabbed as Weapon).mode = Weapon.Mode.Carried;
                }
                self.grabbedAttackCounter = 0;
                // While pacifiedGrabTime is under 30 and the scavenger is grabbed, a fresh throw
                // press (held now but not last frame) tries MeleeGetFree against the last
                // pacifying grabber found. When the time equals 30, grasp 0 is released.
                if (self.vars().pacifiedGrabTime < 30 && self.isGrabbed(true))
                {
                    Creature wielder = null;
                    foreach (Creature.Grasp grasp in self.grabbedBy)
                    {
                        if (grasp.pacifying)
                            wielder = grasp.grabber;
                    }
                    if (wielder != null && self.getInput()[0].thrw && !self.getInput()[1].thrw) self.MeleeGetFree(wielder, eu);
                }
                if (self.vars().pacifiedGrabTime == 30) self.ReleaseGrasp(0);

                // In zero gravity with no occupied tile, chunk 1 drifts sideways with input: its
                // speed is damped by 0.97 and 0.43 is added per frame, which on its own levels off
                // near 0.43 / 0.03 ≈ 14.3 px per frame.
                if (self.Consious && self.occupyTile == new IntVector2(-1, -1) && self.EffectiveRoomGravity == 0)
                {
                    self.bodyChunks[1].vel.x *= 0.97f;
                    self.bodyChunks[1].vel.x += self.getInput()[0].x * 0.43f;
                }
            }
            orig(self, eu);
            self.abstractCreature.creatureTemplate.wormgrassTilesIgnored = wormgrassTilesIgnored;
        }

        /// <summary>
        /// Positions held objects for a controlled scavenger, in place of orig. Large creatures are
        /// dragged on a 40 px leash from grasp 0, and other grasps drop them unless they are
        /// players. Other items follow the hand positions from the graphics module, or the main
        /// chunk when there is no graphics module.
        /// </summary>
        public static void ScavGraphicsModuleUpdated(On.Scavenger.orig_GraphicsModuleUpdated orig, Scavenger self, bool actuallyViewed, bool eu)
        {
            if (!Main.isParasiteControlled(self))
            {
                orig(self, actuallyViewed, eu);
                return;
            }
            for (int i = 0; i < self.grasps.Length; i++)
            {
                if (self.grasps[i] != null)
                {
                    PhysicalObject item = self.grasps[i].grabbed;
                    // A large creature here is one that is not small and not made edible through
                    // EdibleOverride.
                    if (item is Creature && ( !(item is IPlayerEdible) || !(item as IPlayerEdible).EdibleOverride() ) && !(item as Creature).Template.smallCreature)
                    {
                        self.swingArm = 0;
                        if (i != 0 && !(item is Player))
                        {
                            self.grasps[i].Release();
                        }
                        else
                        {
                            float holdDist = 40f;
                            if (!Custom.DistLess(self.mainBodyChunk.pos, item.firstChunk.pos, holdDist))
                            {
                                // Beyond 40 px, both ends are pulled together by mass share.
                                // Example: equal masses give a share of 0.5, so at 60 px the item
                                // moves 10 px toward the body and the body 4.5 px toward the item,
                                // closing 14.5 of the 20 px excess.
                                float itemMassShare = item.firstChunk.mass / (item.firstChunk.mass + self.mainBodyChunk.mass);
                                Vector2 a = Custom.DirVec(item.firstChunk.pos, self.mainBodyChunk.pos);
                                float dist = Vector2.Distance(item.firstChunk.pos, self.mainBodyChunk.pos);
                                item.firstChunk.pos -= (holdDist - dist) * a * (1f - itemMassShare);
                                item.firstChunk.vel -= (holdDist - dist) * a * (1f - itemMassShare);
                                self.mainBodyChunk.pos += (holdDist - dist) * a * itemMassShare * 0.45f;
                                self.mainBodyChunk.vel += (holdDist - dist) * a * itemMassShare * 0.45f;
                            }
                            // The hands are drawn dangling at the carried creature, both hands for
                            // creatures other than players and only hand 1 for a player.
                            if (self.graphicsModule != null)
                            {
                                (self.graphicsModule as ScavengerGraphics).hands[1].pos = item.firstChunk.pos;
                                (self.graphicsModule as ScavengerGraphics).hands[1].mode = Limb.Mode.Dangle;
                                if (!(item is Player))
                                {
                                    (self.graphicsModule as ScavengerGraphics).hands[0].pos = item.firstChunk.pos;
                                    (self.graphicsModule as ScavengerGraphics).hands[0].mode = Limb.Mode.Dangle;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (self.graphicsModule == null)
                        {
                            // Without graphics, items sit on the main chunk with zero speed.
                            item.firstChunk.MoveFromOutsideMyUpdate(eu, self.mainBodyChunk.pos);
                            item.firstChunk.vel *= 0f;
                        }
                        else
                        {
                            ScavengerGraphics scavengerGraphics = self.graphicsModule as ScavengerGraphics;
                            Vector2 handPos = scavengerGraphics.ItemPosition(i);
                            BodyChunk firstChunk = item.firstChunk;
                            // Spears and anything in grasp 0 are fixed to their hand position.
                            // Other items are sprung to 5 px from it, e.g. one at 10 px is pulled
                            // 5 px back in.
                            if (item is Spear || i == 0)
                            {
                                firstChunk.MoveFromOutsideMyUpdate(eu, handPos);
                                firstChunk.vel *= 0f;
                            }
                            else
                            {
                                firstChunk.vel += Custom.DirVec(handPos, firstChunk.pos) * (5f - Vector2.Distance(handPos, firstChunk.pos));
                                firstChunk.pos += Custom.DirVec(handPos, firstChunk.pos) * (5f - Vector2.Distance(handPos, firstChunk.pos));
                            }
                            // Weapons are turned to the direction the graphics give for that hand.
                            if (item is Weapon)
                            {
                                (item as Weapon).setRotation = new Vector2?(scavengerGraphics.ItemDirection(i));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Throw decision for a controlled scavenger, in place of orig, called from
        /// ScavengerControlledBehavior. It computes an aim point with lead and drop allowance,
        /// checks the angle, and weighs willingness against reluctance. With no charge running it
        /// may start a ThrowChargeAnimation. With a charge or Jumping animation running, only a
        /// safari-controlled scavenger throws here, along vars().aim, once charged long enough.
        /// </summary>
        public static void ScavengerTryThrow(On.Scavenger.orig_TryThrow_BodyChunk_ViolenceType_Nullable1 orig, Scavenger self, BodyChunk aimChunk, ScavengerAI.ViolenceType violenceType, Vector2? aimPosition)
        {
            if (!Main.isParasiteControlled(self.abstractCreature))
            {
                orig(self, aimChunk, violenceType, aimPosition);
                return;
            }
            float minChunkHorizontal = self.Elite ? 0f : 0.75f;
            // Stops here if grasp 0 is empty, a throw is already running, or the target chunk's
            // direction is less than 75% horizontal without safari control. Elite scavengers have
            // no angle limit at this point.
            if (self.grasps[0] == null || self.animation != null && self.animation.id == Scavenger.ScavengerAnimation.ID.Throw || aimChunk != null && Mathf.Abs(Custom.DirVec(self.mainBodyChunk.pos, aimChunk.pos).x) < minChunkHorizontal && !self.safariControlled)
            {
                return;
            }
            bool isSpear = self.grasps[0].grabbed is Spear;
            bool aimAbove = self.AI.RealWeapon(self.grasps[0].grabbed) && violenceType != ScavengerAI.ViolenceType.Lethal && violenceType != ScavengerAI.ViolenceType.ForFun;
            if (self.safariControlled)
            {
                // Under safari control, aimPosition becomes the input direction scaled by 20000,
                // and aiming above is turned off.
                aimPosition = new Vector2?(new Vector2(self.inputWithDiagonals.Value.x, self.inputWithDiagonals.Value.y) * 20000f);
                aimAbove = false;
            }
            Vector2 aimPoint = Vector2.zero;
            if (aimChunk != null)
            {
                aimPoint = aimChunk.pos;
                // Lead on a target chunk: its last-frame offset (lastPos - pos) × distance × 0.02
                // to 0.04. Example: 300 px away with lastPos - pos = (-2, 0) and a factor of 0.03
                // gives an offset of (-18, 0).
                aimPoint += (aimChunk.lastPos - aimChunk.pos) * Vector2.Distance(self.mainBodyChunk.pos, aimPoint) * (0.02f + 0.02f * UnityEngine.Random.value);
            }
            else if (aimPosition != null)
            {
                aimPoint = aimPosition.Value;
            }
            float dropExponent = self.Elite ? 1f : 1.5f;
            float dropScale = self.Elite ? 0.35f : 0.05f;
            // Beyond 200 px the aim is raised by distance^exponent × scale × a random factor: 0.08
            // to 0.18 for spears, 0.15 to 0.35 otherwise. For a spear at 400 px, non-Elite gives
            // 400^1.5 × 0.05 = 400, so 32 to 72 px; Elite gives 400 × 0.35 = 140, so 11.2 to 25.2
            // px.
            if (!Custom.DistLess(self.mainBodyChunk.pos, aimPoint, 200f))
            {
                aimPoint.y += Mathf.Pow(Vector2.Distance(self.mainBodyChunk.pos, aimPoint), dropExponent) * dropScale * (isSpear ? (0.08f + UnityEngine.Random.value * 0.1f) : (0.15f + UnityEngine.Random.value * 0.2f));
            }
            if (aimChunk != null)
            {
                if (aimAbove)
                {
                    // Aiming above a target adds 50 px, growing beyond 400 px (100 at 800 px), and
                    // never less than 50 px over the top of any of the target's chunks.
                    aimPoint.y += 50f * Mathf.Max(1f, Vector2.Distance(self.mainBodyChunk.pos, aimChunk.pos) / 400f);
                    for (int i = 0; i < aimChunk.owner.bodyChunks.Length; i++)
                    {
                        aimPoint.y = Mathf.Max(aimPoint.y, aimChunk.owner.bodyChunks[i].pos.y + aimChunk.owner.bodyChunks[i].rad + 50f);
                    }
                }
                else
                {
                    // Otherwise, if terrain lies between the target and the aim point, the aim
                    // moves 90% of the way back to where the ray hits.
                    Vector2? hit = SharedPhysics.ExactTerrainRayTracePos(self.room, aimChunk.pos, aimPoint);
                    if (hit != null)
                    {
                        aimPoint = Vector2.Lerp(hit.Value, aimPoint, 0.1f);
                    }
                }
            }
            // The aim must be at least 95% horizontal; for Elite the limit eases to 90% as
            // distance grows from 150 to 600 px. Under safari control a steeper aim is flattened
            // to the body's height rather than refused.
            float minHorizontal = 0.95f;
            if (self.Elite)
            {
                minHorizontal = 0.95f - Mathf.InverseLerp(150f, 600f, Vector2.Distance(self.mainBodyChunk.pos, aimPoint)) * 0.05f;
            }
            if (self.safariControlled)
            {
                if (Mathf.Abs(Custom.DirVec(self.mainBodyChunk.pos, aimPoint).x) < minHorizontal)
                {
                    aimPoint.y = self.mainBodyChunk.pos.y;
                }
            }
            else if (Mathf.Abs(Custom.DirVec(self.mainBodyChunk.pos, aimPoint).x) < minHorizontal || !self.room.VisualContact(self.mainBodyChunk.pos, aimPoint))
            {
                return;
            }
            Vector2 targetMotion = Vector2.zero;
            if (aimChunk != null)
            {
                targetMotion = aimChunk.lastPos - aimChunk.pos;
            }
            // The target's motion is kept mostly vertical, with x at 10%, except for a warning
            // throw with a spear.
            if (violenceType != ScavengerAI.ViolenceType.Warning || !isSpear)
            {
                targetMotion.x *= 0.1f;
            }
            // Distance band for reluctance: 200 to 900 px (400 to 1800 for Elite), with the point
            // in the band picked by aggression or bravery. maxHeightDiff is 40 px, rising for
            // Elite to 100 px at 600 px.
            float num5 = 200f;
            float num6 = 900f;
            float maxHeightDiff = 40f;
            if (self.Elite)
            {
                num5 = 400f;
                num6 = 1800f;
                maxHeightDiff = 40f + Mathf.InverseLerp(150f, 600f, Vector2.Distance(self.mainBodyChunk.pos, aimPoint)) * 60f;
            }
            float reluctance;
            if (aimAbove)
            {
                // Reluctance grows with target speed and with how far the aim lies past the band
                // point, using at least 20 (aiming above) or 10 (direct) for that distance. A
                // direct throw at a target 40 to 120 px away (240 for Elite) and within
                // maxHeightDiff in height has no reluctance.
                reluctance = targetMotion.magnitude * Mathf.Max(20f, Vector2.Distance(self.mainBodyChunk.pos, aimPoint) - Mathf.Lerp(num5, num6, self.abstractCreature.personality.aggression)) * 0.05f;
            }
            else
            {
                Vector2 a = Vector2.zero;
                if (aimChunk != null)
                {
                    a = aimChunk.pos;
                }
                else if (aimPosition != null)
                {
                    a = aimPosition.Value;
                }
                reluctance = targetMotion.magnitude * Mathf.Max(10f, Vector2.Distance(self.mainBodyChunk.pos, aimPoint) - Mathf.Lerp(num5, num6, self.abstractCreature.personality.bravery)) * 0.1f;
                if (Vector2.Distance(self.mainBodyChunk.pos, a) < ((!self.Elite) ? 120f : 240f) && Vector2.Distance(self.mainBodyChunk.pos, a) > 40f && Mathf.Abs(self.mainBodyChunk.pos.y - a.y) < maxHeightDiff)
                {
                    reluctance = 0f;
                }
            }
            float willingness = 0f;
            int realWeapons = 0;
            // Willingness starts as the sum of WeaponScore over every held item. A rock in grasp 0
            // gets ×4 + 20 unless the throw is a warning; a real weapon in grasp 0 with fewer than
            // two real weapons held is scaled by 0.2 + 0.8 × aggression.
            for (int j = 0; j < self.grasps.Length; j++)
            {
                if (self.grasps[j] != null)
                {
                    willingness += self.AI.WeaponScore(self.grasps[j].grabbed, false, false);
                    if (self.AI.RealWeapon(self.grasps[j].grabbed))
                    {
                        realWeapons++;
                    }
                }
            }
            if (self.grasps[0].grabbed is Rock && violenceType != ScavengerAI.ViolenceType.Warning)
            {
                willingness *= 4f;
                willingness += 20f;
            }
            else if (self.AI.RealWeapon(self.grasps[0].grabbed) && realWeapons < 2)
            {
                willingness *= 0.2f + 0.8f * self.abstractCreature.personality.aggression;
            }
            willingness *= 1f + self.AI.agitation;
            willingness *= 1f + self.abstractCreature.personality.aggression * 2f;
            // Agitation and aggression raise willingness. The same Screen value of health and 1 -
            // agitation multiplies reluctance, and maps willingness from ×10 at 0 down to ×1 at 1.
            reluctance *= Custom.Screen((self.State as HealthState).health, 1f - self.AI.agitation);
            willingness *= Custom.LerpMap(Custom.Screen((self.State as HealthState).health, 1f - self.AI.agitation), 0f, 1f, 10f, 1f);
            // Already charging or jumping: the charge's target and aim are refreshed, and a
            // discontinue value below 30 is reset to 0. The cast gives null during a Jumping
            // animation, which skips those updates.
            if (self.animation != null && (self.animation.id == Scavenger.ScavengerAnimation.ID.ThrowCharge || self.animation.id == DLCSharedEnums.ScavengerAnimationID.Jumping))
            {
                Scavenger.ThrowChargeAnimation throwChargeAnimation = self.animation as Scavenger.ThrowChargeAnimation;
                if (throwChargeAnimation != null)
                {
                    if (aimChunk != null && aimChunk != throwChargeAnimation.target)
                    {
                        throwChargeAnimation.target = aimChunk;
                    }
                    if (aimPosition != null)
                    {
                        throwChargeAnimation.aimTarget = aimPosition;
                    }
                    if (throwChargeAnimation.discontinue < 30)
                    {
                        throwChargeAnimation.discontinue = 0;
                    }
                }
                if (aimAbove)
                {
                    // Aiming above pushes the aim 400 px further, stopping at terrain.
                    aimPoint += Custom.DirVec(self.mainBodyChunk.pos, aimPoint) * 400f;
                    Vector2? hit = SharedPhysics.ExactTerrainRayTracePos(self.room, self.mainBodyChunk.pos, aimPoint);
                    if (hit != null)
                    {
                        aimPoint = hit.Value;
                    }
                }
                // The charge is ready once age passes Lerp(base, 2, max(aggression, 1 -
                // health)^0.93), where base is 10 for rocks, 20 for Elite and 40 otherwise.
                // Example: aggression 0.5 at full health gives about 40 - 38 × 0.525 ≈ 20 frames.
                // During a Jumping animation it is always ready.
                bool chargeReady = self.animation.age > UnityEngine.Mathf.Lerp((self.grasps[0].grabbed is Rock) ? 10 : (self.Elite ? 20 : 40), 2f, Mathf.Pow(Mathf.Max(self.abstractCreature.personality.aggression, 1f - (self.abstractCreature.state as HealthState).health), 0.93f));
                if( self.animation.id == DLCSharedEnums.ScavengerAnimationID.Jumping)
                {
                    chargeReady = true; //Fast throwing
                }
                if (self.safariControlled && chargeReady)
                {
                    // The throw direction comes from vars().aim alone, not from the aim point
                    // worked out above. A throw at a tracked creature's chunk is counted in that
                    // creature's track state.
                    aimPoint = self.vars().aim.normalized;
                    self.Throw(Custom.DirVec(self.mainBodyChunk.pos, aimPoint + self.mainBodyChunk.pos));
                    if (aimChunk != null)
                    {
                        Tracker.CreatureRepresentation creatureRepresentation = self.AI.tracker.RepresentationForObject(aimChunk.owner, false);
                        if (creatureRepresentation != null)
                        {
                            (creatureRepresentation.dynamicRelationship.state as ScavengerAI.ScavengerTrackState).throwsTowardsThisCreature++;
                        }
                    }
                }
                return;
            }
            else
            {
                // Starting a charge needs willingness of at least half the reluctance, except
                // under safari control; the actual throw happens on a later call while the charge
                // runs.
                if (willingness < reluctance / 2f && !self.safariControlled)
                {
                    return;
                }
                self.animation = new Scavenger.ThrowChargeAnimation(self, aimChunk);
                (self.animation as Scavenger.ThrowChargeAnimation).aimTarget = aimPosition;
                return;
            }
        }

        /// <summary>
        /// Throws whatever is in grasp 0 along throwDir for a controlled scavenger, in place of
        /// orig, and then releases it. Weapons go through Thrown and get a minimum speed; other
        /// items are placed ahead and sent at 20 px per frame.
        /// </summary>
        public static void ScavengerThrow(On.Scavenger.orig_Throw orig, Scavenger self, Vector2 throwDir)
        {
            if (!Main.isParasiteControlled(self.abstractCreature))
            {
                orig(self, throwDir);
                return;
            }
            self.animation = new Scavenger.ThrowAnimation(self, self.grasps[0].grabbed, Mathf.Sign(throwDir.x));
            // reflexBuildUp moves halfway to 1 with each throw.
            self.reflexBuildUp = Mathf.Lerp(self.reflexBuildUp, 1f, 0.5f);
            // Weapons start 50 px ahead along throwDir, with the direction reduced to -1, 0 or 1
            // on each axis, and a force of 0.75 for Elite, 0.35 with MSC, and 1.3 otherwise.
            if (self.grasps[0].grabbed is Weapon)
            {
                (self.grasps[0].grabbed as Weapon).Thrown(self, self.mainBodyChunk.pos + throwDir * 50f, new Vector2?(self.mainBodyChunk.pos - throwDir * 5f), new IntVector2((throwDir.x != 0 ? ((throwDir.x < 0) ? -1 : 1) : 0), (throwDir.y != 0 ? ((throwDir.y < 0) ? -1 : 1) : 0)), self.Elite ? 0.75f : ModManager.MSC ? 0.35f : 1.3f, self.evenUpdate);
                // Weapon speed is at least 20 px per frame, otherwise exitThrownModeSpeed plus 5;
                // a non-Elite spear with MSC gets exitThrownModeSpeed without the 5.
                if (ModManager.MSC && self.grasps[0].grabbed is Spear)
                {
                    if (self.Elite)
                    {
                        self.grasps[0].grabbed.firstChunk.vel = throwDir * Mathf.Max(20f, (self.grasps[0].grabbed as Weapon).exitThrownModeSpeed + 5f);
                    }
                    else
                    {
                        self.grasps[0].grabbed.firstChunk.vel = throwDir * Mathf.Max(20f, (self.grasps[0].grabbed as Weapon).exitThrownModeSpeed);
                    }
                }
                else
                {
                    self.grasps[0].grabbed.firstChunk.vel = throwDir * Mathf.Max(20f, (self.grasps[0].grabbed as Weapon).exitThrownModeSpeed + 5f);
                }
            }
            else
            {
                // A single-chunk item is first moved halfway toward the point 50 px ahead.
                // Jellyfish and fire eggs are also told they were tossed.
                if (self.grasps[0].grabbed.bodyChunks.Length == 1)
                {
                    self.grasps[0].grabbed.firstChunk.pos = Vector2.Lerp(self.grasps[0].grabbed.firstChunk.pos, self.mainBodyChunk.pos + throwDir * 50f, 0.5f);
                }
                self.grasps[0].grabbed.firstChunk.vel = throwDir * 20f;
                if (self.grasps[0].grabbed is JellyFish)
                {
                    (self.grasps[0].grabbed as JellyFish).Tossed(self);
                }
                if (ModManager.MSC && self.grasps[0].grabbed is FireEgg)
                {
                    (self.grasps[0].grabbed as FireEgg).Tossed(self);
                }
            }
            // Grasp 0 is released whatever was thrown.
            self.ReleaseGrasp(0);
        }

    }
}
