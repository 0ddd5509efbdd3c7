/*
 * Hooks for vultures, king vultures and Miros vultures. When Main.isParasiteControlled reports a
 * vulture as parasite-controlled, they take over its movement, neck, snapping, tusks, wings,
 * carrying, damage and relationships; otherwise they pass the call to orig, sometimes with small
 * changes. Per-creature extra state lives in vars() (aim, wing flap values, exposure, mask
 * overrides, timers), and one hook writes what another reads. Main.disallowMirosLaser is raised by
 * VultureViolence around orig and consumed by MirosFireLaser. Main.allowVultureFlight allows one
 * sky-gate crossing for a controlled vulture. Three plain helpers pick random sky access nodes as
 * destinations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hailstorm;
using MoreSlugcats;
using Mono.Cecil.Cil;
using MonoMod.Cil;
using Mono.Cecil;
using MonoMod.RuntimeDetour;
using UnityEngine;
using BepInEx;
using BepInEx.Logging;
using System.Security.Permissions;
using System.Security;
using JollyCoop;
using System.Runtime.CompilerServices;
using RWCustom;
using DressMySlugcat;
using IL;
using Random = UnityEngine.Random;

namespace QuasaRen
{
    static class VultureStuff
    {
        /// <summary>
        /// Collects every sky access node whose room the abstract AI accepts as a roam destination,
        /// that is not an offscreen den and is not the vulture's current room, then returns one at
        /// random. The creature's abstract AI must be a VultureAbstractAI for the cast to give a
        /// usable object. With no candidate the vulture's own position comes back, so callers
        /// always receive a coordinate.
        /// </summary>
        public static WorldCoordinate VultureFindRandomViableRoom(Vulture self)
        {
            List<WorldCoordinate> allowedrooms = new List<WorldCoordinate> { };
            VultureAbstractAI vultureAI = self.abstractCreature.abstractAI as VultureAbstractAI;
            for (int i = 0; i < vultureAI.world.skyAccessNodes.Length; i++)
            {
                // Three tests per node: roam-viable, not a den, not the current room. A room with
                // several sky nodes is added once per node, so rooms with more nodes are
                // proportionally more likely to be picked.
                if (vultureAI.RoomViableRoamDestination(vultureAI.world.skyAccessNodes[i].room) && !self.abstractCreature.world.GetAbstractRoom(vultureAI.world.skyAccessNodes[i].room).offScreenDen && vultureAI.world.skyAccessNodes[i].room != self.abstractCreature.pos.room) allowedrooms.Add(vultureAI.world.skyAccessNodes[i]);
            }
            // An empty list yields the current position, so the chosen destination is simply where
            // the vulture already is.
            if (allowedrooms.Count <= 0) return self.abstractCreature.pos;
            // Random.Range with int bounds excludes the upper bound, so passing Count lets any
            // viable room be picked.
            return allowedrooms[UnityEngine.Random.Range(0, allowedrooms.Count)];
        }
        /// <summary>
        /// Same scan as VultureFindRandomViableRoom, but it keeps only nodes whose room is an
        /// offscreen den. It does not exclude the current room, so a vulture already in a den room
        /// may get that room back.
        /// </summary>
        public static WorldCoordinate VultureFindOffscreenDen(Vulture self)
        {
            List<WorldCoordinate> allowedrooms = new List<WorldCoordinate> { };
            VultureAbstractAI vultureAI = self.abstractCreature.abstractAI as VultureAbstractAI;
            for (int i = 0; i < vultureAI.world.skyAccessNodes.Length; i++)
            {
                if (vultureAI.RoomViableRoamDestination(vultureAI.world.skyAccessNodes[i].room) && self.abstractCreature.world.GetAbstractRoom(vultureAI.world.skyAccessNodes[i].room).offScreenDen) allowedrooms.Add(vultureAI.world.skyAccessNodes[i]);
            }
            if (allowedrooms.Count <= 0) return self.abstractCreature.pos;
            // Same int Random.Range as above: any candidate in the list may be chosen.
            return allowedrooms[UnityEngine.Random.Range(0, allowedrooms.Count)];
        }
        /// <summary>
        /// Two-stage search. First it looks for roam-viable, non-den rooms other than the current
        /// one that hold a Slugcat or SlugNPC abstract creature. If there are none, it takes any
        /// roam-viable sky node in the vulture's own room. If that is empty too, it returns the
        /// current position.
        /// </summary>
        public static WorldCoordinate VultureFindRoomWithPlayers(Vulture self)
        {
            List<WorldCoordinate> allowedrooms = new List<WorldCoordinate> { };
            VultureAbstractAI vultureAI = self.abstractCreature.abstractAI as VultureAbstractAI;
            for (int i = 0; i < vultureAI.world.skyAccessNodes.Length; i++)
            {
                // Player presence is judged with HasCreatureTemplate on the abstract room, for
                // both the base Slugcat template and the MoreSlugcats SlugNPC template.
                if (vultureAI.RoomViableRoamDestination(vultureAI.world.skyAccessNodes[i].room) && !self.abstractCreature.world.GetAbstractRoom(vultureAI.world.skyAccessNodes[i].room).offScreenDen && (self.abstractCreature.world.GetAbstractRoom(vultureAI.world.skyAccessNodes[i].room).HasCreatureTemplate(CreatureTemplate.Type.Slugcat) || self.abstractCreature.world.GetAbstractRoom(vultureAI.world.skyAccessNodes[i].room).HasCreatureTemplate(MoreSlugcatsEnums.CreatureTemplateType.SlugNPC)) && vultureAI.world.skyAccessNodes[i].room != self.abstractCreature.pos.room) allowedrooms.Add(vultureAI.world.skyAccessNodes[i]);
            }
            if (allowedrooms.Count <= 0)
            {
                // The fallback drops the den and player tests and keeps only nodes in the room the
                // vulture is in, so it circles locally.
                for (int i = 0; i < vultureAI.world.skyAccessNodes.Length; i++)
                {
                    if (vultureAI.RoomViableRoamDestination(vultureAI.world.skyAccessNodes[i].room) && vultureAI.world.skyAccessNodes[i].room == self.abstractCreature.pos.room) allowedrooms.Add(vultureAI.world.skyAccessNodes[i]);
                }
                if (allowedrooms.Count <= 0) return self.abstractCreature.pos;
            }
            // Both empty cases returned above, so Count is at least 1 here and any index from 0 to
            // Count-1 can be drawn.
            return allowedrooms[UnityEngine.Random.Range(0, allowedrooms.Count)];
        }
        /// <summary>
        /// For an uncontrolled vulture, a target vulture whose exposure record marks it as exposed
        /// to this vulture is only hurt, never grabbed; every other case goes to orig. For a
        /// controlled vulture the rule is reversed: non-creatures, dead creatures and other
        /// controlled creatures return false (may be grabbed), and any other living creature
        /// returns true (only hurt).
        /// </summary>
        public static bool VultureOnlyHurtDontGrabOverride(On.VultureAI.orig_OnlyHurtDontGrab orig, VultureAI self, PhysicalObject testObj)
        {
            if (!Main.isParasiteControlled(self.vulture))
            {
                // The `as Vulture` test fails for any other object type, so the exposure lookup
                // runs only for vulture targets.
                if ((testObj as Vulture) != null && (testObj as Vulture).vars().exposure.isExposed(self.creature)) return true;
                return orig(self, testObj);
            }
            if (!(testObj is Creature) || (testObj as Creature).dead || Main.isParasiteControlled(testObj as Creature)) return false;
            return true;

        }

        /// <summary>
        /// Adjusts an incoming hit before orig applies it. Vulture-on-vulture hits that involve a
        /// controlled vulture record kill tags and exposure events, and may raise damage. A bite on
        /// the masked head while either side is controlled can glance off, keeping a tenth of the
        /// damage and half of the stun. For a controlled victim, Main.disallowMirosLaser is true
        /// while orig runs, so MirosFireLaser drops a laser request made during the hit.
        /// </summary>
        public static void VultureViolence(On.Vulture.orig_Violence orig, Vulture self, BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, PhysicalObject.Appendage.Pos hitAppendage, Creature.DamageType type, float damage, float stunBonus)
        {
            if (source != null && source.owner is Creature)
            {
                // Only vulture attackers with a vars() record take this branch; other creature
                // attackers go straight to the mask bounce test below.
                if (source.owner is Vulture && (source.owner as Creature).vars() != null)
                {
                    // A controlled attacker is credited with the kill tag, and its exposure
                    // tracker records that it attacked this victim in this room.
                    if (Main.isParasiteControlled((source.owner as Creature).abstractCreature))
                    {
                        self.SetKillTag((source.owner as Vulture).abstractCreature);
                        (source.owner as Vulture).vars().exposure.creatureAttacked(self.room.abstractRoom, self.abstractCreature);
                    }
                    else
                    {
                        // An uncontrolled attacker hitting a controlled vulture deals 37.5% more
                        // damage if it is a king, 17.5% more otherwise. This applies when it
                        // already sees the victim as exposed or its dynamic relationship is
                        // Main.attacks or Main.eats. For example, a 1.0 bite from a king becomes
                        // 1.375.
                        if (Main.isParasiteControlled(self))
                        {
                            if (self.vars().exposure.isExposed((source.owner as Vulture).abstractCreature) || (source.owner as Vulture).AI.DynamicRelationship(self.abstractCreature).type == Main.attacks || (source.owner as Vulture).AI.DynamicRelationship(self.abstractCreature).type == Main.eats) damage *= (source.owner as Vulture).IsKing ? 1.375f : 1.175f;
                            // The victim's exposure tracker records the attack in this room
                            // whether or not the damage was raised.
                            self.vars().exposure.subjectAttacked(self.room.abstractRoom);
                        }
                    }
                }
                // The bounce test needs all of these: a bite, a victim still wearing its mask
                // (VultureState.mask), either side controlled, a given direction and a living
                // victim. source.owner is already known to be a Creature from the enclosing check.
                if (type == Creature.DamageType.Bite && (self.State as Vulture.VultureState).mask && (Main.isParasiteControlled(source.owner as Creature) || Main.isParasiteControlled(self)) && directionAndMomentum.HasValue && !self.dead)
                {
                    // Only head hits qualify, and hitReflected decides from the attacker's facing
                    // direction whether the bite glances off the mask.
                    if (hitChunk == self.Head() && self.hitReflected(((source.owner as Creature).facingDirection())))
                    {
                        Vector2 effectPos = source != null ? Vector2.Lerp(hitChunk.pos, source.pos, 0.5f) : hitChunk.pos;
                        // Effects appear only above 0.1 damage: one flashing orb plus 3 to 12
                        // sparks. For damage 1.5, the count is 3 + (int)min(4.5, 9) = 7 sparks.
                        if (damage > 0.1f)
                        {
                            self.room.AddObject(new StationaryEffect(effectPos, new Color(1f, 1f, 1f), null, StationaryEffect.EffectType.FlashingOrb));
                            for (int k = 0; k < 3 + (int)Mathf.Min(damage * 3f, 9f); k++)
                            {
                                self.room.AddObject(new Spark(effectPos, Custom.RNV() * Random.value * 12f, new Color(1f, 1f, 1f), null, 6, 16));
                            }
                        }
                        if (directionAndMomentum.HasValue)
                        {
                            // The head is nudged 2 units along the normalized hit direction, so
                            // the bounce is felt physically as well as visually.
                            hitChunk.vel += directionAndMomentum.Value.normalized * 2f;
                        }
                        // A glancing bite keeps 10% damage and 50% stun, so 1.5 damage with 30
                        // stun becomes 0.15 and 15. The victim also drops everything it holds.
                        damage *= 0.1f;
                        stunBonus *= 0.5f;
                        self.LoseAllGrasps();
                        self.room.PlaySound(SoundID.Spear_Bounce_Off_Creauture_Shell, hitChunk);
                    }
                }
            }
            // The flag is raised only for a controlled victim, and it is lowered unconditionally
            // after orig, so it never outlasts this call. MirosFireLaser may clear it sooner if a
            // laser request arrives during orig.
            if (Main.isParasiteControlled(self))
            {
                Main.disallowMirosLaser = true;
            }
            orig(self, source, directionAndMomentum, hitChunk, hitAppendage, type, damage, stunBonus);
            Main.disallowMirosLaser = false;
        }
        /// <summary>
        /// For a controlled king vulture, this replaces the per-frame flight of a shot tusk. A
        /// terrain ray and a body-chunk trace over the step are compared, and the nearer hit wins.
        /// A terrain hit sticks the tusk in the wall or bounces it into Dangling. A creature hit
        /// impales it and deals a stab. With no hit the tusk moves forward, bubbles underwater and,
        /// while ShootingOut, drags its wire and ends the shot past shootRange.
        /// </summary>
        public static void VultureKingTusksShootUpdate(On.KingTusks.Tusk.orig_ShootUpdate orig, KingTusks.Tusk self, float speed)
        {
            if (!Main.isParasiteControlled(self.owner.vulture))
            {
                orig(self, speed);
            }
            else
            {
                // In chunkPoints, column 0 is position, 1 is last position and 2 is velocity,
                // matching how KingTusksTuskUpdate integrates them. Copying position into last
                // position and zeroing velocity means this method moves the tusk directly rather
                // than by integration.
                for (int i = 0; i < self.chunkPoints.GetLength(0); i++)
                {
                    self.chunkPoints[i, 1] = self.chunkPoints[i, 0];
                    self.chunkPoints[i, 2] *= 0f;
                }
                // Smoke trails only during the first three frames of the mode. It is emitted at
                // the back point with random spray partly opposite shootDir.
                if (self.owner.smoke != null && self.modeCounter < 3)
                {
                    self.owner.smoke.pos = self.chunkPoints[1, 0];
                    self.owner.smoke.EmitSmoke(Custom.RNV() * Random.value * 3f - self.shootDir * Random.value * 3f, 1f);
                }
                // The trace starts 20 units ahead of the front point and covers speed more units;
                // at speed 50 it spans 20 to 70 units along shootDir.
                float traceOffset = 20f;
                Vector2 traceStart = self.chunkPoints[0, 0] + self.shootDir * traceOffset;
                Vector2 traceEnd = self.chunkPoints[0, 0] + self.shootDir * (traceOffset + speed);
                // The code below reads the rect's left/bottom as the terrain hit point, and its
                // right/top as a direction used for sticking and bouncing.
                FloatRect? floatRect = SharedPhysics.ExactTerrainRayTrace(self.room, traceStart, traceEnd);
                Vector2 p = default(Vector2);
                if (floatRect != null)
                {
                    p = new Vector2(floatRect.Value.left, floatRect.Value.bottom);
                }
                Vector2 p3 = traceEnd;
                SharedPhysics.CollisionResult collisionResult = SharedPhysics.TraceProjectileAgainstBodyChunks(self, self.room, traceStart, ref p3, 5f, 1, self.owner.vulture, false);
                // When both traces hit, the one nearer traceStart wins and the other result is
                // discarded. Afterwards at most one of floatRect and collisionResult.chunk remains
                // set.
                if (floatRect != null && (collisionResult.chunk != null))
                {
                    if (Vector2.Distance(traceStart, p) < Vector2.Distance(traceStart, collisionResult.collisionPoint))
                    {
                        collisionResult.chunk = null;
                    }
                    else
                    {
                        floatRect = null;
                    }
                }
                if (floatRect != null)
                {
                    // The tusk stops 14 units (0.7 × 20) short of the terrain hit point.
                    traceEnd = p - self.shootDir * traceOffset * 0.7f;
                    if (self.room.BeingViewed)
                    {
                        for (int n = 0; n < 6; n++)
                        {
                            // Each of six tries spawns a drip with a chance that rises from 0 at
                            // CeilingDrips 0 to certainty at 0.5 or more. This happens only while
                            // the room is being viewed.
                            if (Random.value < Mathf.InverseLerp(0f, 0.5f, self.room.roomSettings.CeilingDrips))
                            {
                                self.room.AddObject(new WaterDrip(p, -self.shootDir * 8f + Custom.RNV() * 8f * Random.value, false));
                            }
                        }
                    }
                    // The tusk sticks when shootDir's dot with the hit direction exceeds a
                    // threshold that rises from 0.65 at modeCounter 1 to 0.95 at 8. Later frames
                    // of a shot therefore need a straighter hit, and modeCounter 0 never sticks.
                    if (self.modeCounter > 0 && Vector2.Dot(self.shootDir, new Vector2(floatRect.Value.right, floatRect.Value.top)) > Custom.LerpMap(self.modeCounter, 1f, 8f, 0.65f, 0.95f))
                    {
                        self.stuckInWallPos = new Vector2?(traceEnd);
                        self.room.ScreenMovement(new Vector2?(traceEnd), self.shootDir * 1.2f, 0.3f);
                        self.SwitchMode(KingTusks.Tusk.Mode.StuckInWall);
                        self.room.PlaySound(SoundID.King_Vulture_Tusk_Stick_In_Terrain, traceEnd);
                        // stuck starts at 1. KingTusksTuskUpdate wears it down while the rope is
                        // over length, and at 0 or below the tusk leaves StuckInWall for Dangling.
                        self.stuck = 1f;
                    }
                    else
                    {
                        self.room.ScreenMovement(new Vector2?(traceEnd), self.shootDir * 0.75f, 0.25f);
                        // On a bounce, each velocity axis with a nonzero hit component becomes
                        // (|v| + 15) × sign × -1.5. For example, x velocity -10 with right = +1
                        // becomes (10 + 15) × 1 × -1.5 = -37.5.
                        if (floatRect.Value.right != 0f)
                        {
                            self.chunkPoints[0, 2].x = (Mathf.Abs(self.chunkPoints[0, 2].x) + 15f) * Mathf.Sign(floatRect.Value.right) * -1.5f;
                        }
                        if (floatRect.Value.top != 0f)
                        {
                            self.chunkPoints[0, 2].y = (Mathf.Abs(self.chunkPoints[0, 2].y) + 15f) * Mathf.Sign(floatRect.Value.top) * -1.5f;
                        }
                        // A random sideways kick is added to one point and subtracted from the
                        // other, which spins the tusk as it falls away.
                        Vector2 a = Custom.RNV();
                        self.chunkPoints[0, 2] += a * 10f;
                        self.chunkPoints[1, 2] -= a * 10f;
                        self.SwitchMode(KingTusks.Tusk.Mode.Dangling);
                        self.room.PlaySound(SoundID.King_Vulture_Tusk_Bounce_Off_Terrain, traceEnd);
                    }
                }
                else if (collisionResult.chunk != null)
                {
                    // The impaled tusk is laid out backward from 14 units before the collision
                    // point, with the fixed tusk length between its two points.
                    traceEnd = collisionResult.collisionPoint - self.shootDir * traceOffset * 0.7f;
                    self.chunkPoints[0, 0] = traceEnd - self.shootDir * traceOffset;
                    self.chunkPoints[1, 0] = traceEnd - self.shootDir * (traceOffset + KingTusks.Tusk.length);
                    if (self.room.BeingViewed)
                    {
                        for (int i = 0; i < 6; i++)
                        {
                            if (Random.value < Mathf.InverseLerp(0f, 0.5f, self.room.roomSettings.CeilingDrips))
                            {
                                self.room.AddObject(new WaterDrip(collisionResult.collisionPoint, -self.shootDir * Mathf.Lerp(5f, 15f, Random.value) + Custom.RNV() * Random.value * 10f, false));
                            }
                        }
                    }
                    self.SwitchMode(KingTusks.Tusk.Mode.StuckInCreature);
                    self.room.PlaySound(SoundID.King_Vulture_Tusk_Impale_Creature, traceEnd);
                    self.impaleChunk = collisionResult.chunk;
                    // The impact push is 12 divided by the chunk's mass, capped at speed 50; a
                    // 0.5-mass chunk gains 24 along shootDir.
                    self.impaleChunk.vel += self.shootDir * 12f / self.impaleChunk.mass;
                    self.impaleChunk.vel = Vector2.ClampMagnitude(self.impaleChunk.vel, 50f);
                    // Only creatures take the 1.5 stab damage, sourced from the vulture's main
                    // body chunk; other objects are only pushed.
                    if (self.impaleChunk.owner is Creature)
                    {
                        (self.impaleChunk.owner as Creature).Violence(self.owner.vulture.mainBodyChunk, null, self.impaleChunk, null, Creature.DamageType.Stab, 1.5f, 0f);
                    }
                    // shootDir turns 40% toward the impaled chunk, then into the chunk's own
                    // rotation frame if it has a rotationChunk. KingTusksTuskUpdate applies the
                    // opposite rotation when it places the tusk on that chunk each frame.
                    self.shootDir = (Vector2)Vector3.Slerp(self.shootDir, Custom.DirVec(traceEnd, self.impaleChunk.pos), 0.4f);
                    if (self.impaleChunk.rotationChunk != null)
                    {
                        self.shootDir = Custom.RotateAroundOrigo(self.shootDir, -Custom.AimFromOneVectorToAnother(self.impaleChunk.pos, self.impaleChunk.rotationChunk.pos));
                    }
                    if (self.impaleChunk.owner.graphicsModule != null)
                    {
                        self.impaleChunk.owner.graphicsModule.BringSpritesToFront();
                    }
                    // Returns early, so an impaled tusk skips the free-flight placement, bubbles
                    // and wire handling below.
                    return;
                }
                // Reached after a terrain hit (traceEnd already pulled back) or with no hit at all
                // (traceEnd at the full step).
                self.chunkPoints[0, 0] = traceEnd - self.shootDir * traceOffset;
                self.chunkPoints[1, 0] = traceEnd - self.shootDir * (traceOffset + KingTusks.Tusk.length);
                // Up to eight bubbles at random points along this frame's path, each spawned only
                // if its own point is underwater.
                if (self.room.PointSubmerged(self.chunkPoints[0, 0]))
                {
                    for (int i = 0; i < 8; i++)
                    {
                        Vector2 bubblePos = Vector2.Lerp(traceStart, traceEnd, Random.value);
                        if (self.room.PointSubmerged(bubblePos))
                        {
                            self.room.AddObject(new Bubble(bubblePos, self.shootDir * Random.value * 30f + Custom.RNV() * Random.value * 15f, false, false));
                        }
                    }
                }
                // Elasticity is low while flying. KingTusksTuskUpdate raises it by 0.025 per frame
                // toward 0.9 once the mode is no longer ShootingOut.
                self.elasticity = 0.2f;
                if (self.mode == KingTusks.Tusk.Mode.ShootingOut)
                {
                    // Wire length is the rope's length when a rope exists; otherwise it is the
                    // straight distance from the head to the back tusk point.
                    float totalLength = (self.rope == null) ? Vector2.Distance(self.head.pos, self.chunkPoints[1, 0]) : self.rope.totalLength;
                    // wireExtraSlack is 1 up to 50% of shootRange and falls to 0 at 80%, so the
                    // wire is only pulled straight as the tusk nears its range.
                    self.wireExtraSlack = Mathf.InverseLerp(KingTusks.Tusk.shootRange * 0.8f, KingTusks.Tusk.shootRange * 0.5f, totalLength);
                    if (self.wireExtraSlack < 1f)
                    {
                        // Each wire point is pulled toward its spot on the straight head-to-tusk
                        // line by (1 − slack)³. At slack 0.5 that is 0.125 of the gap in position,
                        // and a fifth of that in velocity.
                        for (int i = 0; i < self.wire.GetLength(0); i++)
                        {
                            float t = Mathf.InverseLerp(0f, (float)self.wire.GetLength(0), (float)i);
                            self.wire[i, 2] += (Vector2.Lerp(self.head.pos, self.chunkPoints[1, 0], t) - self.wire[i, 0]) * Mathf.Pow(1f - self.wireExtraSlack, 3f) / 5f;
                            self.wire[i, 0] += (Vector2.Lerp(self.head.pos, self.chunkPoints[1, 0], t) - self.wire[i, 0]) * Mathf.Pow(1f - self.wireExtraSlack, 3f);
                            // Points past 60% of the wire also blend their velocity toward 10
                            // units per frame aimed back at the head, more strongly toward the
                            // end.
                            if (t > 0.6f)
                            {
                                self.wire[i, 2] = Vector2.Lerp(self.wire[i, 2], Custom.DirVec(self.wire[i, 0], self.head.pos) * 10f, Mathf.InverseLerp(0.6f, 1f, t) * (1f - self.wireExtraSlack));
                            }
                        }
                    }
                    // Past shootRange the shot ends in Dangling, with a wire-end sound whose
                    // volume goes from 0.5 at shootRange to 1 at 30 units beyond. The head is
                    // yanked 10 units toward the tusk, and the tusk keeps 40% and 60% of speed
                    // plus a random twist.
                    if (totalLength > KingTusks.Tusk.shootRange)
                    {
                        self.SwitchMode(KingTusks.Tusk.Mode.Dangling);
                        self.room.PlaySound(SoundID.King_Vulture_Tusk_Wire_End, traceEnd, Custom.LerpMap(totalLength, KingTusks.Tusk.shootRange, KingTusks.Tusk.shootRange + 30f, 0.5f, 1f), 1f);
                        self.head.pos += Custom.DirVec(self.head.pos, self.chunkPoints[1, 0]) * 10f;
                        self.head.vel += Custom.DirVec(self.head.pos, self.chunkPoints[1, 0]) * 10f;
                        self.chunkPoints[0, 2] = self.shootDir * speed * 0.4f;
                        self.chunkPoints[1, 2] = self.shootDir * speed * 0.6f;
                        Vector2 a2 = Custom.RNV();
                        self.chunkPoints[0, 0] += a2 * 4f;
                        self.chunkPoints[0, 2] += a2 * 6f;
                        self.chunkPoints[1, 0] -= a2 * 4f;
                        self.chunkPoints[1, 2] -= a2 * 6f;
                    }
                }
            }
        }
        

        
        /// <summary>
        /// While controlled, orig runs with the AI behavior forced to Idle and targetRep cleared,
        /// and the real behavior is restored afterwards. orig therefore sees an idle vulture with
        /// no target. eyesHomeIn is set to 1 both before and after orig.
        /// </summary>
        public static void KingTuskUpdate (On.KingTusks.orig_Update orig, KingTusks self)
        {
            bool controlled = Main.isParasiteControlled(self.vulture);
            VultureAI.Behavior old = null;
            if (controlled)
            {
                self.eyesHomeIn = 1f;
                old = self.vulture.AI.behavior;
                // The real behavior is saved here and put back right after orig, so only this tusk
                // update sees Idle.
                self.vulture.AI.behavior = VultureAI.Behavior.Idle;
                self.targetRep = null;
            }
            orig(self);
            if (controlled)
            {
                self.vulture.AI.behavior = old;
                self.eyesHomeIn = 1f;
            }
        }
        /// <summary>
        /// For a controlled vulture, the head lunges 20 units from the neck tip. It then bites the
        /// nearest creature chunk within 40, or, failing that, grabs the nearest player item within
        /// 40. type records the outcome for the sound: 0 miss, 1 non-player creature or item, 2
        /// player.
        /// </summary>
        public static void VultureJawsSnapShut(On.Vulture.orig_JawSlamShut orig, Vulture self)
        {
            if (!Main.isParasiteControlled(self)) orig(self); else
            {
                Vector2 dir = Custom.DirVec(self.neck.Tip.pos, self.Head().pos);
                self.neck.Tip.vel -= dir * 10f;
                self.neck.Tip.pos += dir * 20f;
                self.Head().pos += dir * 20f;
                int type = 0;
                // The search covers 40 units around the head, with dir × 10 passed as an offset.
                BodyChunk? nearestCreatureBodyChunkTo = Main.getNearestCreatureBodyChunkTo(self.room, self.Head(), 40f, false, false, dir * 10f, false, null, false);
                if (nearestCreatureBodyChunkTo != null)
                {
                    Creature? creature = (nearestCreatureBodyChunkTo.owner as Creature);
                    type = ((!(creature is Player)) ? 1 : 2);
                    // Players are bitten only while the creaturesHarmPlayers config is on; other
                    // creatures always take 1.5 bite damage and 30 stun.
                    if (!(creature is Player) || Main.config.creaturesHarmPlayers.Value) creature?.Violence(self.Head(), Custom.DirVec(self.Head().pos, nearestCreatureBodyChunkTo.pos) * 11f, nearestCreatureBodyChunkTo, null, Creature.DamageType.Bite, 1.5f, 30f);
                    // Grabs a creature only if it is dead or dying after the bite, or any player.
                    // The final Grab flag is true for non-players and follows the config for
                    // players.
                    if (Main.creatureDeadOrDying(creature) || creature is Player)
                    {
                        self.Grab(creature, 0, nearestCreatureBodyChunkTo.index, Creature.Grasp.Shareability.NonExclusive, 1f, true, !(creature is Player) || Main.config.creaturesHarmPlayers.Value);
                        self.AI.creatureLooker.LookAtNothing();
                        // Holding something keeps the jaw at 0.15 open with no speed; VultureAct
                        // also holds it there while grasps[0] is set.
                        self.jawOpen = 0.15f;
                        self.jawVel = 0f;
                    }
                }
                else
                {
                    PhysicalObject nearestPlayerItemToChunk = Main.getNearestPlayerItemToChunk(self.room, self.Head(), 40f, dir * 10f, false, null);
                    if (nearestPlayerItemToChunk != null)
                    {
                        type = 1;
                        self.Grab(nearestPlayerItemToChunk, 0, 0, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 1f, true, true);
                        self.AI.creatureLooker.LookAtNothing();
                        self.jawOpen = 0.15f;
                        self.jawVel = 0f;
                    }
                }
                if (type == 0)
                {
                    self.room.PlaySound(SoundID.Miros_Beak_Snap_Miss, self.Head());
                }
                else if (type == 1)
                {
                    self.room.PlaySound(SoundID.Miros_Beak_Snap_Hit_Other, self.Head());
                }
                else
                {
                    self.room.PlaySound(SoundID.Miros_Beak_Snap_Hit_Slugcat, self.Head());
                }
            }
        }
        /// <summary>
        /// With a controlled vulture and input present, this replaces the neck physics. It picks a
        /// snap target (a creature within 35 of the aim, else the vars().aim point) and feeds the
        /// king's tusk tracking. It handles the stuck-pathfinding escape, damps and weighs the neck
        /// segments, tethers the head to the neck tip, and steers the head by snap state. Any other
        /// case runs orig.
        /// </summary>
        public static void VultureNeckUpdate(On.Vulture.orig_UpdateNeck orig, Vulture self)
        {
            if (!Main.isParasiteControlled(self) || !self.abstractCreature.controlled || !self.inputWithDiagonals.HasValue || !self.inputWithoutDiagonals.HasValue) orig(self);
            else
            {
                self.neck.Update();
                BodyChunk? bodyChunk = null;
                Vector2 a2;
                // Targeting happens only when the beak slot is empty or released. While holding
                // something, bodyChunk stays null and the aim point is used.
                if (self.grasps[0] == null || self.grasps[0].discontinued)
                {
                    BodyChunk? aimedChunk = self.getCreatureInAimPosition(35f);
                    bool hasTusks = self.kingTusks != null;
                    if (aimedChunk != null)
                    {
                        bodyChunk = aimedChunk;
                        if (hasTusks)
                        {
                            // preyVelEstimate moves up to 0.1 per frame toward the aimed chunk's
                            // last-frame displacement. targetTrail shifts one slot older each
                            // frame, and the newest position goes to index 0.
                            self.kingTusks.preyVelEstimate = Custom.MoveTowards(self.kingTusks.preyVelEstimate, aimedChunk.pos - aimedChunk.lastPos, 0.1f);
                            for (int l = self.kingTusks.targetTrail.Length - 1; l > 0; l--)
                            {
                                self.kingTusks.targetTrail[l] = self.kingTusks.targetTrail[l - 1];
                            }
                            self.kingTusks.targetTrail[0] = bodyChunk.pos;
                        }
                    }
                    else
                    {
                        if (hasTusks)
                        {
                            // With nothing aimed, the velocity estimate decays 1% per frame and
                            // the trail records a point three aim lengths out from the body.
                            self.kingTusks.preyVelEstimate *= 0.99f;
                            for (int l = self.kingTusks.targetTrail.Length - 1; l > 0; l--)
                            {
                                self.kingTusks.targetTrail[l] = self.kingTusks.targetTrail[l - 1];
                            }
                            self.kingTusks.targetTrail[0] = self.mainBodyChunk.pos + self.vars().aim * 3f;
                        }
                    }
                    if (hasTusks)
                    {
                        // preyPos leads the oldest trail point by the velocity estimate × trail
                        // length, scaled from 1 at 100 units from bodyChunks[4] to 1.5 at 500.
                        // With trail 10, estimate (2,0) and 300 units away, the lead is (2,0) × 10
                        // × 1.25 = (25,0).
                        self.kingTusks.preyPos = self.kingTusks.targetTrail[self.kingTusks.targetTrail.Length - 1] + self.kingTusks.preyVelEstimate * (float)self.kingTusks.targetTrail.Length * Custom.LerpMap(Vector2.Distance(self.kingTusks.targetTrail[self.kingTusks.targetTrail.Length - 1], self.kingTusks.vulture.bodyChunks[4].pos), 100f, 500f, 1f, 1.5f);
                    }
                }
                if (bodyChunk != null)
                {
                    a2 = bodyChunk.pos;
                }
                else
                {
                    a2 = self.mainBodyChunk.pos + self.vars().aim;
                }
                self.snapAt = bodyChunk;
                self.snapAtPos = a2;
                // Stuck escape: once the stuck counter passes its minimum, the neck grab point
                // moves to the path destination, and the head and neck are pushed toward it in
                // proportion to Stuck. Above 0.95 the head stops colliding with terrain and the
                // rest of the update is skipped.
                if (self.AI.stuckTracker.closeToGoalButNotSeeingItTracker.counter > self.AI.stuckTracker.closeToGoalButNotSeeingItTracker.counterMin)
                {
                    List<IntVector2> outList = null;
                    float stuckness = self.AI.stuckTracker.closeToGoalButNotSeeingItTracker.Stuck;
                    self.neck.MoveGrabDest(self.room.MiddleOfTile(self.AI.pathFinder.GetDestination), ref outList);
                    self.bodyChunks[4].vel += Custom.DirVec(self.bodyChunks[4].pos, self.room.MiddleOfTile(self.AI.pathFinder.GetDestination)) * 10f * stuckness;
                    self.bodyChunks[4].pos += Custom.DirVec(self.bodyChunks[4].pos, self.room.MiddleOfTile(self.AI.pathFinder.GetDestination)) * 10f * stuckness;
                    for (int i = 0; i < self.neck.tChunks.Length; i++)
                    {
                        self.neck.tChunks[i].vel += Custom.DirVec(self.neck.tChunks[i].pos, self.room.MiddleOfTile(self.AI.pathFinder.GetDestination)) * 5f * stuckness;
                    }
                    if (stuckness > 0.95f)
                    {
                        self.bodyChunks[4].collideWithTerrain = false;
                        return;
                    }
                }
                // Head collision is turned back on in every frame outside the deep-stuck case.
                self.bodyChunks[4].collideWithTerrain = true;
                for (int j = 0; j < self.neck.tChunks.Length; j++)
                {
                    // For each segment: 5% damping, gravity of 0.7 when limp and 0.1 otherwise,
                    // and a push along the body axis (1.2 for the first, 0.8 after). Then velocity
                    // relative to the connected chunk is scaled to 0.2 in the air or 0.75 on the
                    // ground.
                    self.neck.tChunks[j].vel *= 0.95f;
                    Tentacle.TentacleChunk tentacleChunk = self.neck.tChunks[j];
                    tentacleChunk.vel.y = tentacleChunk.vel.y - (self.neck.limp ? 0.7f : 0.1f);
                    self.neck.tChunks[j].vel += Custom.DirVec(self.bodyChunks[1].pos, self.bodyChunks[0].pos) * ((j == 0) ? 1.2f : 0.8f);
                    self.neck.tChunks[j].vel -= self.neck.connectedChunk.vel;
                    self.neck.tChunks[j].vel *= self.AirBorne ? 0.2f : 0.75f;
                    self.neck.tChunks[j].vel += self.neck.connectedChunk.vel;
                }
                // limp is set after the loop, so this frame's gravity used the previous frame's
                // value.
                self.neck.limp = !self.Consious;
                // neckShare is 0.5 while the neck is not backtracking, splitting the correction between
                // head and neck tip; during backtracking it is 0 and only the head moves.
                float neckShare = (self.neck.backtrackFrom == -1) ? 0.5f : 0f;
                // The head tether runs only with an empty beak; VultureCarry positions the head
                // while something is held.
                if (self.grasps[0] == null)
                {
                    Vector2 headToNeck = Custom.DirVec(self.bodyChunks[4].pos, self.neck.tChunks[self.neck.tChunks.Length - 1].pos);
                    float headGap = Vector2.Distance(self.bodyChunks[4].pos, self.neck.tChunks[self.neck.tChunks.Length - 1].pos);
                    // Keeps the head about 6 units from the last neck segment: at 10 units apart
                    // with neckShare 0.5, the head moves back 4 × 0.5 = 2 units.
                    self.bodyChunks[4].pos -= (6f - headGap) * headToNeck * (1f - neckShare);
                    self.bodyChunks[4].vel -= (6f - headGap) * headToNeck * (1f - neckShare);
                    self.neck.tChunks[self.neck.tChunks.Length - 1].pos += (6f - headGap) * headToNeck * neckShare;
                    self.neck.tChunks[self.neck.tChunks.Length - 1].vel += (6f - headGap) * headToNeck * neckShare;
                    // The head is also pushed away from the last two neck segments (6 on ground, 2
                    // airborne), and the neck is pushed back at half strength. Both are weighted
                    // by the shares, so during backtracking only the head part acts.
                    self.bodyChunks[4].vel += Custom.DirVec(self.neck.tChunks[self.neck.tChunks.Length - 2].pos, self.bodyChunks[4].pos) * (self.AirBorne ? 2f : 6f) * (1f - neckShare);
                    self.bodyChunks[4].vel += Custom.DirVec(self.neck.tChunks[self.neck.tChunks.Length - 1].pos, self.bodyChunks[4].pos) * (self.AirBorne ? 2f : 6f) * (1f - neckShare);
                    self.neck.tChunks[self.neck.tChunks.Length - 1].vel -= Custom.DirVec(self.neck.tChunks[self.neck.tChunks.Length - 2].pos, self.bodyChunks[4].pos) * (self.AirBorne ? 1f : 3f) * neckShare;
                    self.neck.tChunks[self.neck.tChunks.Length - 2].vel -= Custom.DirVec(self.neck.tChunks[self.neck.tChunks.Length - 2].pos, self.bodyChunks[4].pos) * (self.AirBorne ? 1f : 3f) * neckShare;
                }
                // An unconscious vulture keeps the passive neck physics above but does not steer
                // its head.
                if (!self.Consious)
                {
                    return;
                }
                Vector2 snapTarget = self.snapAtPos;
                if (self.snapAt != null)
                {
                    snapTarget = self.snapAt.pos;
                }
                // ChargingSnap draws the head toward a point 50 units from the body in the
                // target's direction, closing a sixth of the gap each frame.
                if (self.ChargingSnap)
                {
                    self.bodyChunks[4].vel += (self.mainBodyChunk.pos + Custom.DirVec(self.mainBodyChunk.pos, snapTarget) * 50f - self.bodyChunks[4].pos) / 6f;
                    self.neck.tChunks[self.neck.tChunks.Length - 1].vel -= Custom.DirVec(self.bodyChunks[4].pos, snapTarget) * 10f * neckShare;
                }
                else if (self.Snapping || ((self.inputWithoutDiagonals.Value.thrw || self.IsMiros) && self.grasps[0] == null))
                {
                    // Snapping, thrw with an empty beak, or any Miros with an empty beak drives
                    // the head at 15 per frame straight at the target, with the neck tip pushed
                    // the opposite way.
                    self.bodyChunks[4].vel += Custom.DirVec(self.bodyChunks[4].pos, snapTarget) * 15f;
                    self.neck.tChunks[self.neck.tChunks.Length - 1].vel -= Custom.DirVec(self.bodyChunks[4].pos, snapTarget) * 15f;
                }
                else
                {
                    // Idle aiming: within 220 of the body and out of sight of the head, the neck
                    // grab point moves toward a2. Otherwise, when not backtracking, the neck's
                    // float grab point is cleared.
                    if (Custom.DistLess(a2, self.mainBodyChunk.pos, 220f) && !self.room.VisualContact(a2, self.bodyChunks[4].pos))
                    {
                        List<IntVector2> outList2 = null;
                        self.neck.MoveGrabDest(a2, ref outList2);
                    }
                    else if (self.neck.backtrackFrom == -1)
                    {
                        self.neck.floatGrabDest = null;
                    }
                    Vector2 aimDir = Custom.DirVec(self.bodyChunks[4].pos, a2);
                    // With an empty beak the head steers itself with force 4. When holding
                    // something, the neck bends twice as hard and the held chunk is pulled by
                    // 1/mass, so a 2-mass chunk gets 0.5.
                    if (self.grasps[0] == null)
                    {
                        self.neck.tChunks[self.neck.tChunks.Length - 1].vel += aimDir * neckShare;
                        self.neck.tChunks[self.neck.tChunks.Length - 2].vel -= aimDir * 0.5f * neckShare;
                        self.bodyChunks[4].vel += aimDir * 4f * (1f - neckShare);
                    }
                    else
                    {
                        self.neck.tChunks[self.neck.tChunks.Length - 1].vel += aimDir * 2f * neckShare;
                        self.neck.tChunks[self.neck.tChunks.Length - 2].vel -= aimDir * 2f * neckShare;
                        self.grasps[0].grabbedChunk.vel += aimDir / self.grasps[0].grabbedChunk.mass;
                    }
                    // Within 80 units of the target the whole neck is pushed back, growing to 8 ×
                    // neckShare at 20 units or closer.
                    if (Custom.DistLess(self.bodyChunks[4].pos, a2, 80f))
                    {
                        for (int k = 0; k < self.neck.tChunks.Length; k++)
                        {
                            self.neck.tChunks[k].vel -= aimDir * Mathf.InverseLerp(80f, 20f, Vector2.Distance(self.bodyChunks[4].pos, a2)) * 8f * neckShare;
                        }
                    }
                }
                return;
            }
        }
        /// <summary>
        /// Runs before orig each frame. When unconscious it records the wing flap as the last flap.
        /// For a controlled vulture with input and little stun, a fresh pckp press becomes a snap
        /// or an immediate grab, and pckp with jmp and a direction fires thrusters. A controlled
        /// vulture's jet fuel then refills before orig runs.
        /// </summary>
        public static void VultureUpdate(On.Vulture.orig_Update orig, Vulture self, bool eu)
        {
            if (!self.Consious)
            {
                self.vars().lastwingflap = self.wingFlap;
            }
            if (Main.isParasiteControlled(self) && self.inputWithDiagonals.HasValue)
            {
                // Actions need stun under 20 and vars().unconscioustime under 10; otherwise any
                // running snap is cancelled by clearing snapFrames.
                if (self.stun < 20 && self.vars().unconscioustime < 10)
                {
                    // pckp counts only on the frame it is pressed, compared with the last input.
                    // Miros vultures are excluded here; VultureAct turns their pckp into
                    // controlledJawSnap.
                    if (!self.IsMiros && self.inputWithDiagonals.Value.pckp && !self.lastInputWithDiagonals.Value.pckp && (self.grasps[0] == null || self.grasps[0].discontinued))
                    {
                        // A first press starts a snap: at a random chunk of a visible focus
                        // creature, else 200 units toward the input direction, else in a random
                        // direction.
                        if (self.snapFrames == 0)
                        {
                            if (self.AI.focusCreature != null && self.AI.focusCreature.VisualContact)
                            {
                                Creature realizedCreature = self.AI.focusCreature.representedCreature.realizedCreature;
                                if (realizedCreature.bodyChunks.Length != 0)
                                {
                                    BodyChunk bodyChunk = realizedCreature.bodyChunks[Random.Range(0, realizedCreature.bodyChunks.Length)];
                                    self.Snap(bodyChunk);
                                }
                            }
                            else if (self.inputWithDiagonals.Value.AnyDirectionalInput)
                            {
                                self.SnapTowards(self.mainBodyChunk.pos + new Vector2(self.inputWithDiagonals.Value.x, self.inputWithDiagonals.Value.y) * 200f);
                            }
                            else
                            {
                                self.SnapTowards(self.mainBodyChunk.pos + Custom.RNV() * 200f);
                            }
                        }
                        else
                        {
                            // A press while a snap is running ends it and grabs the nearest
                            // creature chunk within 40 of the head, biting small creatures for
                            // 1.1. If there is none, it grabs the nearest player item within 35.
                            self.snapFrames = 0;
                            BodyChunk? nearestCreatureBodyChunkTo = Main.getNearestCreatureBodyChunkTo(self.room, self.Head(), 40f, false, false, default(Vector2), false, null, false);
                            if (nearestCreatureBodyChunkTo != null)
                            {
                                self.Grab(nearestCreatureBodyChunkTo.owner, 0, nearestCreatureBodyChunkTo.index, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 1f, true, false);
                                if ((nearestCreatureBodyChunkTo.owner as Creature).Template.smallCreature)
                                {
                                    (nearestCreatureBodyChunkTo.owner as Creature).Violence(self.bodyChunks[4], null, nearestCreatureBodyChunkTo, null, Creature.DamageType.Bite, 1.1f, 30f);
                                }
                                self.room.PlaySound(SoundID.Vulture_Grab_NPC, self.bodyChunks[4]);
                            }
                            else
                            {
                                PhysicalObject nearestPlayerItemToChunk = Main.getNearestPlayerItemToChunk(self.room, self.Head(), 35f, default(Vector2), false, null);
                                if (nearestPlayerItemToChunk != null)
                                {
                                    self.Grab(nearestPlayerItemToChunk, 0, 0, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 1f, true, true);
                                    self.room.PlaySound(SoundID.Vulture_Grab_NPC, self.bodyChunks[4]);
                                }
                            }
                        }
                    }
                    // Thrusters by the input that fires them: 0 for up-right, 1 for up-left, 2 for
                    // down-right, 3 for down-left. A straight direction fires the two sharing that
                    // side, each for 20 frames.
                    if (self.inputWithDiagonals.HasValue && (self.inputWithDiagonals.Value.AnyDirectionalInput && self.inputWithDiagonals.Value.pckp && !self.lastInputWithDiagonals.Value.pckp && self.inputWithDiagonals.Value.jmp))
                    {
                        if (self.inputWithDiagonals.Value.x > 0 && self.inputWithDiagonals.Value.y > 0)
                        {
                            self.thrusters[0].Activate(20);
                        }
                        if (self.inputWithDiagonals.Value.x > 0 && self.inputWithDiagonals.Value.y < 0)
                        {
                            self.thrusters[2].Activate(20);
                        }
                        if (self.inputWithDiagonals.Value.x < 0 && self.inputWithDiagonals.Value.y > 0)
                        {
                            self.thrusters[1].Activate(20);
                        }
                        if (self.inputWithDiagonals.Value.x < 0 && self.inputWithDiagonals.Value.y < 0)
                        {
                            self.thrusters[3].Activate(20);
                        }
                        if (self.inputWithDiagonals.Value.x == 0 && self.inputWithDiagonals.Value.y > 0)
                        {
                            self.thrusters[0].Activate(20);
                            self.thrusters[1].Activate(20);
                        }
                        if (self.inputWithDiagonals.Value.x == 0 && self.inputWithDiagonals.Value.y < 0)
                        {
                            self.thrusters[2].Activate(20);
                            self.thrusters[3].Activate(20);
                        }
                        if (self.inputWithDiagonals.Value.x > 0 && self.inputWithDiagonals.Value.y == 0)
                        {
                            self.thrusters[0].Activate(20);
                            self.thrusters[2].Activate(20);
                        }
                        if (self.inputWithDiagonals.Value.x < 0 && self.inputWithDiagonals.Value.y == 0)
                        {
                            self.thrusters[1].Activate(20);
                            self.thrusters[3].Activate(20);
                        }
                        
                    }
                }
                else self.snapFrames = 0;
            }
            // A refill of 1.1 per 60 frames; VultureAct multiplies the best thruster utility by
            // jetFuel.
            if (Main.isParasiteControlled(self)) self.jetFuel += 1.1f / 60f;
            orig(self, eu);
        }

        /// <summary>
        /// After orig, a controlled king brakes in the air for 30 frames whenever either tusk is
        /// ready to shoot.
        /// </summary>
        public static void VultureKingTusksTryToShoot(On.KingTusks.orig_TryToShoot orig, KingTusks self)
        {
            orig(self);
            if (Main.isParasiteControlled(self.vulture))
            {
                if (self.tusks[0].ReadyToShoot || self.tusks[1].ReadyToShoot)
                {
                    self.vulture.AirBrake(30);
                }
            }
        }
        /// <summary>
        /// With a controlled vulture and input, this replaces the movement routine. It updates the
        /// AI, may release a gripping tentacle toward the input, runs the Miros jaw cycle and flaps
        /// wings from input unless safariVultureFlight is on. It builds a movement connection from
        /// input, switches tentacles between Climb and Fly, pushes body chunks, fires thrusters,
        /// advances snap state, and leaves through shortcuts or border exits. Other cases run orig.
        /// </summary>
        public static void VultureAct(On.Vulture.orig_Act orig, Vulture self, bool eu)
        {
            if (!Main.isParasiteControlled(self) || !self.abstractCreature.controlled || !self.inputWithoutDiagonals.HasValue) orig(self, eu);
            else
            {
                try
                {
                    // SystemException is caught and logged, so the controlled movement below still
                    // runs in the frame where the AI update throws.
                    self.AI.Update();
                }
                catch (SystemException ex)
                {
                    Main.CustomLog(ex);
                }
                int attachedTips = 0;
                foreach (VultureTentacle tentacle in self.tentacles)
                {
                    if (tentacle.attachedAtTip) attachedTips++;
                }
                // A grip is released only when more tips are attached than needed (more than two
                // for Miros, more than one otherwise) and a direction is held.
                if ((self.IsMiros && attachedTips > 2 || !self.IsMiros && attachedTips > 1) && self.inputWithDiagonals.Value.AnyDirectionalInput)
                {
                    VultureTentacle? detachingTentacle = null;
                    // Picks the attached tentacle whose tip is farthest from a point 700 units
                    // ahead along moveDirection. Starting at float.MinValue makes the first
                    // attached tip always qualify.
                    float farthestTipDist = float.MinValue;
                    bool allTipsCloser = true;
                    foreach (VultureTentacle vultureTentacle in self.tentacles)
                    {
                        Vector2 desiredDirection = self.mainBodyChunk.pos + self.moveDirection * 700f;
                        if (vultureTentacle.attachedAtTip && !Custom.DistLess(vultureTentacle.Tip.pos, desiredDirection, farthestTipDist))
                        {
                            detachingTentacle = vultureTentacle;
                            farthestTipDist = Custom.Dist(vultureTentacle.Tip.pos, desiredDirection);
                        }
                        // allTipsCloser stays true only if every tip, attached or not, is nearer
                        // that point than the body is; in that case nothing is released.
                        if (!Custom.DistLess(vultureTentacle.Tip.pos, desiredDirection, Custom.Dist(self.mainBodyChunk.pos, desiredDirection)))
                        {
                            allTipsCloser = false;
                        }
                    }
                    if (detachingTentacle != null && !allTipsCloser)
                    {
                        detachingTentacle.ReleaseGrip();
                    }
                }
                if (self.IsMiros)
                {
                    // Miros jaw: held at 0.15 while carrying. Otherwise it counts down
                    // jawSlamPause, then opens and closes with jawVel.
                    self.lastJawOpen = self.jawOpen;
                    if (self.grasps[0] != null)
                    {
                        self.jawOpen = 0.15f;
                    }
                    else //mouth handling stuff again
                    {
                        if (self.jawSlamPause > 0)
                        {
                            self.jawSlamPause--;
                        }
                        else
                        {
                            if (self.isLaserActive())
                            {
                                self.jawKeepOpenPause = 10;
                                self.keepJawOpenPos = 1f;
                            }
                            if (self.jawVel == 0f)
                            {
                                self.jawVel = 0.15f;
                            }
                            // For a controlled vulture with no pending snap request, a
                            // non-negative jawVel below 1 is zeroed with the jaw closed. The jaw
                            // stays shut until pckp sets controlledJawSnap.
                            if (self.abstractCreature.controlled && self.jawVel >= 0f && self.jawVel < 1f && !self.controlledJawSnap)
                            {
                                self.jawVel = 0f;
                                self.jawOpen = 0f;
                            }
                            self.jawOpen += self.jawVel;

                            // While jawKeepOpenPause counts down, jawOpen drifts a random share of
                            // up to half toward keepJawOpenPos. An active laser keeps this pause
                            // at 10 frames, fully open.
                            if (self.jawKeepOpenPause > 0)
                            {
                                self.jawKeepOpenPause--;
                                self.jawOpen = Mathf.Clamp(Mathf.Lerp(self.jawOpen, self.keepJawOpenPos, Random.value * 0.5f), 0f, 1f);
                            }
                            else if (Random.value < 1f / (self.Blinded ? 15f : 40f) && !self.abstractCreature.controlled)
                            {
                                self.jawKeepOpenPause = Random.Range(10, Random.Range(10, 60));
                                self.keepJawOpenPos = ((Random.value < 0.5f) ? 0f : 1f);
                                self.jawVel = Mathf.Lerp(-0.4f, 0.4f, Random.value);
                                self.jawOpen = Mathf.Clamp(self.jawOpen, 0f, 1f);
                            }
                            else if (self.jawOpen <= 0f)
                            {
                                // On reaching closed, a closing speed faster than -0.4 counts as a
                                // slam: JawSlamShut runs and controlledJawSnap is cleared. Either
                                // way the jaw restarts at 0.15 after a 5-frame pause.
                                self.jawOpen = 0f;
                                if (self.jawVel < -0.4f)
                                {
                                    self.JawSlamShut();
                                    self.controlledJawSnap = false;
                                }
                                self.jawVel = 0.15f;
                                self.jawSlamPause = 5;
                            }
                            else if (self.jawOpen >= 1f)
                            {
                                // Full opening reverses at -0.5, which is past the -0.4 slam
                                // threshold: 1 → 0.5 → 0, so each full opening ends in a slam two
                                // frames later unless a keep-open pause intervenes.
                                self.jawOpen = 1f;
                                self.jawVel = -0.5f;
                            }
                        }
                    }

                }
                // Every later step needs the room, so a vulture without one stops here.
                if (self.room == null)
                {
                    return;
                }
                if (!self.AirBorne)
                {
                    float outsideMargin = 100f;
                    // On the ground but more than 100 pixels outside the room bounds, every
                    // tentacle switches to Fly.
                    if (self.mainBodyChunk.pos.x < -outsideMargin || self.mainBodyChunk.pos.y < -outsideMargin || self.mainBodyChunk.pos.x > self.room.PixelWidth + outsideMargin || self.mainBodyChunk.pos.y > self.room.PixelHeight + outsideMargin)
                    {
                        for (int k = 0; k < self.tentacles.Length; k++)
                        {
                            self.tentacles[k].SwitchMode(VultureTentacle.Mode.Fly);
                        }
                    }
                }
                // With safariVultureFlight off, wings follow input: desiredwingflap maps input y
                // of -1/0/1 to 0/0.5/1. wingFlap approaches it with rates 0.045 and 0.065 while
                // jmp is held, or 0.036 and 0.045 otherwise.
                if (Main.config.safariVultureFlight.Value == false)
                {
                    self.vars().lastwingflap = self.wingFlap;
                    self.vars().desiredwingflap = 0.5f + self.inputWithDiagonals.Value.y * 0.5f;
                    self.wingFlap = Main.Approach(self.wingFlap, self.vars().desiredwingflap, self.inputWithDiagonals.Value.jmp ? 0.045f : 0.036f, self.inputWithDiagonals.Value.jmp ? 0.065f : 0.045f);
                    // Upward power is recomputed only while both the desired and the actual flap
                    // are at or below 0.5. Otherwise it decays by 0.992666 per frame, losing about
                    // 36% over 60 frames.
                    if (self.vars().desiredwingflap <= 0.5f && self.wingFlap <= 0.5f)
                    {
                        // Upward power blends two slopes as the flap closes: at flap 0.3, flapClosing 0.7
                        // gives firstSlope 1.0 and secondSlope 0.4, so power is 1 × 0.695 + 0.4 × 0.305 ≈
                        // 0.817.
                        float flapClosing = 1f - self.wingFlap;
                        float firstSlope = Mathf.Min(flapClosing, 0.5f) * 2f;
                        float secondSlope = (Mathf.Clamp(flapClosing, 0.5f, 1f) - 0.5f) * 2f;
                        float firstSlopeWeight = 0.695f;
                        self.vars().wingpowerupwards = firstSlope * firstSlopeWeight + secondSlope * (1f - firstSlopeWeight);
                    }
                    else self.vars().wingpowerupwards *= 0.992666f;

                }
                else
                {
                    // With the config on, wingFlap cycles automatically: 1/30 per frame in the
                    // lower half and 0.02 in the upper. It wraps past 1, so a cycle takes 15 + 25
                    // = 40 frames.
                    if (self.wingFlap < 0.5f)
                    {
                        self.wingFlap += 0.033333335f;
                    }
                    else
                    {
                        self.wingFlap += 0.02f;
                    }
                    if (self.wingFlap > 1f)
                    {
                        self.wingFlap -= 1f;
                    }
                }
                // Ground support: each tentacle's Support is weighted 0.75 for Miros and 0.5
                // otherwise, then summed, square-rooted and floored at 0.1. Two tentacles at full
                // support give sqrt(1) = 1.
                float tentaclesMagnitude = 0f;
                for (int j = 0; j < self.tentacles.Length; j++)
                {
                    tentaclesMagnitude += self.tentacles[j].Support() * ((self.IsMiros) ? 0.75f : 0.5f);
                }
                tentaclesMagnitude = Mathf.Pow(tentaclesMagnitude, 0.5f);
                tentaclesMagnitude = Mathf.Max(tentaclesMagnitude, 0.1f);

                self.hoverStill = false;
                IntVector2 tilePosition = self.room.GetTilePosition(self.mainBodyChunk.pos);
                // Tries zero and the four directions in order, stepping the tile onto each
                // accessible neighbour; steps accumulate, so several offsets can add up.
                for (int l = 0; l < 5; l++)
                {
                    if (self.room.aimap.TileAccessibleToCreature(tilePosition + Custom.fourDirectionsAndZero[l], self.Template))
                    {
                        tilePosition += Custom.fourDirectionsAndZero[l];
                    }
                }
                // The path step from that tile is the default movement; safari control may replace
                // it with an input-built connection below.
                MovementConnection movementConnection = (self.AI.pathFinder as VulturePather).FollowPath(self.room.GetWorldCoordinate(tilePosition), true);
                VultureTentacle.Mode destMode = VultureTentacle.Mode.Climb;
                // Under safari control, an empty, disallowed, outside-room or offscreen path step
                // is discarded. A replacement type is chosen: ShortCut when standing on a shortcut
                // entrance, BigCreatureShortCutSqueeze when one lies 20 units away in a cardinal
                // direction, else Standard.
                if (self.safariControlled)
                {
                    bool moveDirNeeded = false;
                    MovementConnection.MovementType movType = MovementConnection.MovementType.Standard;
                    if (movementConnection == default(MovementConnection) || !self.AllowableControlledAIOverride(movementConnection.type) || movementConnection.type == MovementConnection.MovementType.OutsideRoom || movementConnection.type == MovementConnection.MovementType.OffScreenMovement)
                    {
                        movementConnection = default(MovementConnection);
                        if (self.room.GetTile(self.mainBodyChunk.pos).Terrain == Room.Tile.TerrainType.ShortcutEntrance)
                        {
                            movType = MovementConnection.MovementType.ShortCut;
                        }
                        else
                        {
                            foreach (IntVector2 intVector in Custom.fourDirections)
                            {
                                if (self.room.GetTile(self.mainBodyChunk.pos + intVector.ToVector2() * 20f).Terrain == Room.Tile.TerrainType.ShortcutEntrance)
                                {
                                    movType = MovementConnection.MovementType.BigCreatureShortCutSqueeze;
                                    break;
                                }
                            }
                        }
                        moveDirNeeded = true;
                    }
                    if (self.inputWithDiagonals.HasValue && self.inputWithoutDiagonals.HasValue)
                    {
                        // The input connection points 40 units along the input. It is built only
                        // with a nonzero direction and a discarded path step, and not while thrw
                        // is held, unless the vulture is a Miros with its laser off.
                        if (!(!(self.IsMiros && self.isLaserActive() == false) && self.inputWithDiagonals.Value.thrw) && !(self.inputWithDiagonals.Value.x == 0 && self.inputWithDiagonals.Value.y == 0) && moveDirNeeded)
                        {
                            movementConnection = new MovementConnection(movType, self.room.GetWorldCoordinate(self.mainBodyChunk.pos), self.room.GetWorldCoordinate(self.mainBodyChunk.pos + new Vector2(self.inputWithDiagonals.Value.x, self.inputWithDiagonals.Value.y) * 40f), 2);
                        }
                        // jmp requests flight: all tentacles switch to Fly, and destMode records
                        // Fly, which gates the later safari mode rules.
                        if (self.inputWithDiagonals.Value.jmp)
                        {
                            destMode = VultureTentacle.Mode.Fly;
                            for (int m = 0; m < self.tentacles.Length; m++)
                            {
                                self.tentacles[m].SwitchMode(VultureTentacle.Mode.Fly);
                            }
                        }
                        if (self.IsMiros && self.inputWithDiagonals.Value.pckp && !self.lastInputWithDiagonals.Value.pckp)
                        {
                            self.controlledJawSnap = true;
                        }
                        // A thrw press with something in the beak reports each held object as put
                        // on the ground by the controller, passes it to ParasiticDroppedItem, then
                        // releases everything. With an empty beak, a Miros fires its laser if it
                        // is not already active.
                        if (self.inputWithDiagonals.Value.thrw && !self.lastInputWithDiagonals.Value.thrw)
                        {
                            if (self.grasps[0] != null)
                            {
                                for (int m = 0; m < self.grasps.Length; m++)
                                {
                                    if (self.grasps[m] != null && self.grasps[m].grabbed != null)
                                    {
                                        self.room.socialEventRecognizer.CreaturePutItemOnGround(self.grasps[m].grabbed, self.vars().controller);
                                        self.vars().ParasiticDroppedItem(self, self.room, self.grasps[m].grabbed);

                                    }
                                }
                                self.LoseAllGrasps();
                            }
                            else if (self.IsMiros && !self.isLaserActive()) self.FireLaser();
                        }
                        // While movement comes from input, holding down lets the vulture pass
                        // through floors.
                        if (moveDirNeeded)
                        {
                            if (self.inputWithDiagonals.Value.y < 0)
                            {
                                self.GoThroughFloors = true;
                            }
                            else
                            {
                                self.GoThroughFloors = false;
                            }
                        }
                    }

                }
                // No movement connection means hovering, but only on the ground; in the air
                // hoverStill stays false.
                if (movementConnection == default(MovementConnection))
                {
                    self.hoverStill = !self.AirBorne;
                }
                // The neck retract factor rises by 1/30 per frame up to 0.6.
                self.neck.retractFac = Mathf.Clamp(self.neck.retractFac + 0.033333335f, 0f, 0.6f);
                float bodyDirX = Custom.DirVec(self.bodyChunks[0].pos, self.bodyChunks[1].pos).x;
                // Airborne horizontal input rolls the body by pushing side chunks 2 and 3 in
                // opposite perpendicular directions. The push is 0.85 while the body's x speed
                // still trails the input in its direction (e.g. input 1, speed 0.4), else 0.5.
                if (self.AirBorne && self.inputWithDiagonals.Value.x != 0)
                {
                    bool inputDirAndPlayerMoveDirAreSame = self.inputWithDiagonals.Value.x > 0f ? self.inputWithDiagonals.Value.x > self.mainBodyChunk.vel.x : self.inputWithDiagonals.Value.x < self.mainBodyChunk.vel.x;
                    self.bodyChunks[2].vel += Custom.PerpendicularVector(Custom.DirVec(self.bodyChunks[2].pos, self.bodyChunks[3].pos)) * self.inputWithDiagonals.Value.x * (inputDirAndPlayerMoveDirAreSame ? 0.85f : 0.5f);
                    self.bodyChunks[3].vel += Custom.PerpendicularVector(Custom.DirVec(self.bodyChunks[3].pos, self.bodyChunks[2].pos)) * self.inputWithDiagonals.Value.x * (inputDirAndPlayerMoveDirAreSame ? 0.85f : 0.5f);
                }
                // Airborne, each of the first four chunks drifts along the body axis.
                // tentaclesMagnitude becomes the share of tentacles with stun under 5, so 3 of 4
                // gives 0.75.
                for (int n = 0; n < 4; n++)
                {
                    if (self.AirBorne)
                    {
                        self.bodyChunks[n].vel.x += bodyDirX * 0.35f;
                        tentaclesMagnitude = 0f;
                        for (int s = 0; s < self.tentacles.Length; s++)
                        {
                            tentaclesMagnitude += ((self.tentacles[s].stun >= 5) ? 0f : (1f / self.tentacles.Length));
                        }
                    }
                    else
                    {
                        // On the ground, damping goes from 0.98 to 0.9 with support, and above 0.1
                        // support each chunk gets a lift between 1.2 and 0.5.
                        self.bodyChunks[n].vel *= Mathf.Lerp(0.98f, 0.9f, tentaclesMagnitude);
                        if (tentaclesMagnitude > 0.1f)
                        {
                            self.bodyChunks[n].vel.y += Mathf.Lerp(1.2f, 0.5f, tentaclesMagnitude);
                        }
                    }
                }
                // Tilts the body: chunk 1 goes up and chunk 0 down by 1.9 × support, fading in as
                // speed rises from 1 to 7.
                self.bodyChunks[1].vel.y += 1.9f * tentaclesMagnitude * Mathf.InverseLerp(1f, 7f, self.mainBodyChunk.vel.magnitude);
                self.bodyChunks[0].vel.y -= 1.9f * tentaclesMagnitude * Mathf.InverseLerp(1f, 7f, self.mainBodyChunk.vel.magnitude);

                if (self.room == null)
                {
                    return;
                }
                // Leaves through a room-exit shortcut only after more than 60 frames in the room
                // with a direction held. The input must point into the entrance hole, and the
                // destination must exist and not be a shelter. Config must also allow it: any
                // exit, a destination with GhostAffected above 0.195, or a gate room on either
                // side when vultureGates is on.
                if (self.enteringShortCut == null && self.inputWithoutDiagonals.Value.AnyDirectionalInput && self.vars().timeinroom > 60)
                {
                    foreach (BodyChunk bodyChunk in self.bodyChunks)
                    {
                        foreach (IntVector2 offset in Custom.fourDirectionsAndZero)
                        {
                            if (self.room.GetTile(self.room.GetTilePosition(bodyChunk.pos) + offset).shortCut > -1 && self.room.shortcutData(self.room.GetTilePosition(bodyChunk.pos) + offset).shortCutType == ShortcutData.Type.RoomExit && new IntVector2(-self.inputWithoutDiagonals.Value.x, -self.inputWithDiagonals.Value.y) == self.room.ShorcutEntranceHoleDirection(self.room.GetTilePosition(bodyChunk.pos) + offset) && self.room.ShortcutLeadsTo(self.room.shortcutData(self.room.GetTilePosition(bodyChunk.pos) + offset)) != null && !self.room.ShortcutLeadsTo(self.room.shortcutData(self.room.GetTilePosition(bodyChunk.pos) + offset)).shelter && (Main.config.vultureAllRoomExits.Value || self.room.ShortcutLeadsTo(self.room.shortcutData(self.room.GetTilePosition(bodyChunk.pos) + offset)).GhostAffected() > 0.195f || (Main.config.vultureGates.Value && self.room.abstractRoom.gate) || (Main.config.vultureGates.Value && self.room.ShortcutLeadsTo(self.room.shortcutData(self.room.GetTilePosition(bodyChunk.pos) + offset)).gate)))
                            {
                                self.enteringShortCut = new IntVector2?(self.room.GetTilePosition(bodyChunk.pos) + offset);
                                // break ends only the offset loop, so a later body chunk may
                                // overwrite enteringShortCut.
                                break;
                            }
                        }
                    }
                }
                if (!self.hoverStill && movementConnection != default(MovementConnection))
                {
                    // While hanging, with every climbing tentacle gripping, a counter grows. After
                    // 5 frames with all tentacles climbing, or after 50 in any case, the tentacle
                    // chosen by TentacleMaxReleaseInd lets go each frame.
                    bool climbersAllGrip = true;
                    for (int i = 0; i < self.tentacles.Length; i++)
                    {
                        climbersAllGrip = (climbersAllGrip && (self.tentacles[i].hasAnyGrip || self.tentacles[i].mode != VultureTentacle.Mode.Climb));
                    }
                    if (self.hangingInTentacle && climbersAllGrip)
                    {
                        self.releaseGrippingTentacle += 1;
                        if (self.releaseGrippingTentacle > 5 && self.CheckTentacleModeAnd(VultureTentacle.Mode.Climb))
                        {
                            self.tentacles[self.TentacleMaxReleaseInd()].ReleaseGrip();
                        }
                        else if (self.releaseGrippingTentacle > 50)
                        {
                            self.tentacles[self.TentacleMaxReleaseInd()].ReleaseGrip();
                        }
                    }
                    else
                    {
                        self.releaseGrippingTentacle = 0;
                    }
                    bool wingSpace = true;
                    for (int i = 0; i < self.tentacles.Length; i++)
                    {
                        wingSpace = (wingSpace && self.tentacles[i].WingSpace());
                    }
                    // An active Miros laser forces flight and locks modes for 200 frames. It takes
                    // off only if 40 frames have passed since the last takeoff; otherwise
                    // tentacles just switch to Fly.
                    if (!self.safariControlled && self.IsMiros && self.isLaserActive() && self.CheckTentacleModeOr(VultureTentacle.Mode.Climb))
                    {
                        if (self.timeSinceLastTakeoff >= 40)
                        {
                            self.TakeOff();
                        }
                        else
                        {
                            for (int i = 0; i < self.tentacles.Length; i++)
                            {
                                self.tentacles[i].SwitchMode(VultureTentacle.Mode.Fly);
                            }
                        }
                        self.dontSwitchModesCounter = 200;
                    }
                    self.timeSinceLastTakeoff++;
                    // While dontSwitchModesCounter runs down, none of the takeoff or landing rules
                    // below apply.
                    if (self.dontSwitchModesCounter > 0)
                    {
                        self.dontSwitchModesCounter--;
                    }
                    else if (self.IsMiros)
                    {
                        // Miros order is takeoff, then switching to flight near open space, then
                        // landing. Takeoff needs terrain proximity above 5 at the destination, all
                        // tentacles climbing, upward speed over 4, upward movement, a clear
                        // 400-unit ray ahead and wing space.
                        if (!self.hoverStill && self.room.aimap.getTerrainProximity(movementConnection.DestTile) > 5 && self.CheckTentacleModeAnd(VultureTentacle.Mode.Climb) && self.mainBodyChunk.vel.y > 4f && self.moveDirection.y > 0f && SharedPhysics.RayTraceTilesForTerrain(self.room, self.room.GetTilePosition(self.mainBodyChunk.pos), self.room.GetTilePosition(self.mainBodyChunk.pos + self.moveDirection * 400f)) && wingSpace)
                        {
                            self.TakeOff();
                            self.dontSwitchModesCounter = 200;
                        }
                        else if (!self.hoverStill && self.room.aimap.getTerrainProximity(movementConnection.DestTile) > 4 && self.CheckTentacleModeOr(VultureTentacle.Mode.Climb) && (!self.safariControlled || destMode == VultureTentacle.Mode.Fly))
                        {
                            for (int i = 0; i < self.tentacles.Length; i++)
                            {
                                self.tentacles[i].SwitchMode(VultureTentacle.Mode.Fly);
                            }
                            self.dontSwitchModesCounter = 200;
                        }
                        else if (self.room.aimap.getTerrainProximity(movementConnection.DestTile) <= ((self.IsMiros) ? 4 : 8) && self.room.aimap.getAItile(movementConnection.DestTile).fallRiskTile.y != -1 && self.room.aimap.getAItile(movementConnection.DestTile).fallRiskTile.y > movementConnection.DestTile.y - 10 && self.CheckTentacleModeAnd(VultureTentacle.Mode.Fly) && (!self.safariControlled || destMode == VultureTentacle.Mode.Climb))
                        {
                            // Landing happens at terrain proximity of 4 or less (Miros) or 8 or
                            // less (others), with a fall-risk tile less than 10 tiles below the
                            // destination and all tentacles flying. Tentacles grip again with a
                            // 30-frame air brake.
                            for (int i = 0; i < self.tentacles.Length; i++)
                            {
                                self.tentacles[i].SwitchMode(VultureTentacle.Mode.Climb);
                            }
                            self.AirBrake(30);
                            self.dontSwitchModesCounter = 200;
                        }
                    }
                    else if (self.room.aimap.getTerrainProximity(movementConnection.DestTile) <= ((self.IsMiros) ? 4 : 8) && self.room.aimap.getAItile(movementConnection.DestTile).fallRiskTile.y != -1 && self.room.aimap.getAItile(movementConnection.DestTile).fallRiskTile.y > movementConnection.DestTile.y - 10 && self.CheckTentacleModeAnd(VultureTentacle.Mode.Fly) && (!self.safariControlled || destMode == VultureTentacle.Mode.Climb))
                    {
                        // Non-Miros vultures check landing before takeoff, so near the ground the
                        // landing rule wins.
                        for (int i = 0; i < self.tentacles.Length; i++)
                        {
                            self.tentacles[i].SwitchMode(VultureTentacle.Mode.Climb);
                        }
                        self.AirBrake(30);
                        self.dontSwitchModesCounter = 200;
                    }
                    else if (!self.hoverStill && self.room.aimap.getTerrainProximity(movementConnection.DestTile) > 5 && self.CheckTentacleModeAnd(VultureTentacle.Mode.Climb) && self.mainBodyChunk.vel.y > 4f && self.moveDirection.y > 0f && SharedPhysics.RayTraceTilesForTerrain(self.room, self.room.GetTilePosition(self.mainBodyChunk.pos), self.room.GetTilePosition(self.mainBodyChunk.pos + self.moveDirection * 400f)) && wingSpace && (!self.safariControlled || destMode == VultureTentacle.Mode.Fly))
                    {
                        // Non-Miros takeoff uses the same tests as the Miros one; under safari
                        // control it also needs jmp to have requested Fly.
                        self.TakeOff();
                        self.dontSwitchModesCounter = 200;
                    }
                }
                bool noGrip = true;
                for (int i = 0; i < self.tentacles.Length; i++)
                {
                    noGrip = (noGrip && !self.tentacles[i].hasAnyGrip);
                }
                // Falling faster than 10, with all tentacles climbing and none gripping, switches
                // to flight and calls MakeColorWave with a random 10 to 19, since int Random.Range
                // excludes 20.
                if (self.mainBodyChunk.vel.y < -10f && self.CheckTentacleModeAnd(VultureTentacle.Mode.Climb) && noGrip && self.landingBrake < 1 && (!self.safariControlled || destMode == VultureTentacle.Mode.Fly))
                {
                    for (int i = 0; i < self.tentacles.Length; i++)
                    {
                        self.tentacles[i].SwitchMode(VultureTentacle.Mode.Fly);
                    }
                    if (self.graphicsModule != null)
                    {
                        (self.graphicsModule as VultureGraphics).MakeColorWave(UnityEngine.Random.Range(10, 20));
                    }
                }
                
                bool noneFlying = true;
                for (int i = 0; i < self.tentacles.Length; i++)
                {
                    noneFlying = (noneFlying && self.tentacles[i].mode != VultureTentacle.Mode.Fly);
                }
                // wingFlapAmplitude rises by 1/30 up to 1 while any tentacle flies, and is 0 when
                // none fly.
                if (self.CheckTentacleModeOr(VultureTentacle.Mode.Fly))
                {
                    self.wingFlapAmplitude = Mathf.Clamp(self.wingFlapAmplitude + 0.033333335f, 0f, 1f);
                }
                else if (noneFlying)
                {
                    self.wingFlapAmplitude = 0f;
                }
                else
                {
                    self.wingFlapAmplitude = Mathf.Clamp(self.wingFlapAmplitude + 0.0125f, 0f, 0.5f);
                }
                // hoverPos resets when hovering starts or the body drifts over 60 from it. Chunks
                // are then damped and pulled toward it by at most 0.6 × support per frame, since
                // the clamped offset over 10 is at most 1.
                if (self.hoverStill)
                {
                    if (!self.lastHoverStill || !Custom.DistLess(self.mainBodyChunk.pos, self.room.MiddleOfTile(self.hoverPos), 60f))
                    {
                        self.hoverPos = self.room.GetTilePosition(self.mainBodyChunk.pos); 
                    }
                    self.bodyChunks[1].vel.y += 0.1f * tentaclesMagnitude;
                    for (int i = 0; i < 4; i++)
                    {
                        self.bodyChunks[i].vel *= Mathf.Lerp(1f, 0.9f, tentaclesMagnitude);
                        self.bodyChunks[i].vel += 0.6f * tentaclesMagnitude * Vector2.ClampMagnitude(self.room.MiddleOfTile(self.hoverPos) - self.mainBodyChunk.pos, 10f) / 10f;
                    }
                }
                else if (movementConnection != default(MovementConnection))
                {
                    float tautLimit = 1f;
                    Vector2? nearestGrabDest = null;
                    float nearestGrabDestDist = float.MaxValue;
                    VultureTentacle nearestGrabTentacle = null;
                    List<float> list = new List<float>();
                    float idealLengthShare = 0.55f;
                    // While Snapping the tentacle analysis is skipped, leaving tautLimit at 1 with
                    // no height or grab pull.
                    if (!self.Snapping)
                    {
                        for (int i = 0; i < self.tentacles.Length; i++)
                        {
                            // Factor below 1 only for gripping tentacles pulled taut against the
                            // move direction; tautLimit keeps the smallest across tentacles and later
                            // damps movement.
                            float tautFactor = (self.tentacles[i].mode == VultureTentacle.Mode.Fly || !self.tentacles[i].hasAnyGrip) ? 1f : Mathf.Lerp(1f, Mathf.InverseLerp(-1f, 0f, Vector2.Dot((self.tentacles[i].Tip.pos - self.tentacles[i].FloatBase).normalized, self.moveDirection)), (self.tentacles[i].Tip.pos - self.tentacles[i].FloatBase).magnitude / self.tentacles[i].idealLength);
                            tautLimit = Mathf.Min(tautLimit, tautFactor);
                            if (self.tentacles[i].attachedAtTip)
                            {
                                // Each attached tip gives a target height: its y, plus idealLength
                                // × 0.55 when it lies below the body. A tip at y 100 with
                                // idealLength 140 gives 177.
                                float item = self.tentacles[i].Tip.pos.y + ((self.tentacles[i].Tip.pos.y < self.mainBodyChunk.pos.y) ? self.tentacles[i].idealLength : 0f) * idealLengthShare;
                                list.Add(item);
                            }
                            // A climbing tentacle that is not attached pushes its connected chunk
                            // away from its tip by 0.8 divided by the tentacle count.
                            if (!self.tentacles[i].attachedAtTip && self.tentacles[i].mode == VultureTentacle.Mode.Climb) self.tentacles[i].connectedChunk.vel -= (self.tentacles[i].Tip.pos - self.tentacles[i].connectedChunk.pos).normalized * 0.8f / self.tentacles.Length;
                            // Among free tentacles with a grab point, keeps the one whose point is
                            // nearest a spot 500 units ahead. Starting at float.MaxValue makes the
                            // first candidate qualify.
                            if (self.tentacles[i].floatGrabDest != null && !self.tentacles[i].hasAnyGrip && Custom.DistLess(self.mainBodyChunk.pos + self.moveDirection * 500f, self.tentacles[i].floatGrabDest.Value, nearestGrabDestDist))
                            {
                                nearestGrabDest = new Vector2?(self.tentacles[i].floatGrabDest.Value);
                                nearestGrabDestDist = Custom.Dist(self.mainBodyChunk.pos + self.moveDirection * 500f, self.tentacles[i].floatGrabDest.Value);
                                nearestGrabTentacle = self.tentacles[i];
                            }
                        }
                    }
                    float heightCorrection = 0f;
                    // Height correction applies only without vertical input: Main.Merge of the tip
                    // heights minus body y, multiplied by 520 in the steering target below.
                    if (list.Count > 0 && self.inputWithDiagonals.Value.y == 0)
                    {
                        heightCorrection = Main.Merge(list) - self.mainBodyChunk.pos.y;
                    }
                    Vector2 grabDestPull = default(Vector2);
                    if (nearestGrabDest != null)
                    {
                        // The grab pull aims 0.55 × idealLength from the grab point toward the
                        // body's height. It is stretched to 400 units without vertical input and
                        // 170 with it.
                        grabDestPull = (nearestGrabDest.Value + new Vector2(0f, ((nearestGrabDest.Value.y < self.mainBodyChunk.pos.y) ? nearestGrabTentacle.idealLength : (-nearestGrabTentacle.idealLength)) * idealLengthShare) - self.mainBodyChunk.pos).normalized * (self.inputWithDiagonals.Value.y == 0 ? 400f : 170f);
                    }
                    Vector2 moveDir = Custom.DirVec(self.mainBodyChunk.pos, self.room.MiddleOfTile(movementConnection.destinationCoord) + (nearestGrabDest != null ? grabDestPull : new Vector2(0f, heightCorrection * 520f)));
                    // Steering is averaged half and half with the connection's grid step, clamped
                    // to one tile per axis.
                    moveDir = Vector2.Lerp(moveDir, IntVector2.ClampAtOne(movementConnection.DestTile - movementConnection.StartTile).ToVector2(), 0.5f);
                    // Taut tentacles slow sideways motion strongly and vertical motion slightly:
                    // at tautLimit 0, x keeps 0.425 and y keeps 0.95.
                    moveDir.x *= Mathf.Lerp(tautLimit, 1f, 0.425f);
                    moveDir.y *= Mathf.Lerp(tautLimit, 1f, 0.95f);
                    // Airborne with input flight, vertical steering is dropped. With
                    // safariVultureFlight on, upward or undefined destinations add 3.5 lift to
                    // chunk 1, and downward ones lower wingFlap by 1/70.
                    if (self.AirBorne)
                    {
                        if (Main.config.safariVultureFlight.Value == false)
                        {
                            moveDir.y = 0f;
                        }
                        else if (movementConnection.destinationCoord.y > movementConnection.startCoord.y || !movementConnection.destinationCoord.TileDefined)
                        {
                            self.bodyChunks[1].vel.y += 3.5f;

                        }
                        else if (movementConnection.destinationCoord.y < movementConnection.startCoord.y)
                        {
                            self.wingFlap -= 1f / 70f;
                        }
                    }
                    if (!self.AirBorne)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            self.bodyChunks[i].vel += moveDir * (self.AirBorne ? 0.3f : 1.2f) * tentaclesMagnitude;
                        }
                    }
                    
                    MovementConnection movementConnection2 = movementConnection;
                    for (int num40 = 0; num40 < 3; num40++)
                    {
                        MovementConnection movementConnection3 = (self.AI.pathFinder as VulturePather).FollowPath(movementConnection2.destinationCoord, false);
                        movementConnection2 = movementConnection3;
                    }
                    // moveDirection adds half the connection's tile direction to its old value and
                    // renormalizes, so it turns gradually.
                    self.moveDirection = (self.moveDirection + Custom.DirVec(movementConnection.StartTile.ToVector2(), movementConnection.DestTile.ToVector2()) * 0.5f).normalized;
                }
                // b6 becomes true if any tentacle lacks grip; thrusters need that, plus no
                // hovering, no hanging and being on the ground.
                bool b6 = false;
                for (int i = 0; i < self.tentacles.Length; i++)
                {
                    b6 = (b6 || !self.tentacles[i].hasAnyGrip);
                }
                if (!self.hoverStill && !self.hangingInTentacle && b6 && !self.AirBorne)
                {
                    float maxUtility = 0f;
                    int maxUtilityIndex = -1;
                    for (int i = 0; i < self.thrusters.Length; i++)
                    {
                        float utility = self.thrusters[i].Utility();
                        if (utility > maxUtility)
                        {
                            maxUtility = utility;
                            maxUtilityIndex = i;
                        }
                    }
                    // The best thruster utility is scaled by jetFuel, and above 0.05 that thruster
                    // fires for 10 to 30 frames. Utility 0.225 gives 10 + 0.5 × 20 = 20 frames.
                    maxUtility *= self.jetFuel;
                    if (maxUtility > 0.05f)
                    {
                        self.thrusters[maxUtilityIndex].Activate(10 + (int)(Mathf.InverseLerp(0.05f, 0.4f, maxUtility) * 20f));
                    }
                }
                // With no snap running, tuskCharge grows 0.025 per frame when prey is in range or
                // the vulture is airborne, and falls 1/90 otherwise, within 0 to 1. A full charge
                // takes 40 frames and emptying takes 90.
                if (self.snapFrames == 0)
                {
                    if (self.AI.preyInTuskChargeRange || self.AirBorne)
                    {
                        self.tuskCharge = Mathf.Clamp(self.tuskCharge + 0.025f, 0f, 1f);
                    }
                    else
                    {
                        self.tuskCharge = Mathf.Clamp(self.tuskCharge - 0.011111111f, 0f, 1f);
                    }
                }
                else
                {
                    Vector2 snapTarget = self.snapAtPos;
                    if (self.snapAt != null)
                    {
                        snapTarget = self.snapAt.pos;
                    }
                    // Snapping pulls the main chunk 1 per frame toward the target. ChargingSnap
                    // pulls chunk 1 back by 0.5 and, on the ground, damps all four chunks more as
                    // support grows.
                    if (self.Snapping)
                    {
                        self.mainBodyChunk.vel += Custom.DirVec(self.mainBodyChunk.pos, snapTarget) * 1f;
                    }
                    else if (self.ChargingSnap)
                    {
                        self.bodyChunks[1].vel -= Custom.DirVec(self.bodyChunks[1].pos, snapTarget) * 0.5f;
                        if (!self.AirBorne)
                        {
                            for (int num39 = 0; num39 < 4; num39++)
                            {
                                self.bodyChunks[num39].vel *= Mathf.Lerp(1f, 0.2f, tentaclesMagnitude);
                            }
                        }
                    }
                    // snapFrames counts down here each frame. VultureChargingSnap treats values
                    // above 32 as charging, and VultureSnapping treats 1 to 32 as snapping.
                    self.snapFrames--;
                }
                self.lastHoverStill = self.hoverStill;
                if (movementConnection != default(MovementConnection))
                {
                    self.lastConnection = movementConnection;
                }
                // When Main.CanAccessBorderExit accepts the position with arguments 25, 15 and
                // 100, the vulture calls AccessBorderExit with SkyExit.
                if (Main.CanAccessBorderExit(self.abstractCreature.pos, self.room, 25, 15, 100))
                {
                    self.AccessBorderExit(AbstractRoomNode.Type.SkyExit);
                }
            }
        }
        
        /// <summary>
        /// A controlled vulture charges while snapFrames exceeds 32. A snapFrames of 50 charges for
        /// 18 frames and then snaps for 32.
        /// </summary>
        public static bool VultureChargingSnap(Main.VultureChargingSnap_orig orig, Vulture self)
        {
            if (Main.isParasiteControlled(self))
            {
                return self.snapFrames > 0 && self.snapFrames > 32;
            }
            return orig(self);
        }
        /// <summary>
        /// Consumes the flag set by VultureViolence: the first laser request while it is set is
        /// dropped and the flag is cleared; requests without the flag go to orig.
        /// </summary>
        public static void MirosFireLaser(On.Vulture.orig_FireLaser orig, Vulture self)
        {
            if (Main.disallowMirosLaser)
            {
                Main.disallowMirosLaser = false;
            }
            else orig(self);
        }
        /// <summary>
        /// Snapping covers 1 to 32 inclusive, which complements VultureChargingSnap so the two
        /// states never overlap.
        /// </summary>
        public static bool VultureSnapping(Main.VultureSnapping_orig orig, Vulture self)
        {
            if (Main.isParasiteControlled(self))
            {
                return self.snapFrames > 0 && !(self.snapFrames > 32);
            }
            return orig(self);
        }
        /// <summary>
        /// A controlled vulture keeps the larger of its current and the new stun, instead of
        /// calling orig. At 25 or more, or after a player or scavenger has held the kill tag for
        /// over 150 frames, it drops everything.
        /// </summary>
        public static void VultureStun(On.Vulture.orig_Stun orig, Vulture self, int st)
        {
            if (Main.isParasiteControlled(self))
            {
                self.stun = Mathf.Max(self.stun, st);
                if (self.stun >= 25 || (self.killTagCounter > 150 && self.killTag != null && (self.killTag.realizedCreature is Player || self.killTag.realizedCreature is Scavenger))) self.LoseAllGrasps();
            }
            else orig(self, st);
        }

        /// <summary>
        /// For a controlled king, once grabDelay runs out, it first tries the solid tile nearest
        /// desiredGrabPos within 10 tiles. It then casts a random ray from the base to within
        /// idealLength of desiredGrabPos and takes the first beam before any solid tile. A
        /// candidate replaces grabDest only when GripPointAttractiveness rates it higher.
        /// </summary>
        public static void VultureTentacleFindGrabPos(On.VultureTentacle.orig_FindGrabPos orig, VultureTentacle self, ref List<IntVector2>? path)
        {
            if (Main.isParasiteControlled(self.vulture) && self.vulture.IsKing)
            {
                if (self.grabDelay > 0)
                {
                    self.grabDelay--;
                }
                else
                {
                    IntVector2? closestSolid = self.ClosestSolid(self.room.GetTilePosition(self.desiredGrabPos), 10, 10f);
                    if (closestSolid != null)
                    {
                        IntVector2? firstSolid = SharedPhysics.RayTraceTilesForTerrainReturnFirstSolid(self.room, self.BasePos, closestSolid.Value);
                        // firstSolid is read without a null check; this relies on the ray trace
                        // finding a solid tile when the closest-solid search did.
                        if (self.grabDest == null || self.GripPointAttractiveness(firstSolid.Value) > self.GripPointAttractiveness(self.grabDest.Value))
                        {
                            // The grab point is the tentacle base clamped into the 22-unit square
                            // around the solid tile's centre, the side of that tile nearest the
                            // base.
                            Vector2 posInTile = Custom.RestrictInRect(self.FloatBase, FloatRect.MakeFromVector2(self.room.MiddleOfTile(firstSolid.Value) - new Vector2(11f, 11f), self.room.MiddleOfTile(firstSolid.Value) + new Vector2(11f, 11f)));
                            self.MoveGrabDest(posInTile, ref path);
                        }
                    }
                    Vector2 rayEnd = self.desiredGrabPos + Custom.DegToVec(Random.value * 360f) * Random.value * self.idealLength;
                    // RayTraceTilesList fills path with the ray's tiles and returns their count;
                    // the same list is then passed on to MoveGrabDest.
                    int tileCount = self.room.RayTraceTilesList(self.BasePos.x, self.BasePos.y, self.room.GetTilePosition(rayEnd).x, self.room.GetTilePosition(rayEnd).y, ref path);
                    for (int i = 0; i < tileCount; i++)
                    {
                        if (self.room.GetTile(path[i]).Solid)
                        {
                            break;
                        }
                        if ((self.room.GetTile(path[i]).horizontalBeam || self.room.GetTile(path[i]).verticalBeam) && (self.grabDest == null || self.GripPointAttractiveness(path[i]) > self.GripPointAttractiveness(self.grabDest.Value)))
                        {
                            self.MoveGrabDest(self.room.MiddleOfTile(path[i]), ref path);
                            return;
                        }
                    }
                }
            }
            else orig(self, ref path);
        }

        /// <summary>
        /// Controlled, non-limp tentacles get a replacement update; with safariVultureFlight on,
        /// only those not in Fly mode. The base follows the connected chunk, the tile path advances
        /// by tileTentacleUpdateSpeed and segments update. Then either a shortcut pull or the Climb
        /// logic (grip, hang, reach) or Fly logic (flapping and lift) runs, followed by the woosh
        /// sound.
        /// </summary>
        public static void VultureTentacleUpdate(On.VultureTentacle.orig_Update orig, VultureTentacle self)
        {
            if (Main.isParasiteControlled(self.vulture) && !self.limp && (!Main.config.safariVultureFlight.Value || self.mode != VultureTentacle.Mode.Fly))
            {
                if (self.connectedChunk != null)
                {
                    self.MoveBase(self.owner.room.GetTilePosition(self.connectedChunk.pos), ref self.scratchPath);
                }
                // updateCounter accumulates fractional speed, and a tile step runs each time it
                // reaches 1; speed 0.5 steps every second frame.
                self.updateCounter += self.tProps.tileTentacleUpdateSpeed;
                if (self.updateCounter >= 1f)
                {
                    self.pullsThisTick = self.tProps.maxPullTilesPerTick;
                    if (self.limp)
                    {
                        self.Gravity();
                    }
                    else if (self.grabPath.Count > 0)
                    {
                        self.AlignWithGrabPath(ref self.scratchPath);
                    }
                    self.AdjustLength(ref self.scratchPath);
                    self.updateCounter -= 1f;
                }
                self.goForGoalPower = 1f;
                self.backtrackFrom = -1;
                for (int i = 0; i < self.tChunks.Length; i++)
                {
                    self.tChunks[i].Update();
                }
                // While entering a shortcut, segments are pulled toward the entrance tile by up to
                // 5 per frame, and the tile path loses one segment per frame down to one.
                if (self.vulture.enteringShortCut != null)
                {
                    self.retractFac = Mathf.Min(0f, self.retractFac - 0.1f);
                    for (int j = 0; j < self.tChunks.Length; j++)
                    {
                        self.tChunks[j].vel += Vector2.ClampMagnitude(self.room.MiddleOfTile(self.vulture.enteringShortCut.Value) - self.tChunks[j].pos, 50f) / 10f;
                    }
                    if (self.segments.Count > 1)
                    {
                        self.segments.RemoveAt(self.segments.Count - 1);
                    }
                }
                else
                {
                    // attachedAtTip is cleared every frame; the Climb branch sets it again only
                    // when the tip is within 40 of its grab point.
                    self.attachedAtTip = false;
                    // idealLength blends by flyingMode from 140 (king 180) when climbing to 220
                    // (king 270) when fully flying.
                    self.idealLength = Mathf.Lerp(20f * (self.vulture.IsKing ? 9f : 7f), 20f * (self.vulture.IsKing ? 13.5f : 11f), self.flyingMode);
                    if (self.stun > 0)
                    {
                        self.stun--;
                    }
                    // Wing damage causes stuns. pow(random, 0.25) lies in 0..1, so wingHealth of
                    // 0.5 or more never triggers one. At 0.3 the chance per frame is 1 − 0.6⁴ ≈
                    // 0.87.
                    if (Mathf.Pow(Random.value, 0.25f) > 2f * (self.vulture.State as Vulture.VultureState).wingHealth[self.tentacleNumber])
                    {
                        // Stun length is lerp(-2, 12) over a random power that grows steeper with
                        // health, so healthier wings get shorter stuns. Results of 0 or below
                        // leave stun unchanged through Max.
                        self.stun = Mathf.Max(self.stun, (int)Mathf.Lerp(-2f, 12f, Mathf.Pow(Random.value, 0.5f + 20f * Mathf.Max(0f, (self.vulture.State as Vulture.VultureState).wingHealth[self.tentacleNumber]))));
                    }
                    // This limp value affects only the physics below; the entry test used the
                    // previous frame's value.
                    self.limp = (!self.vulture.Consious || self.stun > 0);
                    if (self.limp)
                    {
                        self.floatGrabDest = null;
                        for (int l = 0; l < self.tChunks.Length; l++)
                        {
                            self.tChunks[l].vel *= 0.9f;
                            Tentacle.TentacleChunk tentacleChunk = self.tChunks[l];
                            tentacleChunk.vel.y = tentacleChunk.vel.y - 0.5f;
                        }
                    }
                    for (int m = 0; m < self.tChunks.Length; m++)
                    {
                        self.tChunks[m].rad = self.TentacleContour(self.tChunks[m].tPos);
                        // Before any backtrack point, a segment closer than 30 to the one two back
                        // is pushed away by a tenth of the shortfall. The first two segments
                        // instead point away from the other wing's root at 2 and 1.2.
                        if (self.backtrackFrom == -1 || m < self.backtrackFrom)
                        {
                            if (m > 1 && Custom.DistLess(self.tChunks[m].pos, self.tChunks[m - 2].pos, 30f))
                            {
                                self.tChunks[m].vel -= Custom.DirVec(self.tChunks[m].pos, self.tChunks[m - 2].pos) * (30f - Vector2.Distance(self.tChunks[m].pos, self.tChunks[m - 2].pos)) * 0.1f;
                            }
                            else if (m <= 1)
                            {
                                self.tChunks[m].vel = Custom.DirVec(self.OtherTentacle.connectedChunk.pos, self.connectedChunk.pos) * ((m == 0) ? 2f : 1.2f);
                            }
                        }
                        if (self.room.PointSubmerged(self.tChunks[m].pos))
                        {
                            self.tChunks[m].vel *= 0.5f;
                        }
                        // The collision sound plays on the first contact frame on an axis when the
                        // segment moved more than 6 on it, with volume rising up to 16.
                        if (self.tChunks[m].contactPoint.x != 0 && self.tChunks[m].lastContactPoint.x == 0 && Mathf.Abs(self.tChunks[m].pos.x - self.tChunks[m].lastPos.x) > 6f)
                        {
                            self.room.PlaySound(SoundID.Vulture_Tentacle_Collide_Terrain, self.tChunks[m].pos, Mathf.InverseLerp(6f, 16f, Mathf.Abs(self.tChunks[m].pos.x - self.tChunks[m].lastPos.x)), 1f);
                        }
                        else if (self.tChunks[m].contactPoint.y != 0 && self.tChunks[m].lastContactPoint.y == 0 && Mathf.Abs(self.tChunks[m].pos.y - self.tChunks[m].lastPos.y) > 6f)
                        {
                            self.room.PlaySound(SoundID.Vulture_Tentacle_Collide_Terrain, self.tChunks[m].pos, Mathf.InverseLerp(6f, 16f, Mathf.Abs(self.tChunks[m].pos.y - self.tChunks[m].lastPos.y)), 1f);
                        }
                    }
                    if (!self.limp)
                    {
                        if (self.mode == VultureTentacle.Mode.Climb)
                        {
                            // The tip snaps onto the grab point once within 40 with no backtrack
                            // active, and its velocity is zeroed that frame.
                            if (self.floatGrabDest != null && Custom.DistLess(self.tChunks[self.tChunks.Length - 1].pos, self.floatGrabDest.Value, 40f) && self.backtrackFrom == -1)
                            {
                                self.tChunks[self.tChunks.Length - 1].pos = self.floatGrabDest.Value;
                                self.tChunks[self.tChunks.Length - 1].vel *= 0f;
                                self.attachedAtTip = true;
                            }
                            // Climb lowers flyingMode by 0.025 per frame; Fly raises it by 0.05.
                            self.flyingMode -= 0.025f;
                            self.Tip.collideWithTerrain = !self.attachedAtTip;
                            self.UpdateDesiredGrabPos();
                            // For non-Miros vultures, tentacle 0 pairs with chunk 3 and others
                            // with chunk 2; Miros vultures alternate by even and odd index.
                            bool isLeft = self.tentacleNumber == 0;
                            if (self.vulture.IsMiros)
                            {
                                isLeft = (self.tentacleNumber % 2 == 0);
                            }
                            BodyChunk bodyChunk = isLeft ? self.vulture.bodyChunks[3] : self.vulture.bodyChunks[2];
                            self.segmentsGrippingTerrain = 0;
                            for (int n = 0; n < self.tChunks.Length; n++)
                            {
                                self.tChunks[n].vel *= Mathf.Lerp(0.95f, 0.85f, self.Support());
                                // On an attached tentacle, gripping segments are counted and push
                                // the earlier segments apart. Other segments float up 0.1, follow
                                // the body at a tenth, and reach with strength by kind (Miros,
                                // king, other) when no grip exists.
                                if (self.attachedAtTip && (self.backtrackFrom == -1 || n < self.backtrackFrom) && self.GripTerrain(n))
                                {
                                    self.segmentsGrippingTerrain++;
                                    for (int k = n - 1; k > 0; k--)
                                    {
                                        self.PushChunksApart(n, k);
                                    }
                                }
                                else
                                {
                                    Tentacle.TentacleChunk tentacleChunk2 = self.tChunks[n];
                                    tentacleChunk2.vel.y = tentacleChunk2.vel.y + 0.1f;
                                    self.tChunks[n].vel += self.connectedChunk.vel * 0.1f;
                                    if (!self.hasAnyGrip)
                                    {
                                        if (self.floatGrabDest != null)
                                        {
                                            self.tChunks[n].vel += Custom.DirVec(self.tChunks[n].pos, self.floatGrabDest.Value) * ((self.vulture.IsMiros) ? 2.1f : (self.vulture.IsKing ? 1.6f : 0.3f));
                                        }
                                        else
                                        {
                                            Tentacle.TentacleChunk tentacleChunk3 = self.tChunks[n];
                                            // With no grab point, the segment reaches for a spot
                                            // 70 units beyond desiredGrabPos along the
                                            // base-to-target line, 2.5 times harder while
                                            // landingBrake is active.
                                            tentacleChunk3.vel += Custom.DirVec(self.tChunks[n].pos, self.desiredGrabPos + Custom.DirVec(self.FloatBase, self.desiredGrabPos) * 70f) * ((self.vulture.IsMiros) ? 3.4f : (self.vulture.IsKing ? 2.02f : 0.6f)) * ((self.vulture.landingBrake > 0) ? 2.5f : 1f);
                                        }
                                    }
                                }
                                // Every segment is pushed away from the paired side chunk, by 0.5
                                // for the first and 0.5/(n+1) further along.
                                self.tChunks[n].vel += Custom.DirVec(bodyChunk.pos, self.tChunks[n].pos) * 0.5f / ((float)n + 1f);
                            }
                            if (self.attachedAtTip)
                            {
                                self.framesWithoutReaching = 0;
                                // The hang check needs a clear line from base to grabDest. Beyond
                                // idealLength the body moves 20% of the way toward 0.9 ×
                                // idealLength: at idealLength 140 and distance 160 it moves (126 −
                                // 160) × 0.2 = 6.8 toward the tip. Beyond 0.9 × idealLength,
                                // hangingInTentacle is set.
                                if (SharedPhysics.RayTraceTilesForTerrain(self.room, self.BasePos, self.grabDest.Value))
                                {
                                    if (!Custom.DistLess(self.Tip.pos, self.connectedChunk.pos, self.idealLength))
                                    {
                                        Vector2 toBody = Custom.DirVec(self.Tip.pos, self.connectedChunk.pos);
                                        float tipDist = Vector2.Distance(self.Tip.pos, self.connectedChunk.pos);
                                        float targetDist = self.idealLength * 0.9f;
                                        self.connectedChunk.pos += toBody * (targetDist - tipDist) * 0.2f;
                                        self.connectedChunk.vel += toBody * (targetDist - tipDist) * 0.2f;
                                    }
                                    if (!Custom.DistLess(self.Tip.pos, self.connectedChunk.pos, self.idealLength * 0.9f))
                                    {
                                        self.vulture.hangingInTentacle = true;
                                    }
                                }
                                if (self.playGrabSound)
                                {
                                    self.room.PlaySound(SoundID.Vulture_Tentacle_Grab_Terrain, self.Tip.pos);
                                    self.playGrabSound = false;
                                }
                            }
                            else
                            {
                                self.playGrabSound = true;
                                self.FindGrabPos(ref self.scratchPath);
                                self.framesWithoutReaching++;
                                // After more than 60 frames unattached with no grab point, a
                                // climbing tentacle gives up and switches to Fly.
                                if ((float)self.framesWithoutReaching > 60f && self.floatGrabDest == null)
                                {
                                    self.framesWithoutReaching = 0;
                                    self.SwitchMode(VultureTentacle.Mode.Fly);
                                }
                            }
                            // When the other wing flies and this one has no grip, it follows after
                            // 30 frames with terrain proximity of 3 or more, or after 100
                            // regardless.
                            if (self.OtherTentacle.mode == VultureTentacle.Mode.Fly)
                            {
                                self.otherTentacleIsFlying++;
                                if (!self.hasAnyGrip && (((self.otherTentacleIsFlying > 30 && self.room.aimap.getTerrainProximity(self.BasePos) >= 3)) || self.otherTentacleIsFlying > 100))
                                {
                                    self.SwitchMode(VultureTentacle.Mode.Fly);
                                    self.otherTentacleIsFlying = 0;
                                }
                            }
                            else
                            {
                                self.otherTentacleIsFlying = 0;
                            }
                        }
                        else if (self.mode == VultureTentacle.Mode.Fly)
                        {

                            bool touchingTerrain = false;
                            self.flyingMode += 0.05f;
                            for (int i3 = 0; i3 < self.tChunks.Length; i3++)
                            {
                                self.tChunks[i3].vel *= 0.95f;
                                Tentacle.TentacleChunk tentacleChunk5 = self.tChunks[i3];
                                tentacleChunk5.vel.x = tentacleChunk5.vel.x + self.tentacleDir * 0.85f;
                                bool isLeft = self.tentacleNumber == 0;
                                if (self.vulture.IsMiros)
                                {
                                    isLeft = (self.tentacleNumber % 2 == 0);
                                }
                                // Each segment's target lies toward the opposite side chunk,
                                // averaged with a horizontal line outward. It is then swung
                                // perpendicular by (wingFlap − 0.5) × 2 × lerp(200, 600) of
                                // amplitude, so at flap 1 with full amplitude the swing is 600.
                                Vector2 chunkTarget = self.connectedChunk.pos - Custom.DirVec(self.connectedChunk.pos, isLeft ? self.vulture.bodyChunks[3].pos : self.vulture.bodyChunks[2].pos) * self.idealLength * self.tChunks[i3].tPos;
                                chunkTarget = Vector2.Lerp(chunkTarget, self.connectedChunk.pos + new Vector2(self.tentacleDir * self.idealLength * self.tChunks[i3].tPos, 0f), 0.5f);
                                Vector2 flapDir = Custom.PerpendicularVector((self.connectedChunk.pos - chunkTarget).normalized) * (isLeft ? -1f : 1f);
                                chunkTarget += flapDir * (self.vulture.wingFlap - 0.5f) * 2f * Mathf.Lerp(200f, 600f, self.vulture.wingFlapAmplitude);
                                // The pull toward that target is capped at 5 per frame and falls
                                // to 20% at zero amplitude.
                                self.tChunks[i3].vel += Vector2.ClampMagnitude(chunkTarget - self.tChunks[i3].pos, 30f) / 30f * 5f * Mathf.Lerp(0.2f, 1f, self.vulture.wingFlapAmplitude);
                                if (self.tChunks[i3].contactPoint.x != 0 || self.tChunks[i3].contactPoint.y != 0)
                                {
                                    touchingTerrain = true;
                                }
                            }
                            float wingShare = 0.5f;
                            if (self.vulture.IsMiros)
                            {
                                // A Miros splits 1.4 of lift share across its tentacles: 0.35 each
                                // with four.
                                wingShare = 1.4f / (float)self.vulture.tentacles.Length;
                            }
                            // flapLift is the flap change since last frame times 23. When it is
                            // exactly 0, midFlapFactor weights lift by closeness to mid-flap: flap
                            // 0.75 gives 0.5.
                            float flapLift = (self.vulture.wingFlap - self.vulture.vars().lastwingflap) * 23f;
                            float midFlapFactor = (flapLift == 0) ? (1f - Mathf.Abs((self.vulture.wingFlap - 0.5f) * 2f)) : 1f;
                            // Downstrokes keep 20%, upstrokes with a neutral desired flap keep
                            // 35%, and flaps in the lower half keep 46.5%, before wingpowerupwards
                            // scales the result.
                            if (flapLift < 0f) flapLift *= 0.2f;
                            if (self.vulture.vars().desiredwingflap == 0.5f && flapLift > 0f) flapLift *= 0.35f;
                            if (self.vulture.wingFlap < 0.5f) flapLift *= 0.465f;
                            flapLift *= self.vulture.vars().wingpowerupwards;
                            // Example: wingShare 0.5, flapLift 0.46, full amplitude and midFlapFactor 1 gives (0.5 +
                            // 0.23)² × 5.6 ≈ 2.98 upward speed.
                            self.vulture.bodyChunks[1].vel.y += Mathf.Pow(wingShare + wingShare * flapLift, 2f) * 5.6f * Mathf.Lerp(0.5f, 1f, self.vulture.wingFlapAmplitude) * midFlapFactor;
                            // The sideways force on chunk 1 is 2.6 × (share + share × lift),
                            // opposite to tentacleDir.
                            self.vulture.bodyChunks[1].vel.x += (wingShare + wingShare * flapLift) * -2.6f * self.tentacleDir * Mathf.Lerp(0.5f, 1f, self.vulture.wingFlapAmplitude);
                            // Input x positive for the wing on chunk 2 (negative otherwise) pulls
                            // this wing's root toward the other root by flapLift × 1.85.
                            bool inputAway = self.vulture.inputWithDiagonals.HasValue && ((self.connectedChunk == self.vulture.bodyChunks[2]) ? (self.vulture.inputWithDiagonals.Value.x > 0f) : (self.vulture.inputWithDiagonals.Value.x < 0f));
                            if (inputAway)
                            {
                                self.connectedChunk.vel.x += Custom.DirVec(self.connectedChunk.pos, (self.connectedChunk == self.vulture.bodyChunks[2]) ? self.vulture.bodyChunks[3].pos : self.vulture.bodyChunks[2].pos).x * flapLift * 1.85f;
                            }
                            // If the other wing is stunned and this one is not, all four body
                            // chunks are pushed away from this tip by 0.4 × the squared lift term.
                            if (self.OtherTentacle.stun > 0 && self.stun < 1)
                            {
                                for (int i = 0; i < 4; i++)
                                {
                                    self.vulture.bodyChunks[i].vel += Custom.DirVec(self.Tip.pos, self.vulture.bodyChunks[i].pos) * Mathf.Pow(wingShare + wingShare * flapLift, 2f) * 0.4f * Mathf.Lerp(0.5f, 1f, self.vulture.wingFlapAmplitude);
                                }
                            }
                            if (touchingTerrain)
                            {
                                self.framesOfHittingTerrain++;
                            }
                            else
                            {
                                self.framesOfHittingTerrain--;
                            }
                            // framesOfHittingTerrain counts up on contact frames and down on clear
                            // ones, held within 0 to 30.
                            self.framesOfHittingTerrain = Custom.IntClamp(self.framesOfHittingTerrain, 0, 30);
                            self.UpdateDesiredGrabPos();
                            self.FindGrabPos(ref self.scratchPath);
                            // Finding a grab point without jmp held lands the wing: it switches to
                            // Climb, with a 30-frame air brake if every tentacle was flying.
                            if (self.floatGrabDest != null && !(self.vulture.inputWithDiagonals.HasValue && self.vulture.inputWithDiagonals.Value.jmp))
                            {
                                if (self.vulture.CheckTentacleModeAnd(VultureTentacle.Mode.Fly))
                                {
                                    self.vulture.AirBrake(30);
                                }
                                self.SwitchMode(VultureTentacle.Mode.Climb);
                            }
                            
                        }
                    }
                    // Woosh volume follows the tip's speed relative to the root, from 0.4 to 18
                    // per frame through an S-curve, times flyingMode. Pitch rises as the tip moves
                    // down relative to the root.
                    self.wooshSound.volume = Custom.SCurve(Mathf.InverseLerp(0.4f, 18f, Vector2.Distance(self.Tip.pos - self.connectedChunk.pos, self.Tip.lastPos - self.connectedChunk.lastPos)), 0.6f) * self.flyingMode;
                    self.wooshSound.pitch = Mathf.Lerp(0.3f, 1.7f, Mathf.InverseLerp(-20f, 20f, self.Tip.lastPos.y - self.Tip.pos.y - (self.connectedChunk.lastPos.y - self.connectedChunk.pos.y)));
                    self.wooshSound.pos = Vector2.Lerp(self.connectedChunk.pos, self.Tip.pos, 0.7f);
                    self.wooshSound.Update();
                    if (self.debugViz)
                    {
                        self.grabGoalSprites[1].pos = self.desiredGrabPos;
                    }
                }
            }
            else orig(self);
        }

        /// <summary>
        /// Runs for controlled vultures and for any vulture whose held object reports
        /// grabbedByParasite. It drops everything at stun 20 or death. Otherwise it damps
        /// single-chunk items, turns weapons across the beak, and lets a non-Miros vulture put on a
        /// held vulture mask once pckpheld reaches 60. It keeps the held chunk within 20 of the
        /// neck tip and 70 of the body, splitting corrections by mass.
        /// </summary>
        public static void VultureCarry(On.Vulture.orig_Carry orig, Vulture self)
        {
            if (Main.isParasiteControlled(self) || (self.grasps[0] != null && self.grasps[0].grabbed.grabbedByParasite()))
            {
                if (self.stun >= 20 || self.dead)
                {
                    self.LoseAllGrasps();
                }
                else
                {
                    PhysicalObject grabObject = self.grasps[0].grabbed;
                    if (grabObject.bodyChunks.Length == 1)
                    {
                        grabObject.firstChunk.vel *= 0.75f;
                    }
                    BodyChunk grabChunk = self.grasps[0].grabbedChunk;
                    if (grabObject is Weapon && self.graphicsModule != null)
                    {
                        Tentacle.TentacleChunk tentacleChunk = self.neck.tChunks[self.neck.tChunks.Length - 1];
                        (grabObject as Weapon).setRotation = Custom.PerpendicularVector(tentacleChunk.pos, self.Head().pos);
                    }
                    // A mask swap is possible when unmasked or when vultureMaskCanBeSwitched is
                    // set; scavenger-king masks and Miros vultures are excluded.
                    if (!(self.State as Vulture.VultureState).mask || self.vars().vultureMaskCanBeSwitched)
                    {
                        if (grabObject is VultureMask && !(grabObject as VultureMask).AbstrMsk.scavKing && !self.IsMiros)
                        {
                            // snapneck is reset every frame while holding a mask, and the swap
                            // fires on the frame pckpheld equals exactly 60.
                            self.vars().snapneck = 0;
                            if (self.vars().pckpheld == 60)
                            {
                                // The worn mask drops first, upward. Then the held mask's look is
                                // stored in vars, exposure is told the mask changed, the object is
                                // destroyed and released, and finally the state's mask flag is
                                // set.
                                if ((self.State as Vulture.VultureState).mask)
                                {
                                    self.DropMask(new Vector2(0f, 1f));
                                }
                                self.vars().VultureSetMask(grabObject as VultureMask);
                                self.vars().exposure.maskChanged(self.room.abstractRoom);
                                self.vars().vultureMaskCanBeSwitched = true;
                                grabObject.Destroy();
                                self.grasps[0].Release();
                                (self.State as Vulture.VultureState).mask = true;
                                return;
                            }
                        }
                    }
                    // Mass shares: a held chunk of mass 1 with a head of mass 0.5 gives neckShare
                    // 1/1.5 ≈ 0.67. The neck tip takes two thirds of the correction and the held
                    // chunk one third.
                    float neckShare = grabChunk.mass / (grabChunk.mass + self.bodyChunks[4].mass);
                    float bodyShare = grabChunk.mass / (grabChunk.mass + self.bodyChunks[0].mass);
                    // While the neck backtracks or a shortcut is being entered, both shares are 0
                    // and only the held chunk moves.
                    if (self.neck.backtrackFrom != -1 || self.enteringShortCut != null)
                    {
                        neckShare = 0f;
                        bodyShare = 0f;
                    }
                    // Beyond 20 units, the held chunk and neck tip are drawn together;
                    // single-chunk objects take only 35% of their share.
                    if (!Custom.DistLess(grabChunk.pos, self.neck.tChunks[self.neck.tChunks.Length - 1].pos, 20f))
                    {
                        Vector2 a3 = Custom.DirVec(grabChunk.pos, self.neck.tChunks[self.neck.tChunks.Length - 1].pos);
                        float beakDist = Vector2.Distance(grabChunk.pos, self.neck.tChunks[self.neck.tChunks.Length - 1].pos);
                        grabChunk.pos -= (20f - beakDist) * a3 * (1f - neckShare) * (grabObject.bodyChunks.Length == 1 ? 0.35f : 1f);
                        grabChunk.vel -= (20f - beakDist) * a3 * (1f - neckShare) * (grabObject.bodyChunks.Length == 1 ? 0.35f : 1f);
                        self.neck.tChunks[self.neck.tChunks.Length - 1].pos += (20f - beakDist) * a3 * neckShare;
                        self.neck.tChunks[self.neck.tChunks.Length - 1].vel += (20f - beakDist) * a3 * neckShare;
                    }
                    if (self.enteringShortCut == null)
                    {
                        // The head sits 10% of the way from the neck tip toward the held chunk and
                        // takes the tip's velocity, except while entering a shortcut.
                        self.bodyChunks[4].pos = Vector2.Lerp(self.neck.tChunks[self.neck.tChunks.Length - 1].pos, grabChunk.pos, 0.1f);
                        self.bodyChunks[4].vel = self.neck.tChunks[self.neck.tChunks.Length - 1].vel;
                    }
                    float maxBodyDist = 70f;
                    // The 70-unit body link works the same way with chunk 0. When the body is
                    // moved more than 5.5 units, another grabber of the item has a 60% chance to
                    // lose its grasp, at most one per frame.
                    if (!Custom.DistLess(self.mainBodyChunk.pos, grabChunk.pos, maxBodyDist))
                    {
                        Vector2 a4 = Custom.DirVec(grabChunk.pos, self.bodyChunks[0].pos);
                        float bodyDist = Vector2.Distance(grabChunk.pos, self.bodyChunks[0].pos);
                        grabChunk.pos -= (maxBodyDist - bodyDist) * a4 * (1f - bodyShare);
                        grabChunk.vel -= (maxBodyDist - bodyDist) * a4 * (1f - bodyShare);
                        self.bodyChunks[0].pos += (maxBodyDist - bodyDist) * a4 * bodyShare;
                        self.bodyChunks[0].vel += (maxBodyDist - bodyDist) * a4 * bodyShare;
                        foreach (Creature.Grasp grasp in self.grasps[0].grabbed.grabbedBy)
                        {
                            if (grasp.grabber != self)
                            {
                                if ((((maxBodyDist - bodyDist) * a4 * bodyShare).magnitude) > 5.5f)
                                {
                                    if (UnityEngine.Random.value > 0.4f)
                                    {
                                        grasp.Release();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else orig(self);
        }

        /// <summary>
        /// With a controlled king and input, this replaces each tusk's update. It sets rotation and
        /// laser visuals and runs the modes: Attached, Charging (firing while thrw is held),
        /// ShootingOut, Dangling, Retracting, StuckInCreature, StuckInWall. It integrates free
        /// tusks, simulates the wire, steps ShootUpdate while shooting, and keeps an impaled
        /// creature on the tusk. A rope pulls head and tusk together beyond currWireLength.
        /// </summary>
        public static void KingTusksTuskUpdate(On.KingTusks.Tusk.orig_Update orig, KingTusks.Tusk self)
        {

            if (!Main.isParasiteControlled(self.owner.vulture) || !self.owner.vulture.abstractCreature.controlled || !self.owner.vulture.inputWithoutDiagonals.HasValue) orig(self);
            else
            {
                self.lastZRot = self.zRot;
                self.lastWireLoose = self.wireLoose;
                self.lastLaserAlpha = self.laserAlpha;
                // zRot turns toward the head rotation ±90° by side, at 90% per frame when fully
                // attached and not at all when detached.
                self.zRot = (Vector2)Vector3.Slerp(self.zRot, Custom.DegToVec(self.owner.headRot + ((self.side == 0) ? -90f : 90f)), 0.9f * self.attached);
                Vector2 rotation = Custom.DirVec(self.vulture.neck.tChunks[self.vulture.neck.tChunks.Length - 1].pos, self.vulture.bodyChunks[4].pos);
                Vector2 perRotation = Custom.PerpendicularVector(rotation);
                // brPos is the tusk mount: 5 units behind the head along the neck line, offset
                // sideways by zRot (15 × x, plus 7 × y mirrored per side).
                Vector2 brPos = self.vulture.bodyChunks[4].pos + rotation * -5f;
                brPos += perRotation * self.zRot.x * 15f;
                brPos += perRotation * self.zRot.y * ((self.side == 0 ) ? -1f : 1f) * 7f;
                // laserPower follows attached slowly, through LerpAndTick with rates 0.01 and
                // 1/120.
                self.laserPower = RWCustom.Custom.LerpAndTick(self.laserPower, self.attached, 0.01f, 0.008333334f);
                // The laser fades 0.1 per frame while the other tusk charges or the vulture is
                // unconscious. Otherwise, on a quarter of frames, it flickers toward
                // pow(laserPower, 0.25) or dims randomly.
                if (self.owner.tusks[1 - self.side].mode == KingTusks.Tusk.Mode.Charging || !self.vulture.Consious)
                {
                    self.laserAlpha = Mathf.Max(self.laserAlpha - 0.1f, 0f);
                }
                else if (Random.value < 0.25f)
                {
                    self.laserAlpha = ((Random.value < self.laserPower) ? Mathf.Lerp(self.laserAlpha, Mathf.Pow(self.laserPower, 0.25f), Mathf.Pow(Random.value, 0.5f)) : (self.laserAlpha * Random.value * Random.value));
                }
                self.modeCounter++;
                // Outside ShootingOut, slack drains 1/30 per frame and elasticity rises 0.025 per
                // frame up to 0.9.
                if (self.mode != KingTusks.Tusk.Mode.ShootingOut)
                {
                    self.wireExtraSlack = Mathf.Max(0f, self.wireExtraSlack - 0.033333335f);
                    self.elasticity = Mathf.Min(0.9f, self.elasticity + 0.025f);
                }
                Vector2 rotationRepeat;
                if (self.mode == KingTusks.Tusk.Mode.Attached)
                {
                    self.attached = 1f;
                }
                else if (self.mode == KingTusks.Tusk.Mode.Charging)
                {
                    // Charging raises attached from 0.2 to 1 over 25 frames.
                    self.attached = Custom.LerpMap((float)self.modeCounter, 0f, 25f, 0.2f, 1f);
                    // Releasing thrw during a charge cancels the shot, reattaches the tusk and
                    // blocks shooting for at least 10 frames.
                    if (self.vulture.inputWithoutDiagonals.HasValue && !self.vulture.inputWithoutDiagonals.Value.thrw)
                    {
                        self.room.PlaySound(SoundID.King_Vulture_Tusk_Cancel_Shot, self.chunkPoints[0, 0]);
                        self.SwitchMode(KingTusks.Tusk.Mode.Attached);
                        self.owner.noShootDelay = Mathf.Max(self.owner.noShootDelay, 10);
                        Main.CustomLog("controlled cancel shot");
                    }
                    // Fires after 10 frames (close quarters) or 25, when the vulture is conscious
                    // and not delayed. Safari control skips the target, angle and sight tests.
                    // Otherwise it needs a target, an angle above 0.6 (close), 0.2 (other tusk
                    // ready) or 0.4, and sight of a target chunk.
                    if (self.modeCounter > ((self.owner.CloseQuarters) ? 10 : 25) && self.vulture.Consious && (self.owner.targetRep != null || self.vulture.safariControlled) && self.owner.noShootDelay < 1 && (self.vulture.safariControlled || self.owner.GoodShootAngle(self.side, false) > ((self.owner.CloseQuarters ? 0.6f : (self.owner.tusks[1 - self.side].ReadyToShoot) ? 0.2f : 0.4f))) && (self.owner.VisualOnAnyTargetChunk() || self.vulture.safariControlled))
                    {
                        self.Shoot(brPos);
                    }
                    // An aim beep sounds every 6 frames of charging.
                    if (self.modeCounter % 6 == 0)
                    {
                        self.room.PlaySound(SoundID.King_Vulture_Tusk_Aim_Beep, self.chunkPoints[0, 0]);
                    }
                }
                else if (self.mode == KingTusks.Tusk.Mode.ShootingOut)
                {
                    self.attached = 0f;
                    // ShootingOut gives the wire its full length and lasts more than 10 frames, or
                    // 6 underwater, before Dangling.
                    self.currWireLength = KingTusks.Tusk.maxWireLength;
                    if (self.modeCounter > (self.room.PointSubmerged(self.chunkPoints[0, 0]) ? 6 : 10))
                    {
                        self.SwitchMode(KingTusks.Tusk.Mode.Dangling);
                        self.room.PlaySound(SoundID.King_Vulture_Tusk_Wire_End, self.chunkPoints[0, 0], 0.4f, 1f);
                    }
                }
                else if (self.mode == KingTusks.Tusk.Mode.Dangling)
                {
                    self.attached = 0f;
                    // Dangling switches to Retracting after 80 frames.
                    if (self.modeCounter > 80)
                    {
                        self.SwitchMode(KingTusks.Tusk.Mode.Retracting);
                    }
                }
                else if (self.mode == KingTusks.Tusk.Mode.Retracting)
                {
                    if (self.currWireLength > 0f)
                    {
                        // Retracting reels in maxWireLength/90 per frame, so a full wire takes 90
                        // frames. Then attached climbs by 0.05 to 1 over 20 frames, with a
                        // reattach sound when it crosses 0.5, and the mode returns to Attached.
                        self.currWireLength = Mathf.Max(0f, self.currWireLength - KingTusks.Tusk.maxWireLength / 90f);
                        self.attached = 0f;
                    }
                    else
                    {
                        float lastAttached = self.attached;
                        if (self.attached < 1f)
                        {
                            self.attached = Mathf.Min(1f, self.attached + 0.05f);
                        }
                        else
                        {
                            self.SwitchMode(KingTusks.Tusk.Mode.Attached);
                        }
                        if (lastAttached < 0.5f && self.attached >= 0.5f)
                        {
                            self.room.PlaySound(SoundID.King_Vulture_Tusk_Reattach, self.chunkPoints[0, 0]);
                        }
                        
                    }
                }
                else if (self.mode == KingTusks.Tusk.Mode.StuckInCreature)
                {
                    self.attached = 0f;
                    if (self.modeCounter > 80)
                    {
                        // After 80 frames impaled, the wire shortens by maxWireLength/180 per
                        // frame down to 100. Losing impaleChunk drops the tusk to Dangling.
                        self.currWireLength = Mathf.Max(100f, self.currWireLength - KingTusks.Tusk.maxWireLength / 180f);
                    }
                    if (self.impaleChunk == null)
                    {
                        self.SwitchMode(KingTusks.Tusk.Mode.Dangling);
                    }
                }
                else if (self.mode == KingTusks.Tusk.Mode.StuckInWall)
                {
                    self.attached = 0f;
                    // A wall-stuck tusk starts shortening its wire after 240 frames. Each frame it
                    // is pinned at stuckInWallPos, and its back end shakes toward the head as
                    // stuck wears down while the rope is at full length.
                    if (self.modeCounter > 240)
                    {
                        self.currWireLength = Mathf.Max(100f, self.currWireLength - KingTusks.Tusk.maxWireLength / 180f);
                    }
                    if (self.stuckInWallPos == null || self.stuck <= 0f)
                    {
                        self.SwitchMode(KingTusks.Tusk.Mode.Dangling);
                    }
                    else
                    {
                        for (int i = 0; i < self.chunkPoints.GetLength(0); i++)
                        {
                            self.chunkPoints[i, 1] = self.chunkPoints[i, 0];
                            self.chunkPoints[i, 2] *= 0f;
                        }
                        self.chunkPoints[0, 0] = self.stuckInWallPos.Value;
                        self.chunkPoints[1, 0] = self.stuckInWallPos.Value - self.shootDir * KingTusks.Tusk.length;
                        if (self.rope != null && self.rope.totalLength >= self.currWireLength)
                        {
                            self.chunkPoints[1, 0] += Custom.DirVec(self.chunkPoints[1, 0], self.head.pos) * Random.value * 10f * (1f - self.stuck);
                        }
                    }
                }
                rotationRepeat = rotation;
                // While charging, the held orientation turns from the neck direction toward
                // AimDir(1) over 25 frames.
                if (self.mode == KingTusks.Tusk.Mode.Charging)
                {
                    rotationRepeat = (Vector2)Vector3.Slerp(rotation, self.AimDir(1f), Mathf.InverseLerp(0f, 25f, (float)self.modeCounter));
                }
                // Free tusks integrate velocity into position, then apply damping and gravity:
                // 0.98 and -0.9 in air, 0.95 and +0.1 in water.
                if (!self.StuckOrShooting)
                {
                    for (int j = 0; j < self.chunkPoints.GetLength(0); j++)
                    {
                        self.chunkPoints[j, 1] = self.chunkPoints[j, 0];
                        self.chunkPoints[j, 0] += self.chunkPoints[j, 2];
                        if (self.room.PointSubmerged(self.chunkPoints[j, 0]))
                        {
                            self.chunkPoints[j, 2] *= 0.95f;
                            self.chunkPoints[j, 2].y += 0.1f;
                        }
                        else
                        {
                            self.chunkPoints[j, 2] *= 0.98f;
                            self.chunkPoints[j, 2].y -= 0.9f;
                        }
                        // Terrain collision runs only for tusks not fully attached and for steps
                        // under 200 units. Contact on one axis halves velocity on the other.
                        if (!self.FullyAttached && Custom.DistLess(self.chunkPoints[j, 0], self.chunkPoints[j, 1], 200f))
                        {
                            SharedPhysics.TerrainCollisionData scratchTerrainCollisionData = self.scratchTerrainCollisionData;
                            Vector2 pos = self.chunkPoints[j, 0];
                            Vector2 lastPos = self.chunkPoints[j, 1];
                            Vector2 vel = self.chunkPoints[j, 2];
                            scratchTerrainCollisionData = scratchTerrainCollisionData.Set(pos, lastPos, vel, 2f, new IntVector2(0, 0), true);
                            SharedPhysics.TerrainCollisionData scratchTerrainCollisionData2 = SharedPhysics.VerticalCollision(self.room, scratchTerrainCollisionData);
                            scratchTerrainCollisionData2 = SharedPhysics.HorizontalCollision(self.room, scratchTerrainCollisionData2);
                            self.chunkPoints[j, 0] = scratchTerrainCollisionData2.pos;
                            self.chunkPoints[j, 2] = scratchTerrainCollisionData2.vel;
                            if (scratchTerrainCollisionData2.contactPoint.y != 0f)
                            {
                                self.chunkPoints[j, 2].x *= 0.5f;
                            }
                            if (scratchTerrainCollisionData2.contactPoint.x != 0f)
                            {
                                self.chunkPoints[j, 2].y *= 0.5f;
                            }
                        }
                        

                        // While attached, each end is held within a radius shrinking from 6 to 1
                        // as attached rises. The hold points are half a tusk length either side of
                        // the mount.
                        if (self.attached > 0f)
                        {
                            Vector2 attachPos = brPos + rotationRepeat * KingTusks.Tusk.length * ((j == 0) ? 0.5f : (-0.5f));
                            float holdRadius = Mathf.Lerp(6f, 1f, self.attached);



                            if (!Custom.DistLess(self.chunkPoints[j, 0], attachPos, holdRadius))
                            {
                                Vector2 b = Custom.DirVec(self.chunkPoints[j, 0], attachPos) * (Vector2.Distance(self.chunkPoints[j, 0], attachPos) - holdRadius);
                                self.chunkPoints[j, 0] += b;
                                self.chunkPoints[j, 2] += b;
                            }
                             
                        }
                    }
                    // The length error between the two points is split equally, so a 10-unit
                    // excess moves each end 5.
                    Vector2 lengthError = Custom.DirVec(self.chunkPoints[0, 0], self.chunkPoints[1, 0]) * (Vector2.Distance(self.chunkPoints[0, 0], self.chunkPoints[1, 0]) - KingTusks.Tusk.length);
                    self.chunkPoints[0, 0] += lengthError / 2f;
                    self.chunkPoints[0, 2] += lengthError / 2f;
                    self.chunkPoints[1, 0] -= lengthError / 2f;
                    self.chunkPoints[1, 2] -= lengthError / 2f;
                }
                // wireLoose moves toward 0 while attached and toward 1 otherwise.
                self.wireLoose = RWCustom.Custom.LerpAndTick(self.wireLoose, (self.attached > 0f) ? 0f : 1f, 0.07f, 0.033333335f);
                // When the wire is tight on both frames, its points sit on the head with a random
                // jitter and no velocity.
                if (self.lastWireLoose == 0f && self.wireLoose == 0f)
                {
                    for (int k = 0; k < self.wire.GetLength(0); k++)
                    {
                        self.wire[k, 0] = self.head.pos + Custom.RNV();
                        self.wire[k, 1] = self.wire[k, 0];
                        self.wire[k, 2] *= 0f;
                    }
                }
                else
                {
                    float segmentSpacing = 1f;
                    if (self.rope != null)
                    {
                        // Spacing is half the rope length per wire point, times wireLoose, plus 10
                        // × slack; without a rope the base is 1.
                        segmentSpacing = self.rope.totalLength / (float)self.wire.GetLength(0) * 0.5f;
                    }
                    segmentSpacing *= self.wireLoose;
                    segmentSpacing += 10f * self.wireExtraSlack;
                    // tautness is 0 at 75% of currWireLength and 1 at full, reduced by slack. It
                    // speeds the pull of wire points toward the rope from 1/60 to 1/2 of the gap.
                    float tautness = Mathf.InverseLerp(self.currWireLength * 0.75f, self.currWireLength, self.rope != null ? self.rope.totalLength : Vector2.Distance(self.head.pos, self.chunkPoints[1, 0]));
                    tautness *= 1f - self.wireExtraSlack;
                    for (int l = 0; l < self.wire.GetLength(0); l++)
                    {
                        self.wire[l, 1] = self.wire[l, 0];
                        self.wire[l, 0] += self.wire[l, 2];
                        if (self.room.PointSubmerged(self.wire[l, 0]))
                        {
                            self.wire[l, 2] *= 0.7f;
                            self.wire[l, 2].y += 0.2f;
                        }
                        else
                        {
                            self.wire[l, 2] *= Mathf.Lerp(0.98f, 1f, self.wireExtraSlack);
                            self.wire[l, 2].y -= 0.9f * (1f - self.wireExtraSlack);
                        }
                        if (self.rope != null)
                        {
                            Vector2 b2 = self.OnRopePos(Mathf.InverseLerp(0f, (float)(self.wire.GetLength(0) - 1), (float)l));
                            self.wire[l, 2] += (b2 - self.wire[l, 0]) * (1f - self.wireExtraSlack) / Mathf.Lerp(60f, 2f, tautness);
                            self.wire[l, 0] += (b2 - self.wire[l, 0]) * (1f - self.wireExtraSlack) / Mathf.Lerp(60f, 2f, tautness);
                            self.wire[l, 0] = Vector2.Lerp(b2, self.wire[l, 0], self.wireLoose);
                            // Wire points collide with terrain only when their wire[l, 3].x flag
                            // is 0, the wire is fully loose and the step is under 500. The flag is
                            // cleared for every point after the pass.
                            if (self.wire[l, 3].x == 0f && self.wireLoose == 1f && Custom.DistLess(self.wire[l, 0], self.wire[l, 1], 500f))
                            {
                                SharedPhysics.TerrainCollisionData scratchTerrainCollisionData3 = self.scratchTerrainCollisionData;
                                Vector2 pos2 = self.wire[l, 0];
                                Vector2 lastPos2 = self.wire[l, 1];
                                Vector2 vel2 = self.wire[l, 2];
                                scratchTerrainCollisionData3 = scratchTerrainCollisionData3.Set(pos2, lastPos2, vel2, 3f, new IntVector2(0, 0), true);
                                SharedPhysics.TerrainCollisionData scratchTerrainCollisionData4 = SharedPhysics.VerticalCollision(self.room, scratchTerrainCollisionData3);
                                scratchTerrainCollisionData4 = SharedPhysics.HorizontalCollision(self.room, scratchTerrainCollisionData4);
                                self.wire[l, 0] = scratchTerrainCollisionData4.pos;
                                self.wire[l, 2] = scratchTerrainCollisionData4.vel;
                            }
                        }
                        self.wire[l, 3].x = 0f;
                    }
                    // Neighbouring wire points farther apart than segmentSpacing are pulled
                    // together half each.
                    for (int m = 1; m < self.wire.GetLength(0); m++)
                    {
                        if (!Custom.DistLess(self.wire[m, 0], self.wire[m - 1, 0], segmentSpacing))
                        {
                            Vector2 b3 = Custom.DirVec(self.wire[m, 0], self.wire[m - 1, 0]) * (Vector2.Distance(self.wire[m, 0], self.wire[m - 1, 0]) - segmentSpacing);
                            self.wire[m, 0] += b3 / 2f;
                            self.wire[m, 2] += b3 / 2f;
                            self.wire[m - 1, 0] -= b3 / 2f;
                            self.wire[m - 1, 2] -= b3 / 2f;
                        }
                    }
                    if (self.rope != null && self.wireLoose == 1f)
                    {
                        self.AlignWireToRopeSim();
                    }
                    // The wire's first point is tied to the neck tip, offset like the tusk mount,
                    // and its last point to WireAttachPos(1).
                    Vector2 wireAnchor = self.owner.vulture.neck.tChunks[self.owner.vulture.neck.tChunks.Length - 1].pos;
                    wireAnchor += perRotation * self.zRot.x * 15f;
                    wireAnchor += perRotation * self.zRot.y * ((self.side == 0) ? -1f : 1f) * 7f;
                    if (!Custom.DistLess(self.wire[0, 0], wireAnchor, segmentSpacing))
                    {
                        Vector2 b5 = Custom.DirVec(self.wire[0, 0], wireAnchor) * (Vector2.Distance(self.wire[0, 0], wireAnchor) - segmentSpacing);
                        self.wire[0, 0] += b5;
                        self.wire[0, 2] += b5;
                    }
                    
                    wireAnchor = self.WireAttachPos(1f);
                    if (!Custom.DistLess(self.wire[self.wire.GetLength(0) - 1, 0], wireAnchor, segmentSpacing))
                    {
                        Vector2 b6 = Custom.DirVec(self.wire[self.wire.GetLength(0) - 1, 0], wireAnchor) * (Vector2.Distance(self.wire[self.wire.GetLength(0) - 1, 0], wireAnchor) - segmentSpacing);
                        self.wire[self.wire.GetLength(0) - 1, 0] += b6;
                        self.wire[self.wire.GetLength(0) - 1, 2] += b6;
                    }

                }
                if (self.mode == KingTusks.Tusk.Mode.ShootingOut)
                {
                    // ShootUpdate speed falls from 50 at modeCounter 0 to 30 at 8, through LerpMap
                    // with exponent 3.
                    self.ShootUpdate(Custom.LerpMap((float)self.modeCounter, 0f, 8f, 50f, 30f, 3f));
                }
                if (self.impaleChunk != null)
                {
                    // The impale ends when the owner is not a creature, the mode is not
                    // StuckInCreature, the creature is entering a shortcut, or it is in another
                    // room.
                    if (!(self.impaleChunk.owner is Creature && self.mode == KingTusks.Tusk.Mode.StuckInCreature && (self.impaleChunk.owner as Creature).enteringShortCut == null) || !((self.impaleChunk.owner as Creature).room == self.room))
                    {
                        self.impaleChunk = null;
                    }
                    else if (self.vulture.Consious && self.modeCounter > 20 && ((self.owner.vulture.inputWithoutDiagonals.Value.thrw && !self.owner.vulture.lastInputWithoutDiagonals.Value.thrw) || self.vulture.grasps[0] != null))
                    {
                        // After 20 frames, a fresh thrw press or any held object ends the impale.
                        // If the vulture holds the impaled creature, wire length drops to 0 and
                        // the tusk retracts; otherwise it dangles.
                        if (self.vulture.grasps[0] != null && self.vulture.grasps[0].grabbed == self.impaleChunk.owner)
                        {
                            self.currWireLength = 0f;
                            self.SwitchMode(KingTusks.Tusk.Mode.Retracting);
                        }
                        else
                        {
                            self.SwitchMode(KingTusks.Tusk.Mode.Dangling);
                        }
                        self.impaleChunk = null;
                    }
                    else
                    {
                        for (int n = 0; n < 2; n++)
                        {
                            self.chunkPoints[n, 1] = self.chunkPoints[n, 0];
                            self.chunkPoints[n, 2] *= 0f;
                        }
                        // The tusk rides the impaled chunk. Its direction comes from the chunk's
                        // rotation frame (the reverse of ShootUpdate's rotation), else the rope's
                        // far end, else the head. It is placed from the chunk's surface outward.
                        Vector2 v = self.shootDir;
                        if (self.impaleChunk.rotationChunk != null)
                        {
                            v = Custom.RotateAroundOrigo(v, Custom.AimFromOneVectorToAnother(self.impaleChunk.pos, self.impaleChunk.rotationChunk.pos));
                        }
                        else if (self.rope != null)
                        {
                            v = Custom.DirVec(self.impaleChunk.pos, self.rope.BConnect);
                        }
                        else
                        {
                            v = Custom.DirVec(self.impaleChunk.pos, self.head.pos);
                        }
                        self.chunkPoints[0, 0] = self.impaleChunk.pos - v * self.impaleChunk.rad;
                        self.chunkPoints[1, 0] = self.impaleChunk.pos - v * (self.impaleChunk.rad + KingTusks.Tusk.length);
                        // During Hunt with an empty beak and the focus creature impaled, the first
                        // of its chunks touching the head is grabbed.
                        if (self.vulture.AI.behavior == VultureAI.Behavior.Hunt && self.vulture.grasps[0] == null && self.vulture.AI.focusCreature != null && self.impaleChunk.owner is Creature && (self.impaleChunk.owner as Creature).abstractCreature == self.vulture.AI.focusCreature.representedCreature)
                        {
                            for (int chunk = 0; chunk < self.impaleChunk.owner.bodyChunks.Length; chunk++)
                            {
                                if (Custom.DistLess(self.impaleChunk.owner.bodyChunks[chunk].pos, self.vulture.bodyChunks[4].pos, self.impaleChunk.owner.bodyChunks[chunk].rad + self.vulture.bodyChunks[4].rad))
                                {
                                    Main.CustomLog("grab impaled");
                                    self.vulture.Grab(self.impaleChunk.owner, 0, chunk, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 1f, true, true);
                                    self.room.PlaySound(SoundID.Vulture_Grab_NPC, self.vulture.bodyChunks[4]);
                                    break;
                                }
                            }
                        }
                        // On a 5% roll each frame, the impaled object's grabbers are checked, and
                        // any grasp that is not NonExclusive frees the tusk.
                        if (Random.value < 0.05f && self.impaleChunk.owner.grabbedBy.Count > 0)
                        {
                            for (int k2 = 0; k2 < self.impaleChunk.owner.grabbedBy.Count; k2++)
                            {
                                if (self.impaleChunk.owner.grabbedBy[k2].shareability != Creature.Grasp.Shareability.NonExclusive)
                                {
                                    self.SwitchMode(KingTusks.Tusk.Mode.Dangling);
                                    self.impaleChunk = null;
                                    break;
                                }
                            }
                        }
                    }
                }
                // A detached tusk creates a rope once the head can see the tusk end or impaled
                // chunk, then updates it every frame.
                if (self.attached == 0f)
                {
                    Vector2 ropeEnd = (self.impaleChunk != null) ? self.impaleChunk.pos : self.chunkPoints[1, 0];
                    if (self.rope == null && self.room.VisualContact(self.head.pos, ropeEnd))
                    {
                        self.rope = new Rope(self.room, self.head.pos, ropeEnd, 1f);
                    }
                    if (self.rope != null)
                    {
                        self.rope.Update(self.head.pos, ropeEnd);
                        if (self.rope.totalLength > self.currWireLength)
                        {
                            self.wireExtraSlack = Mathf.Max(0f, self.wireExtraSlack - 0.1f);
                            float lastStuck = self.stuck;
                            // Over length, stuck drops by a random amount divided by 120 at a
                            // length ratio of 1, down to 10 at 1.3 (curve exponent 0.7). This is
                            // scaled from 0 at modeCounter 30 to full at 90, with another 0.1 per
                            // frame while the vulture holds something.
                            self.stuck -= Mathf.InverseLerp(30f, 90f, (float)self.modeCounter) * Random.value / Custom.LerpMap(self.rope.totalLength / self.currWireLength, 1f, 1.3f, 120f, 10f, 0.7f);
                            if (self.vulture.grasps[0] != null)
                            {
                                self.stuck -= 0.1f;
                            }
                            if (self.mode == KingTusks.Tusk.Mode.StuckInWall && self.stuck <= 0f && lastStuck > 0f)
                            {
                                self.room.PlaySound(SoundID.King_Vulture_Tusk_Out_Of_Terrain, self.chunkPoints[0, 0], 1f, 1f);
                            }
                            // The head's mass share against 0.1 (free tusk) or the impaled chunk's
                            // mass decides who moves. A head of mass 0.5 gives 0.83, so a free
                            // tusk takes 83% of the pull and the head 17%. In a wall, only the
                            // head moves.
                            float totalMass = self.head.mass / (0.1f + self.head.mass);
                            float overLength = self.rope.totalLength - self.currWireLength;
                            if (self.mode == KingTusks.Tusk.Mode.StuckInWall)
                            {
                                Vector2 wallPull = Custom.DirVec(self.head.pos, self.rope.AConnect) * overLength;
                                self.head.pos += wallPull * self.elasticity;
                                self.head.vel += wallPull * self.elasticity;
                            }
                            else if (self.mode == KingTusks.Tusk.Mode.StuckInCreature && self.impaleChunk != null)
                            {
                                totalMass = self.head.mass / (self.impaleChunk.mass + self.head.mass);
                                Vector2 creaturePull = Custom.DirVec(self.head.pos, self.rope.AConnect) * overLength;
                                self.head.pos += creaturePull * (1f - totalMass) * self.elasticity;
                                self.head.vel += creaturePull * (1f - totalMass) * self.elasticity;
                                creaturePull = Custom.DirVec(self.impaleChunk.pos, self.rope.BConnect) * overLength;
                                self.impaleChunk.pos += creaturePull * totalMass * self.elasticity;
                                self.impaleChunk.vel += creaturePull * totalMass * self.elasticity;
                            }
                            else
                            {
                                Vector2 tuskPull = Custom.DirVec(self.head.pos, self.rope.AConnect) * overLength;
                                self.head.pos += tuskPull * (1f - totalMass) * self.elasticity;
                                self.head.vel += tuskPull * (1f - totalMass) * self.elasticity;
                                tuskPull = Custom.DirVec(self.chunkPoints[1, 0], self.rope.BConnect) * overLength;
                                self.chunkPoints[1, 0] += tuskPull * totalMass * self.elasticity;
                                self.chunkPoints[1, 2] += tuskPull * totalMass * self.elasticity;
                            }
                        }
                    }
                    // While stuck in anything, the head is kept within 0.75 × neck idealLength of
                    // chunk 0, and the correction is split by mass.
                    if (self.StuckInAnything && !Custom.DistLess(self.head.pos, self.vulture.bodyChunks[0].pos, self.vulture.neck.idealLength * 0.75f))
                    {
                        Vector2 correction = Custom.DirVec(self.head.pos, self.vulture.bodyChunks[0].pos) * (Vector2.Distance(self.head.pos, self.vulture.bodyChunks[0].pos) - self.vulture.neck.idealLength * 0.75f);
                        float bodyShare = self.head.mass / (self.vulture.bodyChunks[0].mass + self.head.mass);
                        self.head.pos += correction * (1f - bodyShare);
                        self.head.vel += correction * (1f - bodyShare);
                        self.vulture.bodyChunks[0].pos -= correction * bodyShare;
                        self.vulture.bodyChunks[0].vel -= correction * bodyShare;
                    }
                }
                else
                {
                    // An attached tusk drops its rope, clearing any rope sprites, and its wire
                    // points return to the head.
                    if (self.rope != null)
                    {
                        if (self.rope.visualizer != null)
                        {
                            self.rope.visualizer.ClearSprites();
                        }
                        self.rope = null;
                    }
                    for (int n2 = 0; n2 < self.wire.GetLength(0); n2++)
                    {
                        self.wire[n2, 0] = self.head.pos + Custom.RNV();
                    }
                }
                return;
            }
        }
        /// <summary>
        /// A controlled vulture never reaches orig here. When a non-Miros vulture snapping with an
        /// empty beak touches a creature with its head (chunk 4), it bites: 0.5 against scavengers,
        /// 1.1 otherwise, and players only under creaturesHarmPlayers. It grabs the target if it is
        /// now dead or dying or is a player, makes other non-scavenger creatures drop their grasps,
        /// plays a grab sound and ends the snap.
        /// </summary>
        public static void VultureCollide(On.Vulture.orig_Collide orig, Vulture self, PhysicalObject otherObject, int myChunk, int otherChunk)
        {
            if (Main.isParasiteControlled(self) && self.abstractCreature.controlled)
            {
                if (!self.IsMiros && self.Snapping && myChunk == 4 && self.grasps[0] == null && otherObject is Creature)
                {
                    if (otherObject is Creature && (Main.config.creaturesHarmPlayers.Value || !(otherObject is Player)))
                    {
                        (otherObject as Creature).Violence(self.bodyChunks[myChunk], new Vector2?(self.bodyChunks[myChunk].vel.normalized * 11f), otherObject.bodyChunks[otherChunk], null, Creature.DamageType.Bite, (otherObject is Scavenger) ? 0.5f : 1.1f, 30f);
                    }
                    if (
                        (otherObject is Creature && 
                        (Main.creatureDeadOrDying(otherObject as Creature)) || 
                        otherObject is Player))
                    {
                        self.Grab(otherObject, 0, otherChunk, Creature.Grasp.Shareability.NonExclusive, 1f, true, Main.config.creaturesHarmPlayers.Value && (otherObject is Player));
                        if (!(otherObject is Player) && !(otherObject is Scavenger)) (otherObject as Creature).LoseAllGrasps();
                    }
                    self.room.PlaySound((otherObject is Player) ? SoundID.Vulture_Grab_Player : SoundID.Vulture_Grab_NPC, self.bodyChunks[4]);
                    self.snapFrames = 0;
                }
                return;
            }
            orig(self, otherObject, myChunk, otherChunk);
        }
        /// <summary>
        /// After orig, a masked non-Miros vulture with vultureOverrideMask recolours the mask from
        /// its stored colours. It uses the graphics' own ColorA and ColorB instead when
        /// vultureUsedRemovedMask is set. Both sprites are darkened toward black by darkness.
        /// </summary>
        public static void VultureExitShadowMode(On.VultureGraphics.orig_ExitShadowMode orig, VultureGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, bool changeContainer)
        {
            orig(self, sLeaser, rCam, changeContainer);
            if (!self.IsMiros && (self.vulture.State as Vulture.VultureState).mask)
            {
                if (self.vulture.vars().vultureOverrideMask)
                {
                    HSLColor cA = self.vulture.vars().vultureMaskColorA.Value;
                    HSLColor cB = self.vulture.vars().vultureMaskColorB.Value;
                    if (self.vulture.vars().vultureUsedRemovedMask)
                    {
                        cA = self.ColorA;
                        cB = self.ColorB;
                    }
                    Color color = cA.rgb;
                    sLeaser.sprites[self.MaskSprite].color = Color.Lerp(color, self.palette.blackColor, self.darkness);
                    // Arrow colour is the halfway HSL blend of A and B, moved 53% toward black,
                    // then 10% back toward A, then darkened.
                    sLeaser.sprites[self.MaskArrowSprite].color = Color.Lerp(Color.Lerp(Color.Lerp((HSLColor.Lerp(cA, cB, 1f / 2f)).rgb, self.palette.blackColor, 0.53f), color, 0.1f), self.palette.blackColor, self.darkness);
                }
            }
        }
        /// <summary>
        /// After orig, the palette also goes to the custom mask graphics when vars() holds one.
        /// </summary>
        public static void VultureApplyPalette(On.VultureGraphics.orig_ApplyPalette orig, VultureGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette)
        {
            orig(self, sLeaser, rCam, palette);
            if (self.vulture.vars() != null && self.vulture.vars().maskGfx != null)
            {
                self.vulture.vars().maskGfx.ApplyPalette(sLeaser, rCam, palette);
            }
        }
        /// <summary>
        /// After orig, creates a missing arrow sprite for king masks. It shows the arrow only for
        /// king masks on non-kings, or on kings with an override mask. For override masks it draws
        /// the custom mask graphics along the head-to-neck direction and copies their colours to
        /// the mask sprites. It mirrors and scales arrow and mask by head angle (1.15 for king
        /// masks) and swaps the mask element to vultureOverrideSprite plus headGraphic.
        /// </summary>
        public static void VultureGraphicsDraw(On.VultureGraphics.orig_DrawSprites orig, VultureGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, UnityEngine.Vector2 camPos)
        {
            orig(self, sLeaser, rCam, timeStacker, camPos);
            if (sLeaser.sprites[self.MaskArrowSprite] == null)
            {
                if (self.vulture.vars().vultureMaskKing)
                {
                    sLeaser.sprites[self.MaskArrowSprite] = new FSprite("KrakenArrow0", true);
                }
            }
            if (!self.IsMiros)
            {
                bool hasMask = (self.vulture.State as Vulture.VultureState).mask;
                if (!self.IsKing || (hasMask && self.vulture.vars().vultureOverrideMask))
                {
                    if (self.vulture.vars().vultureMaskKing)
                    {
                        sLeaser.sprites[self.MaskArrowSprite].isVisible = true;
                    }
                    else
                    {
                        sLeaser.sprites[self.MaskArrowSprite].isVisible = false;
                    }
                }
                if (hasMask && self.vulture.vars().vultureOverrideMask && self.vulture.vars().maskGfx != null)
                {
                    self.vulture.vars().maskGfx.overrideAnchorVector = new Vector2?(Custom.DirVec(self.vulture.Head().pos, self.vulture.neck.tChunks[self.vulture.neck.tChunks.Length - 1].pos));
                    self.vulture.vars().maskGfx.overrideDrawVector = new Vector2?(sLeaser.sprites[self.MaskSprite].GetPosition());
                    self.vulture.vars().maskGfx.SetVisible(sLeaser, false);
                    self.vulture.vars().maskGfx.DrawSprites(sLeaser, rCam, timeStacker, camPos);
                    
                    if (!self.shadowMode)
                    {
                        sLeaser.sprites[self.MaskSprite].color = sLeaser.sprites[self.vulture.vars().maskGfx.firstSprite].color;
                        sLeaser.sprites[self.MaskSprite].color = new Color(sLeaser.sprites[self.MaskSprite].color.r, sLeaser.sprites[self.MaskSprite].color.g, sLeaser.sprites[self.MaskSprite].color.b, 1f);
                        sLeaser.sprites[self.MaskArrowSprite].color = sLeaser.sprites[self.vulture.vars().maskGfx.firstSprite + 3].color;
                    }
                    float headAngle = Custom.AimFromOneVectorToAnother(Vector2.Lerp(self.vulture.neck.tChunks[self.vulture.neck.tChunks.Length - 1].lastPos, self.vulture.neck.tChunks[self.vulture.neck.tChunks.Length - 1].pos, timeStacker), Vector2.Lerp(self.vulture.bodyChunks[4].lastPos, self.vulture.bodyChunks[4].pos, timeStacker));
                    // arrowOffset is 0 at headGraphic 8 and adds 22.5° per step away, signed by
                    // the head angle; headGraphic 6 at a positive angle gives 45°.
                    float arrowOffset = (8 - self.headGraphic) * Mathf.Sign(headAngle) * 22.5f;
                    if (!self.IsKing && hasMask && self.vulture.vars().vultureOverrideMask && self.vulture.vars().vultureMaskKing && sLeaser.sprites[self.MaskArrowSprite] != null)
                    {
                        sLeaser.sprites[self.MaskArrowSprite].x = sLeaser.sprites[self.HeadSprite].x;
                        sLeaser.sprites[self.MaskArrowSprite].y = sLeaser.sprites[self.HeadSprite].y;
                        sLeaser.sprites[self.MaskArrowSprite].rotation = headAngle - arrowOffset;
                        (sLeaser.sprites[self.MaskArrowSprite] as FFacetElementNode).element = Futile.atlasManager.GetElementWithName("KrakenArrow" + (self.headGraphic).ToString());
                        sLeaser.sprites[self.MaskArrowSprite].scaleX = ((headAngle > 0f) ? -1.15f : 1.15f);
                        sLeaser.sprites[self.MaskArrowSprite].scaleY = 1.15f;
                    }
                    sLeaser.sprites[self.MaskSprite].scaleX = (((headAngle > 0f) ? -1f : 1f) * (self.vulture.vars().vultureMaskKing ? 1.15f : 1f));
                    sLeaser.sprites[self.MaskSprite].scaleY = ((self.vulture.vars().vultureMaskKing ? 1.15f : 1f));

                    // The override sprite name plus the headGraphic index is used only if the
                    // atlas returns that element.
                    if (self.vulture.vars().vultureOverrideSprite != "")
                    {
                        FAtlasElement faelement = Futile.atlasManager.GetElementWithName(self.vulture.vars().vultureOverrideSprite + (self.headGraphic).ToString());
                        if (faelement != null)
                        {
                            (sLeaser.sprites[self.MaskSprite] as FFacetElementNode).element = faelement;
                        }
                    }
                }
                else
                {
                    // Without an override mask, the custom mask graphics stay hidden.
                    if (self.vulture.vars().maskGfx != null)
                    {
                        self.vulture.vars().maskGfx.SetVisible(sLeaser, false);
                    }
                }
            }
        }
        /// <summary>
        /// After orig, non-Miros vultures get extra sprites: a hidden KrakenArrow0 arrow for
        /// non-kings, then four pixel sprites. The custom mask graphics then initialise their
        /// sprites on the enlarged array.
        /// </summary>
        public static void VultureInitiateSprites(On.VultureGraphics.orig_InitiateSprites orig, VultureGraphics self, RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam)
        {
            orig(self, sLeaser, rCam);
            if (!self.IsMiros)
            {
                List<FSprite> list = sLeaser.sprites.ToList<FSprite>();
                if (!self.IsKing)
                {
                    list.Add(new FSprite("KrakenArrow0", true));
                }
                list.Add(new FSprite("pixel", true));
                list.Add(new FSprite("pixel", true));
                list.Add(new FSprite("pixel", true));
                list.Add(new FSprite("pixel", true));
                sLeaser.sprites = list.ToArray<FSprite>();
                if (!self.IsKing)
                {
                    sLeaser.sprites[self.MaskArrowSprite].isVisible = false;
                }
                if (self.vulture.vars().maskGfx != null) self.vulture.vars().maskGfx.InitiateSprites(sLeaser, rCam);
            }
        }
        /// <summary>
        /// vultureMaskCanBeSwitched is set on every call. With an override mask, it builds an
        /// AbstractVultureMask from the stored colour seed and king flag, using the override sprite
        /// only if its frame 0 exists. The mask is realized at the head with the head's velocity
        /// plus violenceDir, the override is cleared, and the vulture fully dislikes its kill-tag
        /// holder. Without an override, orig runs.
        /// </summary>
        public static void VultureDropMask(On.Vulture.orig_DropMask orig, Vulture self, Vector2 violenceDir)
        {
            self.vars().vultureMaskCanBeSwitched = true;
            if (self.vars().vultureOverrideMask)
            {
                // An already unmasked vulture drops nothing, and the switch flag set above stays
                // set.
                if (!(self.State as Vulture.VultureState).mask)
                {
                    return;
                }
                (self.State as Vulture.VultureState).mask = false;
                AbstractPhysicalObject abstractPhysicalObject = null;
                if (self.vars().vultureOverrideSprite != "" && Futile.atlasManager.GetElementWithName(self.vars().vultureOverrideSprite + "0") != null)
                {
                    abstractPhysicalObject = new VultureMask.AbstractVultureMask(self.room.world, null, self.abstractPhysicalObject.pos, self.room.game.GetNewID(), self.vars().vultureMaskColorSeed, self.vars().vultureMaskKing, false, self.vars().vultureOverrideSprite);
                }
                else
                {
                    abstractPhysicalObject = new VultureMask.AbstractVultureMask(self.room.world, null, self.abstractPhysicalObject.pos, self.room.game.GetNewID(), self.vars().vultureMaskColorSeed, self.vars().vultureMaskKing);
                }
                self.room.abstractRoom.AddEntity(abstractPhysicalObject);
                abstractPhysicalObject.pos = self.abstractCreature.pos;
                abstractPhysicalObject.RealizeInRoom();
                abstractPhysicalObject.realizedObject.firstChunk.HardSetPosition(self.bodyChunks[4].pos);
                abstractPhysicalObject.realizedObject.firstChunk.vel = self.bodyChunks[4].vel + violenceDir;
                (abstractPhysicalObject.realizedObject as VultureMask).fallOffVultureMode = 0f;
                self.vars().vultureOverrideMask = false;
                if (self.killTag != null)
                {
                    // The kill-tag holder gets like and tempLike of -1 and know of 1.
                    SocialMemory.Relationship orInitiateRelationship = self.State.socialMemory.GetOrInitiateRelationship(self.killTag.ID);
                    orInitiateRelationship.like = -1f;
                    orInitiateRelationship.tempLike = -1f;
                    orInitiateRelationship.know = 1f;
                }
            }
            else orig(self, violenceDir);
        }

        /// <summary>
        /// For an uncontrolled vulture, carried creatures are handled before orig. A carried
        /// controlled creature or living parasite player, with Main.controlondeath set, makes the
        /// carrier the new host after a 10-frame controldelay; the camera follows it, and orig gets
        /// start as the destination. Without controlondeath, the controller or parasite dies. A
        /// controlled vulture crosses only while Main.allowVultureFlight is set, and crossing
        /// clears it.
        /// </summary>
        public static void VultureOverrideSkyGate(On.Vulture.orig_AccessSkyGate orig, Vulture self, WorldCoordinate start, WorldCoordinate dest)
        {
            bool controlled = Main.isParasiteControlled(self);
            if (!controlled)
            {
                if (self.grasps != null)
                {
                    foreach (Creature.Grasp grasp in self.grasps)
                    {
                        if (grasp != null)
                        {
                            if (grasp.grabbed is Creature)
                            {
                                Creature grabbed = grasp.grabbed as Creature;
                                if (Main.isParasiteControlled(grabbed.abstractCreature))
                                {
                                    if (Main.controlondeath)
                                    {
                                        self.vars().controldelay = 10;
                                        grabbed.vars().ctrlervars.setControlled(self);
                                        RoomCamera rc = Main.GetMyCameraOrUnused(self.abstractCreature);
                                        if (rc != null) rc.followAbstractCreature = self.abstractCreature;
                                        grabbed.Die();
                                        grabbed.Destroy();
                                        self.LoseAllGrasps();
                                        // Replacing dest with start means orig receives the
                                        // departure point as the destination.
                                        dest = start;
                                    }
                                    else
                                    {
                                        Player controller = grabbed.vars().controller;
                                        controller.vars().clearControlled();
                                        controller.vars().deathchances = 0;
                                        controller.Die();
                                        grabbed.vars().clearController();
                                        grabbed.Die();
                                        grabbed.Destroy();
                                        self.LoseAllGrasps();
                                    }
                                }
                                else
                                {
                                    // A carried living Slugcat player that Main.isParasite accepts
                                    // is handled directly. With controlondeath it takes over the
                                    // vulture and is removed from both its room and its abstract
                                    // room. Otherwise its deathchances are zeroed before it dies.
                                    if (grabbed.abstractCreature.creatureTemplate.type == CreatureTemplate.Type.Slugcat && grabbed is Player && !grabbed.dead && Main.isParasite(grabbed as Player))
                                    {
                                        if (Main.controlondeath)
                                        {
                                            self.vars().controldelay = 10;
                                            grabbed.vars().setControlled(self);
                                            RoomCamera rc = Main.GetMyCameraOrUnused(self.abstractCreature);
                                            if (rc != null) rc.followAbstractCreature = self.abstractCreature;
                                            self.LoseAllGrasps();
                                            grabbed.LoseAllGrasps();
                                            grabbed.RemoveFromRoom();
                                            grabbed.abstractCreature.Room.RemoveEntity(grabbed.abstractCreature);
                                            dest = start;
                                        }
                                        else
                                        {
                                            grabbed.vars().deathchances = 0;
                                            grabbed.Die();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Returning here skips orig entirely, so the gate is not used.
                if (!Main.allowVultureFlight) return;
                Main.allowVultureFlight = false;
            }
            orig(self, start, dest);
        }
        /// <summary>
        /// Controlled vultures eat everything except small creatures, which they ignore.
        /// Uncontrolled Miros vultures, or orig results of Main.attacks, are kept. In Expedition
        /// with bur-hunted they attack controlled creatures at 0.4. Non-kings ignore SlugNPCs
        /// carried by a vulture with maskIsKing. Exposed controlled vultures are eaten (ignored
        /// when dead). Parasite-aware vultures fear parasite players and half-eaten controlled
        /// creatures, except kings that are far, charging or without sight, which eat at 0.1.
        /// </summary>
        public static CreatureTemplate.Relationship VultureOverrideDynamicRelationship(On.VultureAI.orig_IUseARelationshipTracker_UpdateDynamicRelationship orig, VultureAI self, RelationshipTracker.DynamicRelationship dRelation)
        {
            if (Main.isParasiteControlled(self.creature))
            {
                if (dRelation.trackerRep.representedCreature.creatureTemplate.smallCreature)
                {
                    return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0.1f);
                }
                return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, 1f);
            }
            CreatureTemplate.Relationship relationship = orig(self, dRelation);
            if(self.vulture.IsMiros || relationship.type == Main.attacks) {
                return relationship;
            }
            else if (ModManager.Expedition && Main.isParasiteControlled(dRelation.trackerRep.representedCreature) && Main.game.rainWorld.ExpeditionMode && Expedition.ExpeditionGame.activeUnlocks.Contains("bur-hunted"))
            {
                return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 0.4f);
            }
            else if (!self.vulture.IsKing && dRelation.trackerRep.representedCreature.creatureTemplate.type == MoreSlugcatsEnums.CreatureTemplateType.SlugNPC && dRelation.trackerRep.representedCreature.vars() != null && dRelation.trackerRep.representedCreature.vars().carrier != null && dRelation.trackerRep.representedCreature.vars().carrier.realizedCreature != null && dRelation.trackerRep.representedCreature.vars().carrier.realizedCreature is Vulture && dRelation.trackerRep.representedCreature.vars().carrier.vars().maskIsKing)
            {
                return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0.15f);
            }
            else
            {
                bool hunterValid = Main.knowsAboutParasite(self.creature) && (dRelation.trackerRep.representedCreature.creatureTemplate.type == CreatureTemplate.Type.Slugcat) && dRelation.trackerRep.representedCreature.realizedCreature != null && !dRelation.trackerRep.representedCreature.realizedCreature.dead && dRelation.trackerRep.representedCreature.realizedCreature is Player && Main.isParasite(dRelation.trackerRep.representedCreature.realizedCreature as Player);
                // isControlled is true only for controlled creatures whose state
                // Main.creatureIsHalfEaten accepts.
                bool isControlled = Main.isParasiteControlled(dRelation.trackerRep.representedCreature) && Main.creatureIsHalfEaten(dRelation.trackerRep.representedCreature.state);
                if (relationship.type != Main.attacks && dRelation.trackerRep.representedCreature.realizedCreature is Vulture && Main.isParasiteControlled(dRelation.trackerRep.representedCreature) && dRelation.trackerRep.representedCreature.vars().exposure.isExposed(self.creature))
                {
                    if (dRelation.trackerRep.representedCreature.realizedCreature.dead)
                    {
                        return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0f);
                    }
                    return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, 1f);
                }
                else if (isControlled || hunterValid)
                {
                    float distance = float.MaxValue;
                    bool isKing = self.creature.creatureTemplate.type == CreatureTemplate.Type.KingVulture;
                    bool charging = false;
                    if (self.creature.realizedCreature != null)
                    {
                        if (dRelation.trackerRep.representedCreature.realizedCreature != null)
                        {
                            distance = Vector2.Distance(dRelation.trackerRep.representedCreature.realizedCreature.mainBodyChunk.pos, (self.creature.realizedCreature as Vulture).Head().pos);
                        }
                        if (isKing && (self.creature.realizedCreature as Vulture).kingTusks != null && (self.creature.realizedCreature as Vulture).kingTusks.tusks.Length > 0)
                        {
                            foreach (KingTusks.Tusk tusk in (self.creature.realizedCreature as Vulture).kingTusks.tusks)
                            {
                                if (tusk.mode == KingTusks.Tusk.Mode.Charging)
                                {
                                    charging = true;
                                    break;
                                }
                            }
                        }
                    }
                    // For a king, a target 350 units from the head gives Eats at 0.1. At 200
                    // units, with sight and no charging tusk, it gives Afraid at 1.
                    if (isKing && (distance > 300f || charging || !dRelation.trackerRep.VisualContact))
                    {
                        return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, 0.1f);
                    }
                    return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Afraid, 1f);
                }
                else
                {
                    return relationship;
                }
            }
        }
        /// <summary>
        /// Relationships whose type equals Main.afraid are tracked by disencouragedTracker; every
        /// other type keeps orig's module choice.
        /// </summary>
        public static AIModule VultureOverrideAIModule(On.VultureAI.orig_IUseARelationshipTracker_ModuleToTrackRelationship orig, VultureAI self, CreatureTemplate.Relationship relationship)
        {
            if (relationship.type == Main.afraid)
            {
                return self.disencouragedTracker;
            }
            else return orig(self, relationship);
        }
    }
}
