/*
 * Turns a parasite player's meat-eating on a held creature into a takeover. A hook on the player's
 * EatMeatUpdate animates tugging and chewing while the eatMeat counter rises. Once the counter
 * passes 70, the held creature is revived or force-parasitized and handed to the player, the
 * camera follows it, and the player's own body is removed from the room. Alongside the hook sit
 * target searches for controlled creatures that pick chunks or items near a point, optionally
 * ranked by aim, all filtered through one shared IsSearchTarget check. Small vector and float
 * helpers, shader and atlas loading, and many static fields shared across Main follow, ending with
 * the per-creature ParasiteVariables kept in a ConditionalWeakTable keyed by AbstractCreature.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BepInEx;
using MoreSlugcats;
using On.Menu;
using RWCustom;
using UnityEngine;
using Random = UnityEngine.Random;
using Color = UnityEngine.Color;
using Mono.Cecil;
using MonoMod.Cil;
using Mono.Cecil.Cil;
using Menu;
using Menu.Remix.MixedUI;
using DressMySlugcat;
using MonoMod.RuntimeDetour;
using Debug = UnityEngine.Debug;
using On;
using System.Threading.Tasks;

namespace QuasaRen
{
	public partial class Main : BaseUnityPlugin
	{

        /// <summary>
        /// Replaces the player's EatMeatUpdate step for the grasp at graspIndex. Stages hang off
        /// the eatMeat counter as this call reads it: above 20 the tugging animation plays, above
        /// 40 periodic bites add drips, and above 70 the takeover runs.
        /// </summary>
        public static void Player_ReviveCorpse(On.Player.orig_EatMeatUpdate orig, Player self, int graspIndex)
        {
            // Players that are not parasites, empty grasps and grasps holding a non-creature leave
            // at once, so the code below can cast the grabbed object to Creature.
            if (!isParasite(self) || self.grasps[graspIndex] == null || !(self.grasps[graspIndex].grabbed is Creature))
            {
                return;
            }
            // Past 20 the player stops standing and blinks for 5 on each call, which keeps the
            // eyes shut while feeding goes on.
            if (self.eatMeat > 20)
            {
                self.standing = false;
                self.Blink(5);
                // On every fifth counter value above 20 (25, 30, 35...) a random vector of length
                // 3 is added to both position and velocity of the main chunk, giving a visible
                // shudder.
                if (self.eatMeat % 5 == 0)
                {
                    Vector2 shake = RWCustom.Custom.RNV() * 3f;
                    self.mainBodyChunk.pos += shake;
                    self.mainBodyChunk.vel += shake;
                }
                // Mass-weighted centre of the grabbed chunk and every chunk directly connected to
                // it. For example, chunk mass 1 at x=0 plus a connected chunk of mass 3 at x=4
                // gives centre.x = 12/4 = 3. totalMass starts at the grabbed chunk's mass, so the division
                // never sees zero unless that mass is zero.
                Vector2 centre = self.grasps[graspIndex].grabbedChunk.pos * self.grasps[graspIndex].grabbedChunk.mass;
                float totalMass = self.grasps[graspIndex].grabbedChunk.mass;
                for (int i = 0; i < self.grasps[graspIndex].grabbed.bodyChunkConnections.Length; i++)
                {
                    if (self.grasps[graspIndex].grabbed.bodyChunkConnections[i].chunk1 == self.grasps[graspIndex].grabbedChunk)
                    {
                        centre += self.grasps[graspIndex].grabbed.bodyChunkConnections[i].chunk2.pos * self.grasps[graspIndex].grabbed.bodyChunkConnections[i].chunk2.mass;
                        totalMass += self.grasps[graspIndex].grabbed.bodyChunkConnections[i].chunk2.mass;
                    }
                    else if (self.grasps[graspIndex].grabbed.bodyChunkConnections[i].chunk2 == self.grasps[graspIndex].grabbedChunk)
                    {
                        centre += self.grasps[graspIndex].grabbed.bodyChunkConnections[i].chunk1.pos * self.grasps[graspIndex].grabbed.bodyChunkConnections[i].chunk1.mass;
                        totalMass += self.grasps[graspIndex].grabbed.bodyChunkConnections[i].chunk1.mass;
                    }
                }
                centre /= totalMass;
                // The main chunk is drawn toward the centre at 0.5 per call while the second chunk
                // is pushed away at 0.6, stretching the body along the line to the prey; both use
                // the direction measured from the main chunk.
                self.mainBodyChunk.vel += RWCustom.Custom.DirVec(self.mainBodyChunk.pos, centre) * 0.5f;
                self.bodyChunks[1].vel -= RWCustom.Custom.DirVec(self.mainBodyChunk.pos, centre) * 0.6f;
                // Head motion and bites need graphics, meat left on the creature and room in the
                // stomach; without them the counter still reaches the takeover check, which sits
                // outside this block.
                if (self.graphicsModule != null && (self.grasps[graspIndex].grabbed as Creature).State.meatLeft > 0 && self.FoodInStomach < self.MaxFoodInStomach)
                {
                    // Outside the grabbed chunk's radius, rad minus distance is negative, so the
                    // push along the chunk-to-head direction pulls the head back by the gap: rad
                    // 10 at distance 16 adds 6 toward the chunk. Inside the radius the head
                    // instead jiggles by up to 4 on counter values that leave 3 after division by
                    // 5.
                    if (!RWCustom.Custom.DistLess(self.grasps[graspIndex].grabbedChunk.pos, (self.graphicsModule as PlayerGraphics).head.pos, self.grasps[graspIndex].grabbedChunk.rad))
                    {
                        (self.graphicsModule as PlayerGraphics).head.vel += RWCustom.Custom.DirVec(self.grasps[graspIndex].grabbedChunk.pos, (self.graphicsModule as PlayerGraphics).head.pos) * (self.grasps[graspIndex].grabbedChunk.rad - Vector2.Distance(self.grasps[graspIndex].grabbedChunk.pos, (self.graphicsModule as PlayerGraphics).head.pos));
                    }
                    else if (self.eatMeat % 5 == 3)
                    {
                        (self.graphicsModule as PlayerGraphics).head.vel += RWCustom.Custom.RNV() * 4f;
                    }
                    // Bites land on counter values above 40 that leave 3 after division by 15: 48,
                    // 63, 78, 93 and so on. Each bite nudges the body 4 units in a random
                    // direction from a half circle of angles and pulls the grabbed chunk toward
                    // the player by 0.9 divided by its mass, so heavy chunks barely move.
                    if (self.eatMeat > 40 && self.eatMeat % 15 == 3)
                    {
                        self.mainBodyChunk.pos += RWCustom.Custom.DegToVec(Mathf.Lerp(-90f, 90f, Random.value)) * 4f;
                        self.grasps[graspIndex].grabbedChunk.vel += RWCustom.Custom.DirVec(centre, self.mainBodyChunk.pos) * 0.9f / self.grasps[graspIndex].grabbedChunk.mass;
                        // Random.Range with integer bounds excludes the upper bound, so j starts
                        // at 0, 1 or 2 and the loop adds one to three drips between the prey and
                        // the player.
                        for (int j = UnityEngine.Random.Range(0, 3); j >= 0; j--)
                        {
                            self.room.AddObject(new WaterDrip(Vector2.Lerp(self.grasps[graspIndex].grabbedChunk.pos, self.mainBodyChunk.pos, UnityEngine.Random.value) + self.grasps[graspIndex].grabbedChunk.rad * RWCustom.Custom.RNV() * UnityEngine.Random.value, RWCustom.Custom.RNV() * 6f * UnityEngine.Random.value + RWCustom.Custom.DirVec(centre, (self.mainBodyChunk.pos + (self.graphicsModule as PlayerGraphics).head.pos) / 2f) * 7f * UnityEngine.Random.value + RWCustom.Custom.DegToVec(Mathf.Lerp(-90f, 90f, Random.value)) * UnityEngine.Random.value * self.EffectiveRoomGravity * 7f, false));
                        }
                        self.room.PlaySound(SoundID.Slugcat_Eat_Meat_B, self.mainBodyChunk);
                        // Returning here skips the takeover check below for this call, so on a
                        // bite value above 70, such as 78, the takeover waits for a later call.
                        return;
                    }
                    else if (self.eatMeat % 15 == 3)
                    {
                        self.room.PlaySound(SoundID.Slugcat_Eat_Meat_A, self.mainBodyChunk);
                    }
                }
            }
            // The takeover stage; it reads the grabbed object again, and its casts still rely on
            // the guard at the top of the method.
            if (self.eatMeat > 70)
            {
                // Revival proceeds when the held creature is alive with meat left, or dead with
                // meat left, or force-parasitizable; canParasitizeMeatless overrides all of that.
                // A dead creature with no meat that cannot be force-parasitized is refused.
                if (self.grasps[graspIndex].grabbed is Creature
                    && (!((!(self.grasps[graspIndex].grabbed as Creature).dead || (self.grasps[graspIndex].grabbed as Creature).State.meatLeft <= 0) && !(self.grasps[graspIndex].grabbed as Creature).canForceParasitize()) || (self.grasps[graspIndex].grabbed as Creature).canParasitizeMeatless()))
                {
                    // Creatures marked unrevivable reset the counter to zero and stun the player
                    // for 60, so the whole feeding sequence must run again before another try.
                    if (isUnRevivable((self.grasps[graspIndex].grabbed as Creature).abstractCreature))
                    {
                        self.eatMeat = 0;
                        self.Stun(60);
                        return;
                    }
                    CustomLog("DEBUG ATTEMPT REVIVAL FOR POSSESSION");
                    // Captured once before the creature's state is altered; it later picks the
                    // lowest health value and decides whether the revived markers are set.
                    var forceParasitized = (self.grasps[graspIndex].grabbed as Creature).canForceParasitize();
                    Creature controlled = self.grasps[graspIndex].grabbed as Creature;
                    // Without a room the attempt ends here, before anything about the player or
                    // the creature has been changed.
                    if (controlled == null || controlled.room == null) return;
                    // Whatever rides on the player's back is dropped first, since the player's
                    // body is taken out of the room further down.
                    if (self.slugOnBack != null && self.slugOnBack.slugcat != null)
                    {
                        self.slugOnBack.DropSlug();
                    }
                    if (self.spearOnBack != null && self.spearOnBack.spear != null)
                    {
                        self.spearOnBack.DropSpear();
                    }
                    // The digestion sound plays from the creature's chunk and is guarded only by
                    // the player's room.
                    if (self.room != null) self.room.PlaySound(SoundID.Daddy_Digestion_Init, controlled.mainBodyChunk);
                    // Insectoid creatures come back with their poison cleared, and the player's
                    // stuck objects are released in the abstract world.
                    if (controlled is InsectoidCreature) (controlled as InsectoidCreature).poison = 0;
                    self.abstractCreature.LoseAllStuckObjects();
                    // The creature is flagged as controlled on its abstract form before stun,
                    // health and ownership are set.
                    controlled.abstractCreature.controlled = true;
                    // With the revival stun option on outside arena, the creature is stunned and
                    // twitches through a CreatureSpasmer; a malnourished player's host stays down
                    // longer, with stun 530 and spasm 450 against 330 and 230. Otherwise any
                    // leftover stun is cleared so control starts at once.
                    if (config.revivalStun.Value && !arenasession)
                    {
                        controlled.stun = self.Malnourished ? 530 : 330;
                        controlled.room.AddObject(new CreatureSpasmer(controlled, false, self.Malnourished ? 450 : 230));
                    }
                    else controlled.stun = 0;
                    // Stores the creature as the one this player controls, through the player's
                    // vars() state.
                    self.vars().setControlled(controlled);
                    // Only a genuine revival sets revived and wasrevived; a forced parasitization
                    // leaves both flags as they were.
                    if (!forceParasitized)
                    {
                        controlled.vars().revived = true;
                        controlled.vars().wasrevived = true;
                    }
                    // The camera belonging to this player, or one not yet in use, switches to
                    // following the creature; with none found the cameras stay as they are.
                    RoomCamera myCamera = GetMyCameraOrUnused(self.abstractCreature);
                    if (myCamera != null)
                    {
                        myCamera.followAbstractCreature = controlled.abstractCreature;
                    }
                    // The burst of 30 drips in the player's shortcut colour is spawned only when
                    // the room is on screen.
                    if (self.room.BeingViewed)
                    {
                        for (int j = 0; j < 30; j++)
                        {
                            self.room.AddObject(new EggBugEgg.LiquidDrip(self.mainBodyChunk.pos, RWCustom.Custom.RNV() * Mathf.Lerp(4f, 16f, UnityEngine.Random.value), self.ShortCutColor()));
                        }
                    }
                    // Death, cold and sickness are cleared on the realized creature before its
                    // state object is touched.
                    controlled.dead = false;
                    controlled.Hypothermia = 0f;
                    controlled.vars().sick = false; 
                    var meat = 0;
                    if (controlled.State != null)
                    {
                        controlled.State.alive = true;
                        // State.alive was just set true on this same object, so in practice health
                        // is rewritten only when it is at or below zero, and a living host keeps
                        // its health. The ternary takes the first match: forced 0.005, then arena
                        // 0.685, then a malnourished player 0.18, else 0.385.
                        if (controlled.State as HealthState != null && ((controlled.State as HealthState).health <= 0 || !(controlled.State as HealthState).alive))
                            (controlled.State as HealthState).health = forceParasitized ? 0.005f : arenasession ? 0.685f : self.Malnourished ? 0.18f : 0.385f;
                        // Unless free control is on, taking a host costs meat: one point for
                        // scavengers and centipedes and two for everything else, so a creature
                        // with 5 meat left keeps 3. With free control, meat stays 0 and is only
                        // logged.
                        if (!config.freeControl.Value)
                        {
                            controlled.State.meatLeft--;
                            if (!(controlled is Scavenger) && !(controlled is Centipede)) 
                            { 
                                controlled.State.meatLeft--; //slugcats aren't that good at stripping meat, yeah?
                            }
                            meat = controlled.State.meatLeft;
                        }
                    }
                    // The log compares the meat left after the cost with the template's
                    // meatPoints.
                    CustomLog("meat comparison " + meat + " default meat " + controlled.Template.meatPoints);
                    // Grasps are released and the counter reset before the body is removed, so the
                    // removed body holds nothing and any later feeding starts from zero.
                    self.LoseAllGrasps();
                    self.eatMeat = 0;

                    // The abstract room and abstract creature are kept before RemoveFromRoom, so
                    // the player can then be taken out of the abstract room as well as the
                    // realized one.
                    AbstractRoom room = self.room.abstractRoom;
                    AbstractCreature abstractPlayer = self.abstractCreature;
                    self.RemoveFromRoom();
                    room.RemoveEntity(abstractPlayer);
                    controlled.vars().ParasiticReveal(self, self.room, 1);
                    // Screen blindness is applied to the first camera only in single player, when
                    // blindness is allowed and the new host is fully blind or sees by movement.
                    if ((controlled.IsCompletelyBlind() || controlled.MovementBasedVision()) && game.Players.Count == 1 && canApplyBlindness) //if converted in singleplayer
                    {
                        game.cameras[0].ApplyBlindness();
                    }
                }

            }

        }

        /// <summary>
        /// Clamps each axis on its own: (5, -2) with min (0, 0) and max (3, 3) gives (3, 0).
        /// </summary>
        public static Vector2 Vector2Clamp(Vector2 value, Vector2 min, Vector2 max)
        {
            return new Vector2(Mathf.Clamp(value.x, min.x, max.x), Mathf.Clamp(value.y, min.y, max.y));
        }

        /// <summary>
        /// Grab and bite target search of the controlled lizards, vultures, Miros birds,
        /// scavengers and spiders: the chunk of another creature in the room nearest to
        /// from.pos + offset (the offset moves the search ahead of a head or beak), counting
        /// chunks whose edge lies within radius. mainChunkOnly looks at each creature's main chunk
        /// only; skipHeld skips creatures in the searcher's own grasps (a scavenger striking with a
        /// weapon does not hit what it carries); skipSameType skips creatures of the searcher's
        /// type (a spider swarm does not pick its own spiders). With an aim, the chunk whose
        /// direction from the search point is closest to the aim wins instead of the nearest one;
        /// with aimAhead as well, only chunks ahead of the aim count and the nearest of them wins.
        /// </summary>
        public static BodyChunk getNearestCreatureBodyChunkTo(Room room, BodyChunk from, float radius, bool mainChunkOnly, bool skipHeld, Vector2 offset, bool skipSameType = false, Vector2? aim = null, bool aimAhead = false)
        {
            if (room == null || from == null)
                return null;
            // The offset shifts the search point, and every distance below is taken from this
            // point.
            Vector2 searchPos = from.pos + offset;
            Creature searcher = from.owner as Creature;
            BodyChunk best = null;
            // bestDist starts at float.MaxValue, so the first accepted chunk sets it.
            float bestDist = float.MaxValue;
            foreach (AbstractCreature abstractCreature in room.abstractRoom.creatures)
            {
                Creature creature = abstractCreature.realizedCreature;
                // skipSameType compares template types and has no effect when the searching chunk
                // has no creature owner.
                if (!IsSearchTarget(searcher, creature, room, skipHeld) || (skipSameType && searcher != null && creature.Template.type == searcher.Template.type))
                    continue;
                foreach (BodyChunk chunk in creature.bodyChunks)
                {
                    if (mainChunkOnly && chunk != creature.mainBodyChunk)
                        continue;
                    // Distance to the chunk's edge, negative when the search point is inside it; a
                    // chunk exactly radius away still counts, since only larger values are
                    // skipped.
                    float dist = Vector2.Distance(searchPos, chunk.pos) - chunk.rad;
                    if (dist > radius || (aim != null && aimAhead && !Extensions.posInAngle(searchPos, aim.Value.normalized, 90f, chunk.pos)))
                        continue;
                    // With an aim and no aimAhead, bestDist is still updated but only the angle
                    // decides: for aim (1, 0), a chunk 10 degrees off beats one 30 degrees off
                    // even if it is farther. Ties keep the chunk found first.
                    if (best == null || (aim != null && !aimAhead ? CloserToVectorAngle(aim.Value, chunk.pos - searchPos, best.pos - searchPos) : dist < bestDist))
                    {
                        best = chunk;
                        bestDist = dist;
                    }
                }
            }
            return best;
        }

        /// <summary>
        /// Item counterpart of getNearestCreatureBodyChunkTo: the nearest object that a player could
        /// carry or eat (creatures excluded) whose first chunk's edge lies within radius of
        /// from.pos + offset. skipHeld skips items already in the searcher's grasps; with an aim,
        /// the item whose direction is closest to the aim wins instead of the nearest one.
        /// </summary>
        public static PhysicalObject getNearestPlayerItemToChunk(Room room, BodyChunk from, float radius, Vector2 offset, bool skipHeld = false, Vector2? aim = null)
        {
            if (room == null || from == null)
                return null;
            Vector2 searchPos = from.pos + offset;
            Creature searcher = from.owner as Creature;
            PhysicalObject best = null;
            float bestDist = float.MaxValue;
            foreach (List<PhysicalObject> layer in room.physicalObjects)
            {
                foreach (PhysicalObject obj in layer)
                {
                    // Creatures are excluded even when edible; the object must be carryable or
                    // edible and pass the shared filter.
                    if (obj is Creature || !(obj is PlayerCarryableItem || obj is IPlayerEdible) || !IsSearchTarget(searcher, obj, room, skipHeld))
                        continue;
                    // Only the first chunk is measured, so multi-chunk items are located by that
                    // chunk alone.
                    float dist = Vector2.Distance(searchPos, obj.firstChunk.pos) - obj.firstChunk.rad;
                    if (dist > radius)
                        continue;
                    // As in the creature search, an aim makes direction the only ranking, and ties
                    // keep the earlier object in room.physicalObjects order.
                    if (best == null || (aim != null ? CloserToVectorAngle(aim.Value, obj.firstChunk.pos - searchPos, best.firstChunk.pos - searchPos) : dist < bestDist))
                    {
                        best = obj;
                        bestDist = dist;
                    }
                }
            }
            return best;
        }

        /// <summary>
        /// Fallback bite of a controlled lizard whose aimed bite found nothing: the chunk of
        /// another creature nearest to the lizard's head chunk among those inside its bite reach
        /// (ChunkInBiteRadius). Creatures the lizard already holds are skipped. Null when the chunk
        /// is not a lizard's.
        /// </summary>
        public static BodyChunk getNearestCreatureBodyChunkToLizard(Room room, BodyChunk chunk)
        {
            Lizard lizard = chunk != null ? chunk.owner as Lizard : null;
            if (room == null || lizard == null)
                return null;
            BodyChunk best = null;
            float bestDist = float.MaxValue;
            foreach (AbstractCreature abstractCreature in room.abstractRoom.creatures)
            {
                Creature creature = abstractCreature.realizedCreature;
                // skipHeld is passed as true, so anything already in the lizard's grasps is passed
                // over.
                if (!IsSearchTarget(lizard, creature, room, true))
                    continue;
                foreach (BodyChunk target in creature.bodyChunks)
                {
                    float dist = Vector2.Distance(chunk.pos, target.pos) - target.rad;
                    // A chunk replaces the best only when it is nearer and accepted by
                    // ChunkInBiteRadius; near chunks outside the bite reach are ignored, and no
                    // match gives null.
                    if (dist < bestDist && lizard.ChunkInBiteRadius(target))
                    {
                        best = target;
                        bestDist = dist;
                    }
                }
            }
            return best;
        }

        /// <summary>
        /// The chunk of this creature nearest to pos + offset, measured to the chunk's edge, or
        /// its main chunk with mainChunkOnly. Null for a null creature.
        /// </summary>
        public static BodyChunk getNearestBodyChunk(Creature creature, Vector2 pos, bool mainChunkOnly, Vector2 offset)
        {
            if (creature == null)
                return null;
            // mainChunkOnly returns the main chunk without measuring, so pos and offset are
            // ignored in that case.
            if (mainChunkOnly)
                return creature.mainBodyChunk;
            Vector2 searchPos = pos + offset;
            BodyChunk best = null;
            float bestDist = float.MaxValue;
            foreach (BodyChunk chunk in creature.bodyChunks)
            {
                // Measured to the chunk's edge, so a large chunk can beat a smaller one whose
                // centre is closer: radius 10 at 20 away scores 10, radius 2 at 15 away scores 13.
                float dist = Vector2.Distance(searchPos, chunk.pos) - chunk.rad;
                if (dist < bestDist)
                {
                    best = chunk;
                    bestDist = dist;
                }
            }
            return best;
        }

        /// <summary>
        /// True when direction a lies at a smaller angle from aim than direction b.
        /// </summary>
        public static bool CloserToVectorAngle(Vector2 aim, Vector2 a, Vector2 b)
        {
            // Vector2.Angle is unsigned, from 0 to 180, so directions mirrored about the aim tie
            // and the comparison returns false.
            return Vector2.Angle(aim, a) < Vector2.Angle(aim, b);
        }

        /// <summary>
        /// What the target searches may pick: an object realized in this room that is not the
        /// searcher, not about to be deleted and, with skipHeld, not in the searcher's grasps.
        /// </summary>
        private static bool IsSearchTarget(Creature searcher, PhysicalObject obj, Room room, bool skipHeld)
        {
            // Null objects, the searcher itself, objects realized in another room and objects
            // slated for deletion are all refused.
            if (obj == null || obj == searcher || obj.room != room || obj.slatedForDeletetion)
                return false;
            // The held check runs only with skipHeld set and a searcher that has a grasp array.
            if (searcher != null && skipHeld && searcher.grasps != null && searcher.grasps.GraspContains(obj))
                return false;
            return true;
        }

        /// <summary>
        /// True when any grasp of the creature holds either a parasite player or a creature under
        /// parasite control. A creature whose template has no grasps, or whose grasp array is null,
        /// returns false without looking.
        /// </summary>
        public static bool GraspsHasParasite(Creature creature)
        {
            if (creature.Template.grasps > 0 && creature.grasps != null)
            {
                foreach (Creature.Grasp grasp in creature.grasps)
                {
                    // Empty slots, discontinued grasps and grasps with nothing grabbed are
                    // skipped.
                    if (grasp == null || grasp.discontinued || grasp.grabbed == null) continue;
                    if ((grasp.grabbed is Player && isParasite(grasp.grabbed as Player)) || (grasp.grabbed is Creature && isParasiteControlled(grasp.grabbed as Creature)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool creatureDeadOrDying(Creature creature)
        {
            // Flagged dead counts, and for HealthState states only, health at or below zero counts
            // too; other state types rely on the dead flag alone.
            return creature.dead || (creature.State is HealthState && (creature.State as HealthState).health <= 0f);
        }

        /// <summary>
        /// Loads the shader bundle found through AssetManager path resolution and two Futile
        /// atlases, then registers two shaders in rainWorld.Shaders; LoadAsset looks them up by
        /// name, so the asset names in the bundle must match those used here.
        /// </summary>
        private void LoadResources(RainWorld rainWorld)
        {
            AssetBundle bundle = AssetBundle.LoadFromFile(AssetManager.ResolveFilePath("sillyshaders"));
            Futile.atlasManager.LoadAtlas("atlases/shortcuts");
            Futile.atlasManager.LoadAtlas("atlases/parasiteatlases");
            rainWorld.Shaders["BlindSilhouette"] = FShader.CreateShader("BlindSilhouette", bundle.LoadAsset<Shader>("BlindSilhouette.shader"));
            rainWorld.Shaders["MovementVision"] = FShader.CreateShader("MovementVision", bundle.LoadAsset<Shader>("MovementVision.shader"));
        }

        /// <summary>
        /// Moves a toward b by at most increment upward or decrement downward: a 2, b 10, increment
        /// 3 gives 5; a 10, b 2, decrement 3 gives 7; once b is within one step it returns b
        /// exactly.
        /// </summary>
        public static float Approach(float a, float b, float increment, float decrement)
        {
            return Mathf.Clamp(b - a, -decrement, increment) + a;
        }

        /// <summary>
        /// True when the tile of originpos lies outside the room's tile rectangle widened by side
        /// on the left and right, bottom below and upper above; a null room gives false.
        /// </summary>
        public static bool CanAccessBorderExit(WorldCoordinate originpos, Room room, int side, int bottom, int upper)
        {
            return room != null && !RWCustom.Custom.InsideRect(originpos.Tile, new RWCustom.IntRect(-side, -bottom, room.TileWidth + side, room.TileHeight + upper));
        }

        /// <summary>
        /// An empty list divides a zero vector by zero and yields NaN components.
        /// </summary>
        public static Vector2 AverageAllVectors(List<Vector2> vectors)
        {
            Vector2 sum = Vector2.zero;
            foreach (Vector2 vector in vectors)
            {
                sum += vector;
            }
            return sum / vectors.Count;
        }

        /// <summary>
        /// Unweighted mean of the current chunk positions, unlike the mass-weighted centre in the
        /// revival hook: chunks at (0, 0) and (4, 2) give (2, 1).
        /// </summary>
        public static Vector2 AveragePos(PhysicalObject obj)
        {
            List<Vector2> positions = new List<Vector2>();
            foreach (BodyChunk chunk in obj.bodyChunks)
            {
                positions.Add(chunk.pos);
            }
            return AverageAllVectors(positions);
        }

        /// <summary>
        /// The same mean taken over lastPos, the chunks' previous positions.
        /// </summary>
        public static Vector2 AverageLastPos(PhysicalObject obj)
        {
            List<Vector2> positions = new List<Vector2>();
            foreach (BodyChunk chunk in obj.bodyChunks)
            {
                positions.Add(chunk.lastPos);
            }
            return AverageAllVectors(positions);
        }

        /// <summary>
        /// The static fields below are shared by every player and keep their values for as long as
        /// the plugin's static state lives, unless code elsewhere resets them.
        /// </summary>
        public static Dictionary<Player, AbstractRoom> plyInDenRoom = new Dictionary<Player, AbstractRoom>();
        public static Dictionary<AbstractCreature, WorldCoordinate> plylastplacesinceoutofcreature = new Dictionary<AbstractCreature, WorldCoordinate>();
        public static List<AbstractCreature> hasStartedFirstCycle = new List<AbstractCreature>();
        public static bool bellyPlus = false;
        public static bool bloodMod = false;
        public static bool lineOfSightmod = false;
        public static bool cameraScroll = false;
        public static bool dressMySlugcat = false;
        public static bool theIncandescent = false;
        public static bool resetMarkTalk = false;
        public static bool pebblesSlappedParasite = false;
        public static bool showntutorials = false;
        public static int tutorialphase = 0;
        public static bool showtutorials = false;
        public static bool allowSpitTongue = false;
        public static bool disallowMirosLaser = false;
        public static bool npctransporttutorial = false;
        public static bool POMmod = false;
        public static bool shelterdoorclosing = false;
        public static bool denTutorialTrigger = false;
        public static bool overrideHypothermiaValue = false;
        public static bool onInitHooks = false;
        public static bool hooksApplied = false;
        public static Color black = new Color(0f, 2f / 255f, 0f);
        public static Color darkred = new Color(0.5f, 0f, 0f);
        public static Color darkyellow = new Color(0.5f, 0.5f, 0f);
        public static Color movement = new Color(1f, 0.47f, 0.4f);
        /// <summary>
        /// Each tutorial identifier is created with register set to true, so its name is added to
        /// the ExtEnum type when Main's static fields are initialised.
        /// </summary>
        public static readonly DeathPersistentSaveData.Tutorial ScavengerWarning = new DeathPersistentSaveData.Tutorial("ParasiteScavengerWarning", true);
        public static readonly DeathPersistentSaveData.Tutorial ParasiteFoodTutorial = new DeathPersistentSaveData.Tutorial("ParasiteFoodTutorial", true);
        public static readonly DeathPersistentSaveData.Tutorial ParasiteBurstTutorial = new DeathPersistentSaveData.Tutorial("ParasiteBurstTutorial", true);
        public static readonly DeathPersistentSaveData.Tutorial ParasiteReviveTutorial = new DeathPersistentSaveData.Tutorial("ParasiteReviveTutorial", true);
        public static readonly DeathPersistentSaveData.Tutorial ParasiteLizardVultureTutorial = new DeathPersistentSaveData.Tutorial("ParasiteLizardVultureTutorial", true);
        public static readonly DeathPersistentSaveData.Tutorial ParasiteControlTutorial = new DeathPersistentSaveData.Tutorial("ParasiteControlTutorial", true);
        public static readonly DeathPersistentSaveData.Tutorial ParasiteNPCTransport = new DeathPersistentSaveData.Tutorial("ParasiteNPCTransport", true);
        public static readonly DeathPersistentSaveData.Tutorial SiphonFoodTutorial = new DeathPersistentSaveData.Tutorial("SiphonFoodTutorial", true);
        public static readonly DeathPersistentSaveData.Tutorial FlyingTutorial = new DeathPersistentSaveData.Tutorial("FlyingTutorial", true);
        public static readonly DeathPersistentSaveData.Tutorial DenTutorial = new DeathPersistentSaveData.Tutorial("DenTutorial", true);
        public static readonly DeathPersistentSaveData.Tutorial ParasiteDiet = new DeathPersistentSaveData.Tutorial("ParasiteDiet", true);
        public static readonly DeathPersistentSaveData.Tutorial ParasiteWeapons = new DeathPersistentSaveData.Tutorial("ParasiteWeapons", true);
        public static readonly DeathPersistentSaveData.Tutorial ParasiteCreatureDens = new DeathPersistentSaveData.Tutorial("ParasiteCreatureDens", true);
        /// <summary>
        /// The tentacle task and the scavenger animation ID further down are registered the same
        /// way.
        /// </summary>
        public static readonly DaddyTentacle.Task TentacleTask_Prehensile = new DaddyTentacle.Task("TentacleTask_Prehensile", true);
        public static int flyingtutorialstage = 0;

        /// <summary>
        /// Short aliases for four vanilla relationship types.
        /// </summary>
        public static readonly CreatureTemplate.Relationship.Type eats = CreatureTemplate.Relationship.Type.Eats;
        public static readonly CreatureTemplate.Relationship.Type aggressiverival = CreatureTemplate.Relationship.Type.AgressiveRival;
        public static readonly CreatureTemplate.Relationship.Type afraid = CreatureTemplate.Relationship.Type.Afraid;
        public static readonly CreatureTemplate.Relationship.Type attacks = CreatureTemplate.Relationship.Type.Attacks;

        public static Scavenger.ScavengerAnimation.ID alertForParasite = new Scavenger.ScavengerAnimation.ID("AlertForParasite", true);

        public static List<SavedCreatureData> creaturesToSpawn = new List<SavedCreatureData>();
        public static List<CreatureSpawnedFromParasite> creaturesSpawnedFromParasiteData = new List<CreatureSpawnedFromParasite>();
        public static List<SavedCreatureData> malnourishedCreaturesToSpawn = new List<SavedCreatureData>();
        public static List<TravellingCreature> travellingCreatures = new List<TravellingCreature>();
        public static List<string> validShelterDens = new List<string>();
        public static VultureRoomPicker vultureRoomPicker = null;

        public static bool cycleEnding = false;
        public static bool addScavKarma = false;
        public static bool tryResetPlayerInLOS = false;
        public static bool resetPlayerInLOSFirstPass = false;
        public static bool allowVultureFlight = false;
        public static string runtimelogs = "";
        public static bool overrideLungFunction = false;

        public static List<PlayerHudStuff> hudstuff = new List<PlayerHudStuff>();
        public static RainWorldGame game = null;
        public static bool gameStarted = false;
        /// <summary>
        /// A ConditionalWeakTable keeps each ParasiteVariables only while its AbstractCreature key
        /// is reachable, so the state goes away with the creature without manual removal.
        /// </summary>
        public static ConditionalWeakTable<AbstractCreature, ParasiteVariables> vars = new ConditionalWeakTable<AbstractCreature, ParasiteVariables>();
        public static Dictionary<string, string> inactiveDens = new Dictionary<string, string>();
        public static List<DenData> activeDens = new List<DenData>();
        public static Dictionary<FSprite, Color> lastColors = new Dictionary<FSprite, Color>();
        public static Dictionary<TriangleMesh, Dictionary<int, Color>> lastTriColors = new Dictionary<TriangleMesh, Dictionary<int, Color>>();
        public static Dictionary<PlayerGraphics, int> parasiteStartSprite = new Dictionary<PlayerGraphics, int>();
        public static string loadedDenRegion = "";
        public static string wantsToLoadDenRegion = "";
        internal static LizardStuff.LizardCtrlTongueTracer lizTongueTracer = new LizardStuff.LizardCtrlTongueTracer();
        public static bool lizTongueIgnoreCreatures = false;

        /// <summary>
        /// A single shared chunk with no owner, index 0, a zero position, radius 1 and mass 1.
        /// </summary>
        public static BodyChunk anchorChunk = new BodyChunk(null, 0, new Vector2(), 1, 1);
        public static bool scavSquadLeaderInformed = false;
        public static bool thefungus = true;

        /// <summary>
        /// Eighteen head sprite names, HeadA0 through HeadA17; the pup list below mirrors it with
        /// HeadC.
        /// </summary>
        public static readonly string[] validmasksprites = new string[] { "HeadA0", "HeadA1", "HeadA2", "HeadA3", "HeadA4", "HeadA5" , "HeadA6" , "HeadA7" , "HeadA8" ,
              "HeadA9", "HeadA10", "HeadA11", "HeadA12", "HeadA13", "HeadA14", "HeadA15", "HeadA16", "HeadA17"};
        public static readonly string[] validpupmasksprites = new string[] { "HeadC0", "HeadC1", "HeadC2", "HeadC3", "HeadC4", "HeadC5" , "HeadC6" , "HeadC7" , "HeadC8" ,
              "HeadC9", "HeadC10", "HeadC11", "HeadC12", "HeadC13", "HeadC14", "HeadC15", "HeadC16", "HeadC17" };
        /// <summary>
        /// Nine FaceA names followed by nine PFaceA names; the blink list below holds FaceB0 to
        /// FaceB8.
        /// </summary>
        public static readonly string[] validfacesprites = new string[] { "FaceA0", "FaceA1", "FaceA2", "FaceA3", "FaceA4", "FaceA5" , "FaceA6" , "FaceA7" , "FaceA8" ,
                     "PFaceA0", "PFaceA1", "PFaceA2", "PFaceA3", "PFaceA4", "PFaceA5" , "PFaceA6" , "PFaceA7" , "PFaceA8"};
        public static readonly string[] validblinksprites = new string[] { "FaceB0", "FaceB1", "FaceB2", "FaceB3", "FaceB4" , "FaceB5" , "FaceB6" , "FaceB7" , "FaceB8" };

        /// <summary>
        /// Nested lookup from an abstract room to an int-keyed map of abstract rooms.
        /// </summary>
        public static Dictionary<AbstractRoom, Dictionary<int, AbstractRoom>> tempDenRooms = new Dictionary<AbstractRoom, Dictionary<int, AbstractRoom>>();
        public partial class ParasiteVariables
        {
            /// <summary>
            /// The abstract creature this state belongs to, set from the constructor's owner.
            /// </summary>
            public AbstractCreature creature;
            public Player controller;
            public Player queuedcontrol;
            public Player[] carrying;
            public AbstractCreature carrier;
            public AbstractCreature controllerabstract;
            public AbstractCreature controlling;
            public FakeCreatureGrasp fakegrasp;
            public bool knowsAboutParasite;
            public Vector2?[] positionsInBoundaries;
            public Vector2?[,] chunkConnectionsLastPosWVisual;
            public bool vultureUsedRemovedMask;
            public bool forcereveal;
            public Vector2? mirosbirdGrabbedTerrain;
            public MoreSlugcats.VultureMaskGraphics maskGfx;
            public CreatureExposure exposure;

            private List<AttackThisCreature> attackOnSight = new List<AttackThisCreature>();
            private List<AbstractCreature> attackedBy = new List<AbstractCreature>();

            public int bitecooldown = 0;
            public int grabnodrop = 0;
            public Vector2 dllprehensilepos = Vector2.zero;
            public int previousroom = -1;
            public int timeinroom = 0;
            public int unconscioustime = 0;
            public int pckpheld = 0;
            public int mpheld = 0;
            public int forceSleepCounter = 0;
            public int lastpckp = 0;
            public int bursttime = 0;
            public int freezerSpitTimer = 0;
            public float freezerIceBreath = 1;
            public int freezerSpitCooldown = 0;
            public int snapneck = 0;
            public int timestuck = 0;
            public int controldelay = 0;
            public int deathchances = 1;
            public int deathchancecooldown = 0;
            public int cyclesincecontrol = 0;
            public int slugcatcarrytime = 0;
            public int grasptime = 0;
            public bool knowledgeset = false;
            public bool revived = false;
            public bool usedToParasite = false;
            public int usedToParasiteCounter = 0;
            public List<SwallowedObject> swallowedObjects = new List<SwallowedObject>();
            public string nativeregion = "";
            public int stowawaycooldown = 0;
            public float takefood = 0f;
            public float takefoodrate = 0f;
            public ClimbableVinesSystem.VinePosition vinePos = null;
            public int vineGrabDelay = 0;
            public Vector2 vineClimbCursor = new Vector2(0, 0);
            public bool vineGrabbing = false;
            public int animationframe = 0;
            public float malbreath = 0f;
            public bool foodLoaded = false;
            public int fooddecrement = 0;
            public int storedFood = 0;
            public int quarterfood = 0;
            public int malnourished = 0;
            public int pacifyingGraspTimer = 0;
            /// <summary>
            /// A fixed array of 20 slots, created empty for every instance.
            /// </summary>
            public AbstractCreature[] grabentitiesonexitden = new AbstractCreature[20];
            public bool inden = false;
            public bool inborderden = false;
            public WorldCoordinate denpos;
            public bool wasrevived = false;
            public bool wascontrolled = false;
            public bool sick = false;
            public int sicktime = 0;
            public int cyanlizardJumpLimit = 10;
            public float cyanlizardJumpCooldown = 0;
            public int pacifiedGrabTime = 0;
            public float cyanlizardjumppower = 0;
            public Vector2 aim = Vector2.zero;
            public Vector2 jumpdir = Vector2.zero;
            public Vector2 jumpstartpos = Vector2.zero;
            public bool longjump = false;
            public int jumpholdtime = 0;
            public int jumpcooldown = 0;
            public int lastinputxdir = 1;
            public bool jumpfootingcounterreduce = false;
            public bool vultureabnormalfly = false;
            public bool voidseamode = false;
            public bool lizardHasJumpModule = false;
            public List<RememberedParasiticCreature> knownparasitizedcreatures = new List<RememberedParasiticCreature>();
            public bool ateFood = false;
            public bool vultureMaskCanBeSwitched = false;
            public bool vultureOverrideMask = false;
            public bool vultureMaskKing = false;
            public int vultureMaskColorSeed = -1;
            public string vultureOverrideSprite = "";
            public HSLColor? vultureMaskColorA = null;
            public HSLColor? vultureMaskColorB = null;
            public float lastwingflap = 0f;
            public float desiredwingflap = 0f;
            public float wingpowerupwards = 0f;
            public bool accessOffscreenDen = false;
            public bool creatureTookFlight = false;
            public bool creatureFlyingToRoom = false;
            public AbstractRoomNode.Type creatureFlightType = null;
            public List<int> vultureSeenMasks = new List<int>();
            public bool centipedeClearShells = false;
            public float centipedeAddSize = 0f;
            /// <summary>
            /// Ties the exposure tracker and the fake grasp to the owner, and takes the native
            /// region name from the owner's world only when both world and region exist; otherwise
            /// nativeregion stays empty.
            /// </summary>
            public ParasiteVariables(AbstractCreature owner)
            {
                creature = owner;
                exposure = new CreatureExposure(owner, false);
                fakegrasp = new FakeCreatureGrasp(owner);
                if (owner.world != null && owner.world.region != null) nativeregion = owner.world.region.name;
            }
        }
    }
}
