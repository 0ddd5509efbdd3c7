/*
 * Static extension helpers for creatures, rooms, tentacles, HUD parts and player input, most of
 * them short queries over game objects. Many read or write the per-creature ParasiteVariables
 * returned by vars, which always keys on the AbstractCreature, so a Creature and its abstract form
 * share one entry. Some helpers form pairs that must run in order: simulatePlayerInRoom swaps
 * players into a room's creature list and simulatePlayerReset, given its result, swaps them back,
 * while AccessBorderExit takes a creature out through a border and EnterFromBorderExit places it
 * and its connected objects in the new room and clears the flight flags. Burst ends control by
 * restoring the controlling player beside its host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RWCustom;
using Mono.Cecil;
using On;
using UnityEngine;
using static QuasaRen.Main;
using Vector2 = UnityEngine.Vector2;
using System.Security.Policy;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Security.Cryptography;
using Pom;
using Mono.Cecil.Cil;
using System.Linq.Expressions;
using Smoke;

namespace QuasaRen
{
    /// <summary>
    /// Holds only static extension methods; none of them keeps state here, and all shared state
    /// lives in Main's fields and in the ParasiteVariables reached through vars.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Returns the point a carried slugcat is held at: the carry chunk from SlugcatCarryChunk
        /// raised by 9 for vultures, 7 for lizards and 5 for scavengers. For example, a lizard with
        /// index 0 uses bodyChunks[1], and a chunk at (100, 40) gives (100, 47). Any other species
        /// gives null, so callers must check HasValue.
        /// </summary>
        public static Vector2? SlugcatCarryPos(this Creature creature, int index)
        {
            if (creature is Vulture)
            {
                var carrier = SlugcatCarryChunk(creature, index).pos;
                return new Vector2(carrier.x, carrier.y + 9);
            }
            if (creature is Lizard)
            {
                var carrier = SlugcatCarryChunk(creature, index).pos;
                return new Vector2(carrier.x, carrier.y + 7);
            }
            // Scavengers pass 0 rather than index, so every slot resolves to the same chunk.
            if (creature is Scavenger)
            {
                var carrier = SlugcatCarryChunk(creature, 0).pos;
                return new Vector2(carrier.x, carrier.y + 5);
            }
            return null;
        }
        /// <summary>
        /// Scales three thresholds down by the creature's mass: weight is 1 plus TotalMass over 7.
        /// With TotalMass 7, weight is 2 and the result is {39.25, 67, 134}; a massless creature
        /// keeps {78.5, 134, 268}. Heavier creatures therefore get lower thresholds.
        /// </summary>
        public static float[] FallDamageResistance(this Creature self)
        {
            float weight = 1f + self.TotalMass / 7;
            return new float[] { 78.5f / weight, 134 / weight, 268 / weight };
        }
        /// <summary>
        /// Maps a carry slot to a body chunk: vultures and lizards use chunk 1 + index, so index 1
        /// reads chunk 2 and the caller must stay within bodyChunks, while scavengers always use
        /// chunk 0. Any other creature yields null.
        /// </summary>
        public static BodyChunk SlugcatCarryChunk(this Creature creature, int index)
        {
            if (creature is Vulture || creature is Lizard)
            {
                return creature.bodyChunks[1 + index];
            }
            if (creature is Scavenger)
            {
                return creature.bodyChunks[0];
            }
            return null;
        }
        /// <summary>
        /// Lizards report their main chunk's Rotation and vultures the direction from the main
        /// chunk towards chunk 4. Every other creature falls back to its main chunk's normalized
        /// velocity, which is a zero vector when it stands still.
        /// </summary>
        public static Vector2 facingDirection(this Creature crit)
        {
            if (crit is Lizard)
            {
                return crit.mainBodyChunk.Rotation;
            }
            else
            if (crit is Vulture)
            {
                return Custom.DirVec(crit.mainBodyChunk.pos, crit.bodyChunks[4].pos);
            }
            else
            {
                return crit.mainBodyChunk.vel.normalized;
            }
        }
        /// <summary>
        /// The as cast gives null when the state is not a PlayerState, so this is also a cheap
        /// check for player creatures.
        /// </summary>
        public static PlayerState plyState(this AbstractCreature crit)
        {
            return crit.state as PlayerState;
        }
        /// <summary>
        /// Decides whether a hit coming along facing bounces off. A masked vulture reflects when
        /// the dot product of facing with the direction from the last neck chunk to chunk 4 is
        /// below -0.3, meaning the hit comes roughly head-on against that line. A lizard reflects
        /// when the reversed facing lies within 45 degrees of the rotation of the chunk getNeck
        /// returns. All other cases return false.
        /// </summary>
        public static bool hitReflected(this Creature crit, Vector2 facing)
        {
            if (crit is Vulture && ((Vulture.VultureState)crit.State).mask)
            {
                return Vector2.Dot(facing, Custom.DirVec(((global::Vulture)crit).neck.tChunks[((global::Vulture)crit).neck.tChunks.Length - 1].pos, crit.bodyChunks[4].pos)) < -0.3f;
            }
            if (crit is Lizard)
            {
                return Vector2.Angle(-facing, crit.getNeck().Rotation) < 45f;
            }
            return false;
        }
        /// <summary>
        /// Puts players into this AI's abstract room list in place of the creatures they control,
        /// so AI code run next sees the player. Returns true when at least one entry was replaced,
        /// and that result has to go to simulatePlayerReset to undo the swap. Returns false when
        /// game is null.
        /// </summary>
        public static bool simulatePlayerInRoom(this ArtificialIntelligence self, bool takeKnowledgeIntoAccount = false)
        {
            if (game == null) return false;
            bool hasSwapped = false;
            if (game.Players.Count >0){
                foreach (AbstractCreature player in game.Players)
                {
                    // Only players who are parasitizing, whose controlled creature is in this same
                    // abstract room, which is realized, and who have a realized body are
                    // considered.
                    if (player != null && isParasitizing(player) && self.creature.Room.realizedRoom != null && vars(player).controlling.Room != null && vars(player).controlling.Room == self.creature.Room && player.realizedCreature != null)
                    {
                        for (int i = 0; i < self.creature.Room.creatures.Count; i++)
                        {
                            // The empty branch skips an entry; the swap runs only when the entry
                            // is the controlled creature, is not the player itself and the
                            // player's body has no room. With takeKnowledgeIntoAccount the AI must
                            // also know that creature is a parasite. Setting the player's room at
                            // the swap makes the room check fail for any later entry, so each
                            // player is swapped in at most once per call.
                            if (!(self.creature.Room.creatures[i] == vars(player).controlling && self.creature.Room.creatures[i] != player && player.realizedCreature.room == null) || (takeKnowledgeIntoAccount && vars(self.creature).KnowsItsParasite(vars(player).controlling) == false))
                            {
                            }
                            else
                            {
                                self.creature.Room.creatures[i] = player;
                                player.realizedCreature.room = self.creature.Room.realizedRoom;
                                hasSwapped = true;
                            }
                        }
                    }
                }
            }
            return hasSwapped;
        }
        /// <summary>
        /// Undoes simulatePlayerInRoom: for each parasitizing player with a body, the player's
        /// entry in this room is set back to the creature it controls and the body's room is
        /// cleared to null. Nothing happens when swapped is false, so passing the earlier result
        /// skips the walk when no swap was made.
        /// </summary>
        public static void simulatePlayerReset(this ArtificialIntelligence self, bool swapped)
        {
            if (game == null || swapped == false)
            {
                return;
            }
            if (swapped == true)
            {
                foreach (AbstractCreature player in game.Players)
                {
                    if (player != null && isParasitizing(player) && player.realizedCreature != null)
                    {
                        if (self.creature.Room.creatures.Contains(player))
                        {
                            self.creature.Room.creatures[self.creature.Room.creatures.IndexOf(player)] = vars(player).controlling;
                        }
                        player.realizedCreature.room = null;
                    }
                }
            }
        }
        /// <summary>
        /// Line-of-sight test that treats only tiles passing SolidOutOfBoundsCheck as blocking.
        /// Both end tiles are checked first, then points every 20 pixels along the segment; for a
        /// 50 pixel segment the samples fall at 20 and 40. A segment shorter than 20 pixels only
        /// has its ends tested.
        /// </summary>
        public static bool VisualContactOutOfBounds(this Room self, Vector2 a, Vector2 b, BodyChunk chunk, IntVector2? lastPos = null)
        {
            Room.Tile A = self.GetTile(a);
            Room.Tile B = self.GetTile(b);
            if (A.SolidOutOfBoundsCheck(self, chunk) || B.SolidOutOfBoundsCheck(self, chunk))
            {
                return false;
            }
            float length = Vector2.Distance(a, b);
            for (float dist = 20f; dist < length; dist += 20f)
            {
                Room.Tile t = self.GetTile(Vector2.Lerp(a, b, dist / length));
                if (t.SolidOutOfBoundsCheck(self, chunk, lastPos))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Collects every tentacle whose task equals the given one, in tentacle order; an empty
        /// list means none has that task.
        /// </summary>
        public static List<DaddyTentacle> TentaclesWithTask(this DaddyLongLegs dll, DaddyTentacle.Task task)
        {
            List<DaddyTentacle> list = new List<DaddyTentacle>();
            foreach (DaddyTentacle t in dll.tentacles)
                if (t.task == task)
                    list.Add(t);
            return list;
        }
        /// <summary>
        /// Returns the first other tentacle sharing this tentacle's task, or the tentacle itself
        /// when no other has it, so the result is never null and callers can compare it with t to
        /// detect the lone case.
        /// </summary>
        public static DaddyTentacle OtherTentacleWithTask(this DaddyTentacle t)
        {
            foreach (DaddyTentacle t2 in t.daddy.tentacles)
                if (t2 != t && t2.task == t.task)
                    return t2;
            return t;
        }
        /// <summary>
        /// A tile blocks only when all four hold: the chunk sees a solid floor there, the tile is
        /// not a slope (IdentifySlope gives Broken), it is not a corner by IsCorner, and either no
        /// lastPos was given or that position is not a narrow space in the AI map.
        /// </summary>
        public static bool SolidOutOfBoundsCheck(this Room.Tile tile, Room room, BodyChunk chunk, IntVector2? lastPos = null)
        {
            return chunk.SolidFloor(tile.X, tile.Y) && 
                room.IdentifySlope(tile.X, tile.Y) == Room.SlopeDirection.Broken && 
                !IsCorner(room, new IntVector2(tile.X, tile.Y)) &&
                (!lastPos.HasValue || !room.aimap.getAItile(lastPos.Value).narrowSpace);
        }
        /// <summary>
        /// Forwards to the AbstractCreature overload, which needs the realized AI to own a
        /// denFinder.
        /// </summary>
        public static bool usesDens(this Creature creature)
        {
            return creature.abstractCreature.usesDens();
        }
        /// <summary>
        /// Vultures and miros birds return their head chunk and lizards their main chunk; unlike
        /// getHead, any other creature gets null, so callers must handle it.
        /// </summary>
        public static BodyChunk getNeck(this Creature creature)
        {
            // three species need special treatment because vultures and miros birds have two heads each and lizards only have one head chunk
            if (creature is Vulture)
            {
                return ((Vulture)creature).Head();
            }
            if (creature is MirosBird)
            {
                return ((MirosBird)creature).Head;
            }
            if (creature is Lizard)
            {
                return creature.mainBodyChunk;
            }
            return null;
        }
        /// <summary>
        /// Reads DressMySlugcat data only when the dressMySlugcat flag is set, so the helper below
        /// is never invoked without it.
        /// </summary>
        public static bool DressMySlugcatHasData(this PlayerGraphics self)
        {
            if (dressMySlugcat)
            {
                return self.DressMySlugcatHasCustomSprites();
            }
            return false; // can't possibly be true if the mod isn't enabled
        }
        /// <summary>
        /// NoInlining keeps the DressMySlugcat reference inside its own method body, which the JIT
        /// compiles only when this method is actually called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DressMySlugcatHasCustomSprites(this PlayerGraphics self)
        {
            // True when the player's customization lists at least one custom sprite.
            return DressMySlugcat.Customization.For(self.player, false).CustomSprites.Count != 0;
        }
        /// <summary>
        /// Same species cases as getNeck, except that every creature not handled falls back to its
        /// main body chunk, so the result is not null for a creature with chunks.
        /// </summary>
        public static BodyChunk getHead(this Creature creature)
        {
            // three species need special treatment because vultures and miros birds have two heads each and lizards only have one head chunk
            if (creature is Vulture)
            {
                return ((Vulture)creature).Head();
            }
            if (creature is MirosBird)
            {
                return ((MirosBird)creature).Head;
            }
            return creature.mainBodyChunk;
        }
        /// <summary>
        /// Each link of the chain is null-checked, so a creature with no abstract AI, no realized
        /// AI or no den finder simply reports false.
        /// </summary>
        public static bool usesDens(this AbstractCreature creature)
        {
            return creature.abstractAI != null && creature.abstractAI.RealAI != null && creature.abstractAI.RealAI.denFinder != null;
        }
        /// <summary>
        /// Compares with object.Equals, so a null entry matches a null hasvalue and boxed values
        /// compare by value.
        /// </summary>
        public static bool Contains(this object[] values, object hasvalue)
        {
            foreach (object value in values)
            {
                if (object.Equals(value, hasvalue))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Generic variant that calls Equals on each element; a null hasvalue always gives false,
        /// even when the array holds a null.
        /// </summary>
        public static bool ContainsAlt<E>(this E[] values, E hasvalue)
        {
            foreach (E value in values)
            {
                if (hasvalue != null && value.Equals(hasvalue))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when any non-null grasp holds exactly this object, compared by reference.
        /// </summary>
        public static bool GraspContains(this Creature.Grasp[] values, PhysicalObject hasvalue)
        {
            foreach (Creature.Grasp value in values)
            {
                if (value != null && value.grabbed != null && value.grabbed == hasvalue)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Finds the first grasp, in index order, holding an object not slated for deletion,
        /// returning it and its index. With no grasps array or no such grasp the outs are null and
        /// -1 and the result is false.
        /// </summary>
        public static bool AnyGrasp(this Creature crit, out PhysicalObject holding, out int graspid)
        {
            if (crit.grasps == null)
            {
                holding = null;
                graspid = -1;
                return false;
            }
            for (int i = 0; i < crit.grasps.Length; i++)
            {
                Creature.Grasp value = crit.grasps[i];
                if (value != null && value.grabbed != null && !value.grabbed.slatedForDeletetion)
                {
                    holding = value.grabbed;
                    graspid = i;
                    return true;
                }
            }
            holding = null;
            graspid = -1;
            return false;
        }
        /// <summary>
        /// Same scan as AnyGrasp but it only accepts grasped objects that are creatures, so a
        /// creature held in slot 1 is found even when slot 0 holds an item.
        /// </summary>
        public static bool AnyCritGrasp(this Creature crit, out Creature grabbed, out int graspid)
        {
            if (crit.grasps == null)
            {
                grabbed = null;
                graspid = -1;
                return false;
            }
            for (int i = 0; i < crit.grasps.Length; i++)
            {
                Creature.Grasp value = crit.grasps[i];
                if (value != null && value.grabbed != null && !value.grabbed.slatedForDeletetion && value.grabbed is Creature)
                {
                    grabbed = (Creature)value.grabbed;
                    graspid = i;
                    return true;
                }
            }
            graspid = -1;
            grabbed = null;
            return false;
        }
        /// <summary>
        /// Counts non-null entries; an array of three with one null gives 2.
        /// </summary>
        public static int ItemCount(this object[] values)
        {
            int count = 0;
            foreach (object value in values)
            {
                if (value != null) count++;
            }
            return count;
        }
        /// <summary>
        /// Returns abstract creatures in the room whose template type matches exactly; parents or
        /// related types do not count.
        /// </summary>
        public static List<AbstractCreature> getCreaturesOfThisTemplate(this AbstractRoom room, CreatureTemplate.Type template)
        {
            List<AbstractCreature> crits = new List<AbstractCreature>();
            foreach (AbstractCreature crit in room.creatures){
                if (crit.creatureTemplate.type == template){ crits.Add(crit); }
            }
            return crits;
        }
        /// <summary>
        /// Resolves the room a shortcut's destination node leads to. A negative node, an empty
        /// connection list or a node past the end gives null, as does a negative connection entry,
        /// which the world uses for an unconnected exit.
        /// </summary>
        public static AbstractRoom ShortcutLeadsTo(this Room room, ShortcutData data)
        {
            if (data.destNode < 0 || room.abstractRoom.connections.Length <= 0 || data.destNode >= room.abstractRoom.connections.Length){return null;}
            int roomIndex = room.abstractRoom.connections[data.destNode];	
            if (roomIndex < 0)
            {
                return null;
            }
            return room.world.GetAbstractRoom(roomIndex);
        }
        /// <summary>
        /// Counts only connections that resolve to a room, so a room whose connections are all
        /// unresolvable is reported as unconnected.
        /// </summary>
        public static bool RoomIsNotConnectedToAnyRooms(this AbstractRoom room)
        {
            int connects = 0;
            foreach (int connection in room.connections){
                if (room.world.GetAbstractRoom(connection) != null) connects++;
            }
            return connects == 0;
        }
        /// <summary>
        /// Depth-first walk that uses checkedrooms both as the result and as the visited set, so
        /// each room is added once and cycles end. The starting room is not added first; it appears
        /// only when some room reached links back to it. Recursion depth grows with the length of
        /// the longest chain of new rooms.
        /// </summary>
        public static List<AbstractRoom> AllConnectedRooms(this AbstractRoom room, List<AbstractRoom> checkedrooms = null){
            if (checkedrooms == null) checkedrooms = new List<AbstractRoom>();
            for(int i = 0; i < room.connections.Length; i++){
                AbstractRoom connectedRoom = room.world.GetAbstractRoom(room.connections[i]);
                if (connectedRoom != null && checkedrooms.Contains(connectedRoom) == false){
                    checkedrooms.Add(connectedRoom);
                    connectedRoom.AllConnectedRooms(checkedrooms);
                }
            }
            return checkedrooms;
        }
        /// <summary>
        /// Checks both orientations of each stick, so a stick is found whichever of the two objects
        /// is its A side.
        /// </summary>
        public static List<AbstractPhysicalObject.AbstractObjectStick> getSticksToObject(this AbstractPhysicalObject me, AbstractPhysicalObject them)
        {
            List<AbstractPhysicalObject.AbstractObjectStick> sticks = new List<AbstractPhysicalObject.AbstractObjectStick>();
            foreach (AbstractPhysicalObject.AbstractObjectStick stick in me.stuckObjects)
            {
                if ((stick.A == them && stick.B == me) || (stick.B == them && stick.A == me)) sticks.Add(stick);
            }
            return sticks;
        }
        /// <summary>
        /// True when any stick between the player and the carrier is a CreatureCarryingPlayer;
        /// other stick kinds between them are ignored.
        /// </summary>
        public static bool isPlayerCarryStickedToCreature(this AbstractCreature player, AbstractCreature carrier)
        {
            List<AbstractPhysicalObject.AbstractObjectStick> sticks = player.getSticksToObject(carrier);
            foreach (AbstractPhysicalObject.AbstractObjectStick stick in sticks)
            {
                if (stick is CreatureCarryingPlayer) return true;
            }
            return false;
        }
        /// <summary>
        /// Plain mean of chunk radii; an object with no chunks gives NaN from 0 divided by 0. Two
        /// chunks of radius 10 and 6 give 8.
        /// </summary>
        public static float averageRadius(this PhysicalObject self){
            float radiusSum = 0;
            foreach (BodyChunk chunk in self.bodyChunks)
            {
                radiusSum += chunk.rad;
            }
            return (radiusSum/self.bodyChunks.Length);
        }
        /// <summary>
        /// Fixed food capacities checked in order, so the first matching rule wins: specific
        /// templates first, then class-wide cases. Brother long legs and hunter daddies get 10,
        /// other daddies 25. A centipede's size is clamped to 0..1, so its capacity runs from 3 to
        /// 11; size 0.5 gives 3 + 4 = 7. A king vulture gets 14, a miros one 16, others 10. Null
        /// means no fixed value, so getFoodMeterLimits computes one.
        /// </summary>
        public static int? maxFood(this Creature self){
            if (self.Template.type == CreatureTemplate.Type.RedLizard || self.Template.type == CreatureTemplate.Type.TentaclePlant || self.Template.type == CreatureTemplate.Type.BlackLizard || self.Template.type == CreatureTemplate.Type.WhiteLizard) return (9);
            if (self.Template.type == CreatureTemplate.Type.GreenLizard || self.Template.type == CreatureTemplate.Type.PoleMimic) return (13);
            if (self.Template.type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.TrainLizard) return (45);
            if (self is global::Deer || self is global::EggBug || self is global::Snail || self is global::TubeWorm || self is global::LanternMouse) return (0);
            if (self is global::DaddyLongLegs realDaddy) {
                if (self.Template.type == CreatureTemplate.Type.BrotherLongLegs || self.Template.type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.HunterDaddy)
                {
                    return(10);
                }
                return (25);
            }
            if (self is global::BigSpider) {
                return (5);
            }
            if (self is Lizard || self is global::MirosBird || self is global::Scavenger) {
                return (7);
            }
            if (self is global::Centipede realCente) {
                return (int)(3 + (8 * Mathf.Clamp01(realCente.size)));
            }
            if (self is global::Vulture realVul) {
                if (realVul.IsKing) return (14);
                if (realVul.IsMiros) return (16);
                return (10);
            }
            return null;
        }
        /// <summary>
        /// Returns {full capacity, lowered capacity}. The lowered count interpolates from capacity
        /// times getCreatureMaxFoodMul up to full capacity by the creature's malnourishedFac, so it
        /// equals full capacity when that factor is 1; the int cast truncates.
        /// </summary>
        public static int[] getFoodMeterLimits(this Creature self){
            // max food is only defined in specific cases:
            // redlizard: 9
            // tentapede: 9
            // blackizard: 9
            // whitelizard: 9
            // greenlizard: 13
            // polemimic: 13
            // trainlizard: 45
            // non-animals with mouths like deer and bugs: 0
            // daddies: 25
            // spinedaddies: 10
            // hunterdaddies: 10
            // bigspiders: 5
            // miros birds: 7
            // generally speaking if it grows, then it can be measured like fruit. these fixed values are for creatures which never grow beyond a specific size
            int maxFoodPipsCount;
            int? fixedMaxFood = self.maxFood();
            if (fixedMaxFood.HasValue)
            {
                maxFoodPipsCount = fixedMaxFood.Value;
            }
            else
            {
                // Radius factors beyond 1 grow 2.5 times as fast and resistance factors beyond 1
                // only 0.65 times. Example: average radius 12 gives 1.5, raised to 2.25;
                // resistance 3 gives 1.5, lowered to 1.325. With 3 chunks and mass 2 the count is
                // 3 + 2 * 0.8 * 2.25 * 1.325 = 7.77, truncated to 7 and capped at 10.
                float sizeFac = self.averageRadius() / 8f;
                float resistanceFac = self.Template.baseDamageResistance / 2f;
                sizeFac = sizeFac > 1f ? (sizeFac - 1f) * 2.5f + 1f : sizeFac;
                resistanceFac = resistanceFac > 1f ? (resistanceFac - 1f) * 0.65f + 1f : resistanceFac;
                maxFoodPipsCount = Mathf.Min((int)(self.bodyChunks.Length + self.TotalMass * 0.8f * sizeFac * resistanceFac), 10);
            }
            int loweredFoodPipsCount = (int)Mathf.Lerp(maxFoodPipsCount * getCreatureMaxFoodMul(self), maxFoodPipsCount, vars(self).malnourishedFac);
            return new int[] {maxFoodPipsCount, loweredFoodPipsCount};
        }
        /// <summary>
        /// The reach is 35 times the head size; a head size of 1 reaches 35 pixels plus the target
        /// chunk's radius.
        /// </summary>
        public static bool ChunkInBiteRadius(this Lizard self, BodyChunk chunk)
        {
            // the bite radius for lizards varies between lizard species, so rather than hardcoding them like in the original code they instead use the lizardParams data to determine how far the bite can reach because in LizardGraphics the LizardParams are responsible for the jaw sizes seemingly
            float biteRange = 35f * self.lizardParams.headSize;
            // The head's graphics position gives the facing when graphics exist, otherwise the
            // main chunk's rotation is used.
            Vector2 dir = self.graphicsModule != null ? Custom.DirVec(self.mainBodyChunk.pos, ((LizardGraphics)self.graphicsModule).head.pos) : self.mainBodyChunk.Rotation;
            Vector2 dir2 = Custom.DirVec(self.mainBodyChunk.pos, chunk.pos);
            // Inside 30 percent of the reach any direction bites; beyond it the target must lie
            // within the jaw angle. The dot product maps to 0 degrees straight ahead and 180
            // straight behind, and is compared against jawOpenAngle times jawOpenLowerJawFac times
            // 1.35.
            return Custom.DistLess(chunk.pos, self.mainBodyChunk.pos, biteRange + chunk.rad) && (Custom.DistLess(chunk.pos, self.mainBodyChunk.pos, biteRange * 0.3f + chunk.rad) || (Vector2.Dot(-dir, dir2) + 1f) / 2f * 180f < self.lizardParams.jawOpenAngle * self.lizardParams.jawOpenLowerJawFac * 1.35f);
        }
        /// <summary>
        /// Maps the dot product of rot and the direction to testpos onto 0 to 180, with 0 straight
        /// along rot and 90 at right angles. The scale is linear in the cosine, not in the true
        /// angle, so maxang 90 accepts the whole front half.
        /// </summary>
        public static bool posInAngle(Vector2 startpos, Vector2 rot, float maxang, Vector2 testpos)
        {
            Vector2 testdir = Custom.DirVec(startpos, testpos);
            return (Vector2.Dot(-rot, testdir) + 1f) * 90f < maxang;
        }
        /// <summary>
        /// Returns the controlling player's input history, or null when nobody controls this
        /// creature.
        /// </summary>
        public static Player.InputPackage[] getInput(this Creature self)
        {
            return vars(self).controller != null ? vars(self).controller.input : null;
        }
        /// <summary>
        /// Direction of the controller's newest input, normalized; with no input the zero vector
        /// stays zero, and with no controller the result is null.
        /// </summary>
        public static Vector2? Aim(this Creature self)
        {
            return vars(self).controller != null ? new Vector2(vars(self).controller.input[0].x, vars(self).controller.input[0].y).normalized : null;
        }
        /// <summary>
        /// Searches only the first camera's HUD, so a food meter shown on another camera is not
        /// found.
        /// </summary>
        public static CreatureFoodMeter myFoodMeter(this Creature self)
        {
            foreach (HUD.HudPart part in game.cameras[0].hud.parts)
            {
                if (part is CreatureFoodMeter && (part as CreatureFoodMeter).creature == self ) return (part as CreatureFoodMeter);
            }
            return null;
        }
        /// <summary>
        /// Lists food meters in HUD part order; the count and index helpers below rebuild this list
        /// on each call, and the index is -1 for a meter not on this HUD.
        /// </summary>
        public static List<CreatureFoodMeter> CreatureFoodMeters(this HUD.HUD self){
            List<CreatureFoodMeter> meters = new List<CreatureFoodMeter>();
            foreach (HUD.HudPart part in self.parts)
            {
                if (part is CreatureFoodMeter) {
                    meters.Add((part as CreatureFoodMeter));
                }
            }
            return meters;
        }
        public static int CreatureFoodMeterCount(this HUD.HUD self){
            return self.CreatureFoodMeters().Count;
        }
        public static int CreatureFoodMeterIndex(this HUD.HUD self, CreatureFoodMeter foodMeter){
            return self.CreatureFoodMeters().IndexOf(foodMeter);
        }
        /// <summary>
        /// With findNotEmpty true returns the highest occupied carry slot, otherwise the lowest
        /// empty one; -1 means no such slot. For slots {item, null, item} that gives 2 and 1
        /// respectively.
        /// </summary>
        public static int getEmptyCarrySlot(this Creature self, bool findNotEmpty)
        {
            if (findNotEmpty)
            {
                for (int i = vars(self).carrying.Length-1; i >= 0; i--)
                {
                    if (vars(self).carrying[i] != null)
                    {
                        return i;
                    }
                }
            } else
            {
                for (int i = 0; i < vars(self).carrying.Length; i++) {
                    if (vars(self).carrying[i] == null)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Accepts unless the slugcat is AI-driven, does not know about the parasite, is not
        /// befriended by a parasite player and is not yet used to it; a given creature the
        /// slugcat's template is not afraid of also makes it accept. Once accepted, usedToParasite
        /// is set, so later calls pass through that clause.
        /// </summary>
        public static bool SlugNPCUsedtoParasite(this Player slug, Creature creature = null) {
            
            bool accepts = !(slug.AI != null && vars(slug).knowsAboutParasite == false && !((slug.AI.friendTracker.friend is Player) && Main.isParasite(slug.AI.friendTracker.friend as Player)) && vars(slug).usedToParasite == false) || (creature != null && slug.Template.CreatureRelationship(creature).type != afraid);
            if (accepts && vars(slug).usedToParasite == false){
                vars(slug).usedToParasite = true;
            }
            return accepts;
        }
        /// <summary>
        /// An owner with no variables or no controller always gets overlap on, so a player is never
        /// left attached to a missing controller. With overlap off, the player stops colliding and
        /// being hit, rides on the controller's back and is drawn in the background layer.
        /// </summary>
        public static void ChangeOverlapCreature(this Creature owner, Player ply, bool newOverlap)
        {
            if ((vars(owner) == null) || vars(owner).controller == null) newOverlap = true;
            ply.CollideWithObjects = newOverlap;
            ply.canBeHitByWeapons = newOverlap;
            ply.onBack = newOverlap ? null : vars(owner).controller;
            ply.moveRenderLayers(!newOverlap);
        }
        /// <summary>
        /// Objects that are neither drawable nor have a graphics module are skipped. Only cameras
        /// showing the object's room are changed; down picks the Background container, otherwise
        /// Midground.
        /// </summary>
        public static void moveRenderLayers(this PhysicalObject obj, bool down){
            if (obj.graphicsModule == null && !(obj is IDrawable)) return;
            for (int i = 0; i < game.cameras.Length; i++)
            {
                if (game.cameras[i].room != obj.room){
                    continue;
                }
                RoomCamera camera = game.cameras[i];
                var drawable = (obj is IDrawable?(obj as IDrawable):((IDrawable)(obj.graphicsModule))); //  yes it's explicit but C# was complaining about casting here
                camera.MoveObjectToContainer(drawable, game.cameras[i].ReturnFContainer(down ? "Background" : "Midground"));
            }
        }
        /// <summary>
        /// Discontinued grasps are ignored; with pacified set, only grasps that pacify count.
        /// </summary>
        public static bool isGrabbed(this Creature self, bool pacified = false)
        {
            foreach (Creature.Grasp possibleGrasp in self.grabbedBy)
            {
                if (possibleGrasp != null && !possibleGrasp.discontinued && (!pacified || possibleGrasp.pacifying))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first thrown spear, in room layer order, within 100 pixels of chunk 0, not
        /// held in grasp 0, and within 88 on posInAngle's scale of the scavenger's aim, which is
        /// just inside the front half. It is the first match, not the nearest.
        /// </summary>
        public static Spear NearestSpearInMeleeRange(this Scavenger self)
        {
            foreach (List<PhysicalObject> layer in self.room.physicalObjects)
            {
                foreach (PhysicalObject obj in layer)
                {
                    if (obj is Spear && (obj as Spear).mode == Weapon.Mode.Thrown && (RWCustom.Custom.DistLess(obj.firstChunk.pos, self.bodyChunks[0].pos, 100f)) && (self.grasps[0] == null || self.grasps[0].grabbed != obj) && posInAngle(self.bodyChunks[0].pos, vars(self).aim.normalized, 88f, obj.firstChunk.pos)) return obj as Spear;
                }
            }
            return null;
        }
        /// <summary>
        /// Counts only live grasps whose shareability is anything other than NonExclusive, with the
        /// same pacified filter as isGrabbed.
        /// </summary>
        public static bool isGrabbedNonExclusive(this Creature self, bool pacified = false)
        {
            foreach (Creature.Grasp possibleGrasp in self.grabbedBy)
            {
                if (possibleGrasp != null && !possibleGrasp.discontinued && possibleGrasp.shareability != Creature.Grasp.Shareability.NonExclusive && (!pacified || possibleGrasp.pacifying))
                {
                    return true;
                }
            }
            return false;
        }
        public static bool canCarrySlugcat(this Creature self)
        {
            return self.abstractCreature.canCarrySlugcat();
        }
        /// <summary>
        /// Vultures, miros vultures, any lizard and the three scavenger kinds can carry a slugcat;
        /// every other template cannot.
        /// </summary>
        public static bool canCarrySlugcat(this AbstractCreature self)
        {
            return self.creatureTemplate.IsVulture || self.creatureTemplate.type == DLCSharedEnums.CreatureTemplateType.MirosVulture || self.creatureTemplate.IsLizard || self.creatureTemplate.type == CreatureTemplate.Type.Scavenger || self.creatureTemplate.type == DLCSharedEnums.CreatureTemplateType.ScavengerElite || self.creatureTemplate.type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.ScavengerKing;
        }
        /// <summary>
        /// Requires an exposure record, its exposed flag, and a positive check for this particular
        /// witness.
        /// </summary>
        public static bool isExposed(this AbstractCreature subject, AbstractCreature witness)
        {
            return vars(subject).exposure != null && vars(subject).exposure.exposed && vars(subject).exposure.isExposed(witness);
        }
        /// <summary>
        /// True when at least one tentacle is in Fly mode.
        /// </summary>
        public static bool AnyFly(this global::Vulture vul)
        {
            foreach (VultureTentacle tentacle in vul.tentacles)
            {
                if (tentacle.mode == VultureTentacle.Mode.Fly)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Scans every abstract room's creature list; null means the creature is in no room's list.
        /// </summary>
        public static AbstractRoom TryGetAbstractRoom(this AbstractCreature self)
        {
            foreach (AbstractRoom room in self.world.abstractRooms){
                if (room.creatures.Contains(self)){
                    return room;
                }
            }
            return null;
        }
        /// <summary>
        /// Feeds a player's input to the creature it controls. The player is made alive, unstunned
        /// and briefly given the controlled room so checkInput reads real input, then the room is
        /// set back to null; the map-button freeze is lifted for that read and restored after.
        /// Returns false when the controlled room is not realized.
        /// </summary>
        public static bool updateInput(this Player self, Creature controlled)
        {
            if (controlled.abstractCreature.Room == null || controlled.abstractCreature.Room.realizedRoom == null) return false;
            self.dead = false;
            self.stun = 0;
            bool standStill = self.standStillOnMapButton;
            self.room = controlled.abstractCreature.Room.realizedRoom;
            self.standStillOnMapButton = false;
            self.checkInput();
            self.standStillOnMapButton = standStill;
            self.room = null;
            controlled.lastInputWithDiagonals = controlled.inputWithDiagonals;
            controlled.lastInputWithoutDiagonals = controlled.inputWithoutDiagonals;
            // A malnourished player reads the oldest entry of the history instead of the newest,
            // so their control lags behind their input.
            Player.InputPackage firstPackage = self.input[self.Malnourished ? self.input.Length - 1 : 0];
            // InputPackage is a struct, so clearing pckp on this copy only affects
            // inputWithDiagonals; inputWithoutDiagonals is read afresh from the array and keeps
            // pckp.
            if (controlled is TentaclePlant) { // tentacle plant grasped bugfix
                firstPackage.pckp = false;
            }
            controlled.inputWithDiagonals = firstPackage;
            controlled.inputWithoutDiagonals = self.input[self.Malnourished ? self.input.Length - 1 : 0];
            if (controlled.inputWithoutDiagonals.HasValue)
            {
                Player.InputPackage newwithoutdiag = controlled.inputWithoutDiagonals.Value;
                // A diagonal press drops one axis at random for the no-diagonals input, so (1, 1)
                // becomes either (0, 1) or (1, 0) with equal odds.
                if (newwithoutdiag.y != 0 && newwithoutdiag.x != 0)
                {
                    if (UnityEngine.Random.value < 0.5f)
                    {
                        newwithoutdiag.x = 0;
                    }
                    else
                    {
                        newwithoutdiag.y = 0;
                    }
                }
                controlled.inputWithoutDiagonals = newwithoutdiag;
            }
            // On the first call there is no previous input, so the current one is copied in and
            // the first frame shows no change.
            if (controlled.lastInputWithDiagonals.HasValue == false)
            {
                controlled.lastInputWithDiagonals = controlled.inputWithDiagonals;
                controlled.lastInputWithoutDiagonals = controlled.inputWithoutDiagonals;
            }
            return true;
        }
        /// <summary>
        /// Shifts the input history one slot older, then fills slot 0 from the controller, the AI
        /// or the raw device. The CustomLog calls mark each stage in the log. A stunned or dead
        /// player gets an empty package, and later steps zero or adjust parts of input[0].
        /// </summary>
        public static void checkInput1(this Player self)
        {
            CustomLog(1);
            for (int i = self.input.Length - 1; i > 0; i--)
            {
                self.input[i] = self.input[i - 1];
            }
            CustomLog(2);
            int playerNumber = self.playerState.playerNumber;
            // In an arena challenge session the device input is always read for player number 0.
            if (ModManager.MSC && self.abstractCreature.world.game.IsArenaSession && self.abstractCreature.world.game.GetArenaGameSession.chMeta != null)
            {
                playerNumber = 0;
            }
            CustomLog(3);
            if (self.stun == 0 && !self.dead)
            {
                if (self.controller != null)
                {
                    self.input[0] = self.controller.GetInput();
                }
                else if (self.AI != null)
                {
                    self.AI.Update();
                }
                else
                {
                    CustomLog(self.room);
                    self.input[0] = RWInput.PlayerInput(playerNumber);
                }
            }
            else
            {
                self.input[0] = default(Player.InputPackage);
            }
            CustomLog(4);
            self.mapInput = self.input[0];
            // Holding map while stand-still is on, unless the co-op button is down, or sleeping,
            // clears movement and action buttons and makes the player blink.
            if ((self.standStillOnMapButton && self.input[0].mp && (!ModManager.CoopAvailable || !self.jollyButtonDown)) || self.Sleeping)
            {
                self.input[0].x = 0;
                self.input[0].y = 0;
                self.input[0].analogueDir *= 0f;
                self.input[0].jmp = false;
                self.input[0].thrw = false;
                self.input[0].pckp = false;
                self.Blink(5);
            }
            CustomLog(5);
            // During a super launch charge, with jump held for the last three frames and no upward
            // push, horizontal input is cleared.
            if (self.superLaunchJump > 10 && self.input[0].jmp && self.input[1].jmp && self.input[2].jmp && self.input[0].y < 1)
            {
                self.input[0].x = 0;
            }
            CustomLog(6);
            if (self.animation == Player.AnimationIndex.Roll && self.input[0].x == 0 && self.input[0].downDiagonal != 0)
            {
                self.input[0].x = self.input[0].downDiagonal;
            }
            CustomLog(7);
            // With co-op available and its button held, the input is copied to pointInput before
            // movement is cleared, so pointing still sees the direction.
            if (ModManager.CoopAvailable && self.jollyButtonDown)
            {
                self.pointInput = self.input[0];
                self.input[0].x = 0;
                self.input[0].y = 0;
                self.input[0].analogueDir *= 0f;
            }
            CustomLog(8);
        }
        /// <summary>
        /// Stores the current den data under this region's name and clears the active dens. An
        /// empty string from SaveDenDataToString returns early, so nothing is cleared or stored
        /// then.
        /// </summary>
        public static void AdaptRegionDensToWorld(this RegionState self)
        {
            CustomLog("Saving " + self.regionName + " Den Data");
            string denstring = SaveDenDataToString();
            if (denstring == "") return;
            activeDens.Clear();
            tempDenRooms.Clear();
            loadedDenRegion = "";
            inactiveDens[self.regionName] = denstring;
            loadedDenRegion = "";
        }
        /// <summary>
        /// Treats OracleSwarmer objects as edible regardless of their Edible flag.
        /// </summary>
        public static bool EdibleOverride(this IPlayerEdible edible)
        {
            return edible.Edible || edible is OracleSwarmer;
        }
        /// <summary>
        /// Only records the region in wantsToLoadDenRegion; no den data is read here.
        /// </summary>
        public static void AdaptWorldToRegionDens(this RegionState self)
        {
            CustomLog("Setting " + self.regionName + " as next den region");
            wantsToLoadDenRegion = self.regionName;
        }
        /// <summary>
        /// Runs only in story sessions with at least one player. Each carried string in every saved
        /// record is parsed into a creature; those whose saved room index or region name differ are
        /// skipped, an empty region name matching any region. Each spawned creature starts at the
        /// saved position, gets one state cycle tick and is recorded with its record in
        /// creaturesSpawnedFromParasiteData.
        /// </summary>
        public static void LookForParasiteCarriedObjects(this AbstractRoom room){
            if(room.world.game.IsStorySession && room.world.game.Players.Count > 0){
                foreach(SavedCreatureData saved in creaturesToSpawn)
                {
                    if (saved.savedcreaturedata != null && saved.savedcreaturedata.ItemCount() > 0)
                    {
                        foreach (string carried in saved.savedcreaturedata)
                        {
                            // Parsing happens before the room check, so every carried string is
                            // parsed on each call even when its record belongs to another room.
                            AbstractCreature crit = SaveState.AbstractCreatureFromString(room.world, carried, false, default);
                            if (crit != null)
                            {
                                if (saved.room != room.index){
                                    continue;
                                }
                                if (saved.regionname != "" && saved.regionname != room.world.region.name)
                                {
                                    continue;
                                }
                                crit.pos = saved.startpos;
                                crit.state.CycleTick();
                                room.AddEntity(crit);
                                creaturesSpawnedFromParasiteData.Add(new CreatureSpawnedFromParasite(crit, saved));
                                CustomLog("CREATURE GRABBED BY PARASITIZED CREATURE SPAWNED! " + crit);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Without except this is the plain random chunk. Otherwise a shuffled copy is scanned for
        /// the first other chunk; a single-chunk object whose chunk is except falls back to
        /// firstChunk, which is except itself.
        /// </summary>
        public static BodyChunk randomChunk(this PhysicalObject physicalObject, BodyChunk except = null)
        {
            if (except == null) return physicalObject.RandomChunk;
            List<BodyChunk> randomizedChunks = physicalObject.bodyChunks.ToList();
            RXRandom.Shuffle(randomizedChunks);
            foreach (BodyChunk chunk in randomizedChunks)
            {
                if (chunk != except) return chunk;
            }
            return physicalObject.firstChunk;
        }
        /// <summary>
        /// True when this creature holds, through a grip stick where it is not the B side, a living
        /// creature of the given template type.
        /// </summary>
        public static bool GripHasType(this AbstractCreature creature, CreatureTemplate.Type type){
            foreach (AbstractPhysicalObject.AbstractObjectStick stick in creature.stuckObjects)
            {
                if (stick != null && stick is AbstractPhysicalObject.CreatureGripStick && stick.B is AbstractCreature && (stick.B as AbstractCreature).creatureTemplate.type == type && (stick.B as AbstractCreature).state != null && !(stick.B as AbstractCreature).state.dead){
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Completely blind creatures get 30 and spiders 75 before others' 0; blindness is checked
        /// first, so a blind spider gets 30.
        /// </summary>
        public static float CreatureLight(this Creature self)
        {
            if (self.IsCompletelyBlind())
            {
                return 30f;
            }
            if (self is BigSpider || self is Spider)
            {
                return 75f;
            }
            return 0f;
        }
        /// <summary>
        /// Sum of chunk radii times 0.45; chunks of radius 10 and 6 give 7.2.
        /// </summary>
        public static float RadiusFromChunkConnections(this PhysicalObject self)
        {
            float radiusSum = 0f;
            foreach (BodyChunk chunk in self.bodyChunks)
            {
                radiusSum += chunk.rad;
            }
            return radiusSum * 0.45f;
        }
        /// <summary>
        /// Blindness means a visual radius of exactly zero.
        /// </summary>
        public static bool IsCompletelyBlind(this Creature self)
        {
            return self.Template.visualRadius == 0f;
        }
        /// <summary>
        /// Only sighted creatures whose movement-based vision exceeds 0.8 count.
        /// </summary>
        public static bool MovementBasedVision(this Creature self)
        {
            return self.Template.visualRadius != 0f && self.Template.movementBasedVision > 0.8f;
        }
        /// <summary>
        /// Falls back to the player's current position when no earlier position was recorded.
        /// </summary>
        public static WorldCoordinate getLastPosSinceNotParasitizing(this AbstractCreature player)
        {
            if (plylastplacesinceoutofcreature.ContainsKey(player) && plylastplacesinceoutofcreature[player] != null)
            {
                return plylastplacesinceoutofcreature[player];
            }
            return player.pos;
        }
        /// <summary>
        /// Linear search matching on the abstract creature; null when no entry belongs to this
        /// player.
        /// </summary>
        public static PlayerHudStuff GetHudStuff(this Player player)
        {
            foreach (PlayerHudStuff playerHud in hudstuff)
            {
                if (playerHud.player == player.abstractCreature) return playerHud;
            }
            return null;
        }
        /// <summary>
        /// Deer qualify whatever their health; other creatures must be alive but at zero health or
        /// below, so only HealthState creatures can pass. Controlled creatures never qualify.
        /// </summary>
        public static bool canForceParasitize(this Creature check)
        {
            return isParasiteControlled(check) == false && (check is global::Deer || (check.dead ? false : (check.State is HealthState ? (check.State as HealthState).health <= 0f : false)));
        }
        /// <summary>
        /// Only five creature classes qualify, and never one already controlled or one that was
        /// revived.
        /// </summary>
        public static bool canParasitizeMeatless(this Creature check)
        {
            return isParasiteControlled(check) == false && vars(check).wasrevived == false && ((check is global::Deer || check is global::Spider || check is global::BigEel || check is MoreSlugcats.StowawayBug || check is TempleGuard));
        }
        /// <summary>
        /// Returns a two-flag array. A parasite-controlled vulture gives both flags true when the
        /// player is not grabbed; a parasite player facing a creature it can force-parasitize, or a
        /// dead meatless one, gives {true, false}; everything else gives {false, false}.
        /// </summary>
        public static bool[] parasiteCritGrabability(this Player ply, Creature grabCheck){
            if (isParasiteControlled(grabCheck) && grabCheck is global::Vulture && isGrabbed(ply, false) == false){
                return new bool[] { true, true };
            }
            if (isParasite(ply) && (grabCheck.canForceParasitize() || (grabCheck.dead && grabCheck.canParasitizeMeatless()))){
                return new bool[] { true, false };
            }
            return new bool[2];
        }
        /// <summary>
        /// Returns true only when the tile is solid and exactly two of its four neighbours are
        /// solid at neighbouring indices of Custom.fourDirections, with 3 next to 0. For solid
        /// neighbours at 0 and 1 the first is stored as dir and the second sets hitHorizontal,
        /// giving true. A third solid neighbour either sets isCorner or matches an opposite pair
        /// and returns false, and opposite pairs 0 and 2 or 1 and 3 return false at once.
        /// </summary>
        public static bool IsCorner(this Room room, IntVector2 pos){ // needed to fix bugs with hitting tile corners
            if (!room.GetTile(pos).Solid)
            {
                return false;
            }
            int dir = -1;
            bool hitHorizontal = false;
            bool isCorner = false;
            for (int i = 0; i < Custom.fourDirections.Length; i++)
            {
                Room.Tile tile = room.GetTile(pos + Custom.fourDirections[i]);
                if (tile.Solid)
                {
                    if (dir < 0)
                    {
                        dir = i;
                    }
                    else
                    {
                        if ((dir == 0 && i == 2) || (dir == 1 && i == 3))
                        {
                            return false;
                        }
                        if (!hitHorizontal && (i == dir + 1 || i == dir - 1 || (i == 3 && dir == 0)))
                        {
                            hitHorizontal = true;
                        }
                        else
                        {
                            isCorner = true;
                        }
                    }
                }
            }
            if (dir > -1 && hitHorizontal && !isCorner)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Creatures that are parasitizing do not count towards the match.
        /// </summary>
        public static bool HasCreatureTemplate(this AbstractRoom room, CreatureTemplate.Type creaturetemplate)
        {
            foreach (AbstractCreature crit in room.creatures)
            {
                if (crit.creatureTemplate.type == creaturetemplate && !isParasitizing(crit))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks the edges in order top, bottom, right, left using tile coordinates and returns on
        /// the first edge reached, so at a corner only the top or bottom check applies. At the top
        /// edge an input with y 1 gives true and y 0 gives false.
        /// </summary>
        public static bool BorderExitInputCondition(this Creature creature)
        {
            if (creature.inputWithDiagonals.HasValue == false) return false;
            if (creature.abstractCreature.pos.y >= creature.room.TileHeight)
            {
                return creature.inputWithDiagonals.Value.y > 0;
            }
            if (creature.abstractCreature.pos.y <= 0)
            {
                return creature.inputWithDiagonals.Value.y < 0;
            }
            if(creature.abstractCreature.pos.x >= creature.room.TileWidth)
            {
                return creature.inputWithDiagonals.Value.x > 0;
            }
            if (creature.abstractCreature.pos.x <= 0)
            {
                return creature.inputWithDiagonals.Value.x < 0;
            }
            return false;
        }
        /// <summary>
        /// Returns a new array enlarged by add with the old sprites copied and the new slots null.
        /// Mathf.Min keeps the copy in bounds when add is negative.
        /// </summary>
        public static FSprite[] ExtendSprites(this FSprite[] objects, int add)
        {
            FSprite[] extended = new FSprite[objects.Length + add];
            for (int i = 0; i < Mathf.Min(objects.Length, extended.Length); i++)
            {
                extended[i] = objects[i];
            }
            return extended;
        }
        /// <summary>
        /// Runs only after 40 ticks in the room and while the input pushes past the edge reached.
        /// Player control is switched off with a 10 tick delay, every connected object leaves the
        /// room, and then either the creature gets a chance to enter a den or, with a vulture room
        /// picker present, the flight flags are set that EnterFromBorderExit later clears.
        /// </summary>
        public static void AccessBorderExit(this Creature self, AbstractRoomNode.Type type)
        {
            if (vars(self).timeinroom < 40 || !(self.BorderExitInputCondition())) return;
            if (self.abstractCreature.controlled){
                self.abstractCreature.controlled = false;
                vars(self).controldelay = 10;
            }
            if (self.room != null){
                self.room.PlaySound(SoundID.HUD_Pause_Game, 0f, 1f, 1f);
            }
            CustomLog("CONTROLLED ENTITY " + self + " LEAVING ROOM THROUGH BORDER EXIT");

            AbstractRoom oldroom = self.room.abstractRoom;

            foreach(AbstractPhysicalObject connected in self.abstractCreature.GetAllConnectedObjects()){
                if (connected.realizedObject != null)
                {
                    connected.realizedObject.RemoveFromRoom();
                }
                oldroom.RemoveEntity(connected);
            }
            if (vultureRoomPicker == null)
            {
                self.abstractCreature.OpportunityToEnterDen(self.abstractCreature.pos);
            }
            else
            {
                vars(self).creatureTookFlight = true;
                vars(self).creatureFlightType = type;
                // The tutorial flag is set only when the message was actually shown, so a refused
                // message is tried again on a later exit.
                if (game.IsStorySession && type == AbstractRoomNode.Type.SkyExit && !isTutorialSet(FlyingTutorial) && PlyTutorialMessage("You have entered the skies. Above your screen, use movement keys to switch rooms or modes, press map to execute an action", 30, 280))
                {
                    setTutorial(FlyingTutorial, true);
                }
            }
        }
        /// <summary>
        /// Places the creature and everything connected to it at entrancePos in the new room.
        /// Unless it goes into a den, each realized object is placed in the room, creatures get a
        /// shortcut delay of 360 and leave shortcut mode, and path finders have their
        /// forbidden-entrance counter reset. The flight flags from AccessBorderExit are cleared at
        /// the end.
        /// </summary>
        public static void EnterFromBorderExit(this Creature self, WorldCoordinate entrancePos, Room newRoom, bool moveintoden)
        {
            CustomLog((newRoom.abstractRoom.RoomIsNotConnectedToAnyRooms() ? "new room has no connections" : "new room has connections"));
            foreach (AbstractPhysicalObject connected in self.abstractCreature.GetAllConnectedObjects())
            {
                connected.pos = entrancePos;
                newRoom.abstractRoom.AddEntity(connected);
                if (!moveintoden && connected.realizedObject != null)
                {
                    if (connected.realizedObject is Creature connectedCreature) {
                        connectedCreature.shortcutDelay = 360;
                        connectedCreature.inShortcut = false;
                    }
                    connected.realizedObject.PlaceInRoom(newRoom);
                    // finds the most "reasonable" camera to center there
                    if (GetMyCameraOrUnused(self.abstractCreature).followAbstractCreature == self.abstractCreature) GetMyCameraOrUnused(self.abstractCreature).mostLikelyNextCamPos = 0;
                    if (connected is AbstractCreature crit && crit.abstractAI != null && crit.abstractAI.RealAI != null && crit.abstractAI.RealAI.pathFinder != null)
                    {
                        crit.abstractAI.RealAI.pathFinder.forbiddenEntranceCounter = 0;
                    }
                }
            }
            if (moveintoden) newRoom.abstractRoom.MoveEntityToDen(self.abstractCreature); // slug needs a safe space after taking flight
            // reverts a bunch of variables so the parasite can take control of the new creature
            vars(self).creatureTookFlight = false;
            vars(self).creatureFlyingToRoom = false;
            vars(self).creatureFlightType = null;
            CustomLog("PARASITE ENTER ROOM THROUGH BORDER");
        }
        public static bool HasBottomlessPit(this Room room)
        {
            for (int i = 0; i < room.TileWidth; i++)
            {
                if (room.GetTile(i, 0).Terrain == Room.Tile.TerrainType.Air)
                {
                    return true;
                }
            }
            return false;
        }
        public static bool canReactToParasiteEvents(this ArtificialIntelligence self)
        {
            return self is ScavengerAI || self is MoreSlugcats.SlugNPCAI;
        }
        /// <summary>
        /// Among realized multi-chunk creatures in sight that are neither carried nor being
        /// swallowed, picks the nearest chunk whose bearing lies within degrees of the aim.
        /// DeltaAngle handles wrap-around, so an aim of 350 and a chunk at 5 differ by 15 and pass
        /// a 20 degree limit. Null means no chunk qualified.
        /// </summary>
        public static BodyChunk getCreatureInAimPosition(this Creature self, float degrees)
        {
            // returns the creature's chunks in a certain aim angle (or near it), clamped between the number given
            BodyChunk bestChunk = null;
            float bestDist = float.MaxValue;
            float myAim = Custom.VecToDeg(vars(self).aim);
            for (int i = 0; i < self.abstractCreature.Room.creatures.Count; i++)
            {
                if (self.abstractCreature != self.abstractCreature.Room.creatures[i] && vars(self.abstractCreature.Room.creatures[i]).carrier == null && !vars(self).IsSwallowing(self.abstractCreature.Room.creatures[i].realizedCreature) && self.abstractCreature.Room.creatures[i].realizedCreature != null && self.abstractCreature.Room.creatures[i].realizedCreature.bodyChunks.Length != 1)
                {
                    if (self.room.VisualContact(self.mainBodyChunk.pos, self.abstractCreature.Room.creatures[i].realizedCreature.mainBodyChunk.pos))
                    {
                        for (int j = 0; j < self.abstractCreature.Room.creatures[i].realizedCreature.bodyChunks.Length; j++)
                        {
                            float testAim = Custom.AimFromOneVectorToAnother(self.mainBodyChunk.pos, self.abstractCreature.Room.creatures[i].realizedCreature.bodyChunks[j].pos);
                            float testDist = Custom.Dist(self.mainBodyChunk.pos, self.abstractCreature.Room.creatures[i].realizedCreature.bodyChunks[j].pos);
                            if (Mathf.Abs(Mathf.DeltaAngle(myAim, testAim)) < degrees && testDist < bestDist)
                            {
                                bestDist = testDist;
                                bestChunk = self.abstractCreature.Room.creatures[i].realizedCreature.bodyChunks[j];
                            }
                        }
                    }
                }
            }
            return bestChunk;
        }
        /// <summary>
        /// Picks a random shortcut's first path tile as the exit, but when a previous room is
        /// recorded and differs from the current one, the node leading back to it is used. The
        /// creature is spit out at that tile, and the call repeats when its first grasp holds a
        /// creature.
        /// </summary>
        public static void SpitOutOfPreviousShortcut(this Creature self)
        {
            Room prevroom = self.room;
            if (prevroom == null || prevroom.shortcuts == null || prevroom.shortcuts.Length == 0) return;
            IntVector2 spitpos = prevroom.shortcuts[UnityEngine.Random.Range(0, prevroom.shortcuts.Length - 1)].path[0];
            if (vars(self).previousroom > 0 && vars(self).previousroom != self.abstractCreature.pos.room)
            {
                WorldCoordinate coordinate = prevroom.LocalCoordinateOfNode(prevroom.abstractRoom.ExitIndex(vars(self).previousroom));
                spitpos = new IntVector2(coordinate.x, coordinate.y);
            }
            self.SpitOutOfShortCut(spitpos, prevroom, false);
            if (self.grasps.Length != 0 && self.grasps[0] != null && self.grasps[0].grabbed is Creature)
            {
                self.SpitOutOfShortCut(spitpos, prevroom, false);
            }
        }

        // Extension forms of Main's parasite checks, so that callers can write
        // self.isParasiteControlled() and the like. Each one only forwards to Main.
        public static bool isParasiteControlled(this AbstractCreature creature)
        {
            return Main.isParasiteControlled(creature);
        }
        public static bool isParasiteControlled(this Creature creature)
        {
            return Main.isParasiteControlled(creature);
        }
        public static bool isParasitizing(this AbstractCreature creature)
        {
            return Main.isParasitizing(creature);
        }
        public static bool isParasitizing(this Player player)
        {
            return Main.isParasitizing(player);
        }
        public static bool isParasite(this Player player)
        {
            return Main.isParasite(player);
        }
        public static bool isParasite(this SlugcatStats.Name name)
        {
            return Main.isParasite(name);
        }
        public static bool isUnPossessableThroughDeath(this AbstractCreature creature)
        {
            return Main.isUnPossessableThroughDeath(creature);
        }
        /// <summary>
        /// Forwards every argument unchanged to Main's version.
        /// </summary>
        public static BodyChunk getNearestCreatureBodyChunkTo(this Room room, BodyChunk from, float radius, bool mainChunkOnly, bool skipHeld, Vector2 offset, bool skipSameType = false, Vector2? aim = null, bool aimAhead = false)
        {
            return Main.getNearestCreatureBodyChunkTo(room, from, radius, mainChunkOnly, skipHeld, offset, skipSameType, aim, aimAhead);
        }
        // methods to avoid NRE errors
        public static ParasiteVariables vars(this AbstractCreature creature)
        {
            // GetValue is given a factory that builds ParasiteVariables for the creature, and the
            // lookup key is the abstract creature.
            return Main.vars.GetValue(creature, (AbstractCreature a) =>  new ParasiteVariables(creature));
        }
        public static ParasiteVariables vars(this Creature creature)
        {
            // Keys on the abstract creature, so this shares its entry with the AbstractCreature
            // overload.
            return Main.vars.GetValue(creature.abstractCreature, (AbstractCreature a) => new ParasiteVariables(creature.abstractCreature));
        }
        /// <summary>
        /// Returns 0 in worlds without a ghost, 1 in the ghost's own room, and otherwise the
        /// ghost's mode at the point size times 10, which is the room's centre at 20 pixels per
        /// tile.
        /// </summary>
        public static float GhostAffected(this AbstractRoom room){

            if (room.world.worldGhost == null)
            {
                return 0f;
            }
            if (room.world.worldGhost.ghostRoom == room)
            {
                return 1f;
            }
            return room.world.worldGhost.GhostMode(room, room.world.RoomToWorldPos(room.size.ToVector2() * 10f, room.index));
        }
        /// <summary>
        /// The cut-off sits one pixel above the negative restrict range. A player with the default
        /// range is kept no lower than -250 while wall climbing and -500 otherwise; a range of 1000
        /// gives -999, raised to -500. Deep water, flying creatures that are not stunned or dead,
        /// and non-players in an arena challenge with out-of-bounds protection never count as out.
        /// </summary>
        public static bool isOutOfRoom(this Creature self)
        {
            float lowestY = -self.bodyChunks[0].restrictInRoomRange + 1f;
            if (self is global::Player && self.bodyChunks[0].restrictInRoomRange == self.bodyChunks[0].defaultRestrictInRoomRange)
            {
                if ((self as global::Player).bodyMode == global::Player.BodyModeIndex.WallClimb)
                {
                    lowestY = Mathf.Max(lowestY, -250f);
                }
                else
                {
                    lowestY = Mathf.Max(lowestY, -500f);
                }
            }
            return self.bodyChunks[0].pos.y < lowestY && (!self.room.water || self.room.waterInverted || self.room.defaultWaterLevel < -10) && (!self.Template.canFly || self.Stunned || self.dead) && (!(!(self is Player) && self.room.game.IsArenaSession && self.room.game.GetArenaGameSession.chMeta != null) || !self.room.game.GetArenaGameSession.chMeta.oobProtect);
        }
        /// <summary>
        /// Includes every realized scavenger in the same room with visual contact, the caller among
        /// them; with a parasite given, scavengers that know about it are left out.
        /// </summary>
        public static List<Scavenger> ScavengersWithMe(this Scavenger self, Creature parasite = null)
        {
            List<Scavenger> scavs = new List<Scavenger>();
            if (self.room == null) return scavs;
            foreach (AbstractCreature crit in self.room.abstractRoom.creatures)
            {
                if (crit.realizedCreature != null && crit.realizedCreature is Scavenger && crit.realizedCreature.room == self.room && self.room.VisualContact(crit.realizedCreature.mainBodyChunk.pos, self.mainBodyChunk.pos) && (parasite == null || !vars(crit).KnowsItsParasite(parasite.abstractCreature))) scavs.Add(crit.realizedCreature as Scavenger);
            }
            return scavs;
        }
        /// <summary>
        /// Rolls whether this scavenger starts revealing the parasite. It never does while any
        /// nearby scavenger is already revealing, and it needs a dynamic relationship to the
        /// controlling player. The forcereveal flag is consumed on every call that reaches the
        /// roll, and a reveal also needs at least one scavenger present.
        /// </summary>
        public static bool WantsToRevealParasite(this Scavenger self, Creature parasite)
        {
            if (self.animation is ScavengerStuff.RevealingParasite || !(parasite is Creature)|| !isParasiteControlled(parasite)) return false;
            if (vars(parasite).controller != null && self.AI.tracker.RepresentationForCreature(vars(parasite).controllerabstract, false) != null && self.AI.tracker.RepresentationForCreature(vars(parasite).controllerabstract, false).dynamicRelationship != null)
            {
                List<Scavenger> scavs = self.ScavengersWithMe(parasite);
                bool tag = false;
                bool acceleratedtag = false;
                // Liking of the player maps 0..1 to 0.5..1; it is the weight that shifts the
                // chance from the aggressive term towards the non-aggressive one.
                float tagchance = self.AI.LikeOfPlayer(self.AI.tracker.RepresentationForCreature(vars(parasite).controllerabstract, false).dynamicRelationship) * 0.5f + 0.5f;
                bool partOfOutpost = self.AI.outpostModule != null;
                foreach (Scavenger scav in scavs)
                {
                    if (scav.animation is ScavengerStuff.RevealingParasite) return false;
                    if (!vars(scav).KnowsItsParasite(parasite.abstractCreature)) acceleratedtag = true;
                    if (scav.AI.tracker.RepresentationForCreature(parasite.abstractCreature, false) != null && (scav.AI.ViolenceTypeAgainstCreature(scav.AI.tracker.RepresentationForCreature(parasite.abstractCreature, false)) == ScavengerAI.ViolenceType.Lethal || scav.AI.ViolenceTypeAgainstCreature(scav.AI.tracker.RepresentationForCreature(parasite.abstractCreature, false)) == ScavengerAI.ViolenceType.Warning)) acceleratedtag = true;
                }
                // uses the same equation used for whether to attack a suspicious player or not in the wild
                float aggressionmod = Mathf.Max(self.abstractCreature.personality.aggression, self.abstractCreature.personality.bravery) * 1.25f * (1f - self.abstractCreature.personality.sympathy) * (1f - self.abstractCreature.personality.nervous) * (acceleratedtag ? 1f : 0.4f);
                // tag is false at this point, so this term keeps its 0.4 factor. Example: sympathy
                // 0.2, energy 0.6 and aggression 0.8 give 0.6 * 0.65 * 0.2 * 0.4 = 0.0312, against
                // an aggressive term of 0.72 when aggression 0.8, bravery 0.5 and nervousness 0.1
                // are accelerated.
                float nonaggressionmod = Mathf.Max(self.abstractCreature.personality.sympathy, self.abstractCreature.personality.energy) * 0.65f * (1f - self.abstractCreature.personality.aggression) * (tag ? 1f : 0.4f);
                // A forced reveal, or a protection squad whose target is the controlling player,
                // reveals as well; in the squad case the leader always does and others with 30
                // percent odds.
                if (vars(self).forcereveal || ((self.abstractCreature.abstractAI as ScavengerAbstractAI).squad != null && vars(parasite).controllerabstract == (self.abstractCreature.abstractAI as ScavengerAbstractAI).squad.targetCreature && (self.abstractCreature.abstractAI as ScavengerAbstractAI).squad.missionType == ScavengerAbstractAI.ScavengerSquad.MissionID.ProtectCreature && (UnityEngine.Random.value < 0.3f || ((self.abstractCreature.abstractAI as ScavengerAbstractAI).squad.leader == self.abstractCreature))) || UnityEngine.Random.value < Mathf.Lerp(aggressionmod, nonaggressionmod, tagchance))
                {
                    vars(self).forcereveal = false;
                    return scavs.Count > 0;
                }
                vars(self).forcereveal = false;
                return false;
            }
            return false;
        }
        /// <summary>
        /// True when any live grasp on the object belongs to a parasite-controlled creature.
        /// </summary>
        public static bool grabbedByParasite(this PhysicalObject obj)
        {
            foreach (Creature.Grasp grasp in obj.grabbedBy)
            {
                if (grasp != null && !grasp.discontinued && isParasiteControlled(grasp.grabber)) return true;
            }
            return false;
        }
        /// <summary>
        /// IsInstanceOfType matches subclasses, so passing a base creature class matches every
        /// grabber derived from it.
        /// </summary>
        public static bool grabbedByType(this PhysicalObject obj, Type type)
        {
            foreach (Creature.Grasp grasp in obj.grabbedBy)
            {
                if (grasp != null && !grasp.discontinued && type.IsInstanceOfType(grasp.grabber)) return true;
            }
            return false;
        }
        /// <summary>
        /// Collects leasers from every camera, since each camera showing the object holds its own.
        /// </summary>
        public static List<RoomCamera.SpriteLeaser> GetSpriteLeasers(this IDrawable drawable){
            // returns the spriteleasers matching with the drawable, might be more than one
            List<RoomCamera.SpriteLeaser> foundSprites = new List<RoomCamera.SpriteLeaser>();
            if (game == null) return foundSprites;
            foreach (RoomCamera cam in game.cameras)
            {
                if (cam == null) {continue;}
                foreach (RoomCamera.SpriteLeaser leaser in cam.spriteLeasers)
                {
                    if (leaser.drawableObject == drawable) foundSprites.Add(leaser);
                }
            }
            return foundSprites;
        }
        /// <summary>
        /// A den counts as taken only by a living creature whose stored den position matches both
        /// the node and the room.
        /// </summary>
        public static bool DenOccupied(this AbstractRoom room, WorldCoordinate den)
        {
            foreach(AbstractWorldEntity ent in room.entitiesInDens){
                if (ent is AbstractCreature crit && !crit.state.dead && vars(crit).denpos.abstractNode == den.abstractNode && vars(crit).denpos.room == den.room) return true;
            }
            return false;
        }
        /// <summary>
        /// Paints the first 32 by 16 palette pixels black and uploads the texture only when a pixel
        /// changed, so repeated calls after the first skip the upload.
        /// </summary>
        public static void ApplyBlindness(this RoomCamera cam){
            bool shouldApply = false;
            for (int x = 0; x < 16 * 2; x++)
            {
                for (int y = 0; y < 16; y++)
                {
                    Color targetColor = new Color(0f, 0f, 0f);
                    if (cam.paletteTexture.GetPixel(x, y) != targetColor)
                    {
                        cam.paletteTexture.SetPixel(x, y, targetColor);
                        shouldApply = true;
                    }
                }
            }
            if (!shouldApply) return;
            cam.paletteTexture.Apply(false);
            cam.ApplyPalette();
        }
        public static bool IsScavenger(this CreatureTemplate template){
            return template.type == CreatureTemplate.Type.Scavenger || template.type == DLCSharedEnums.CreatureTemplateType.ScavengerElite || template.type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.ScavengerKing;
        }
        /// <summary>
        /// Ends control: the host stops being controlled and the controlling player is put back
        /// into the room at the host's main chunk, revived, unstuck from dens and shortcuts, and
        /// stunned for 60 ticks unless silent. Camera, controller links and reveal state are
        /// updated afterwards. Nothing happens when no controller is recorded.
        /// </summary>
        public static void Burst(this AbstractCreature self, bool silent = false){
            Player controller = vars(self).controller;
            if(controller != null){
                Creature host = self.realizedCreature;
                self.controlled = false;
                if (!silent){
                    // Any exception thrown while spawning the 20 blood or spark effects is
                    // swallowed, so the rest of the release still runs.
                    try{
                        for (int i = 0; i < 20; i++)
                        {
                            if (Main.bloodMod)
                            {
                                Main.Bleed(host.room, host, Custom.RNV() * Mathf.Lerp(4f, 16f, UnityEngine.Random.value));
                            }
                            else
                            {
                                host.room.AddObject(new Spark(host.firstChunk.pos, Custom.RNV() * Mathf.Lerp(4f, 16f, UnityEngine.Random.value), host.ShortCutColor(), null, 900, 4000));
                            }
                        }
                    } catch{}
                }
                AbstractCreature controllerAbstract = vars(self).controllerabstract;
                self.Room.AddEntity(controllerAbstract);
                host.room.AddObject(controller);
                controllerAbstract.realizedCreature = controller;
                if (controllerAbstract.InDen){
                    controllerAbstract.InDen = false;
                }
                if (controller.inShortcut){
                    controller.inShortcut = false;
                }
                // Every chunk's current and past positions are set to the host's main chunk with
                // zero velocity, so the player starts still instead of being pulled back to a
                // stale position.
                foreach (BodyChunk chunk in controller.bodyChunks)
                {
                    chunk.pos = host.mainBodyChunk.pos;
                    chunk.lastPos = chunk.pos;
                    chunk.lastLastPos = chunk.pos;
                    chunk.setPos = null;
                    chunk.vel *= 0f;
                }
                // The same push is added to chunks 0 and 1 and also passed to the nerve effects;
                // silent releases push nothing.
                Vector2 push = silent ? Vector2.zero : Custom.RNV() * 5;
                controller.playerState.alive = true;
                controller.playerState.permaDead = false;
                controller.State.alive = true;
                controller.dead = false;
                controller.killTag = null;
                controller.killTagCounter = 0;
                controller.exhausted = true;
                controller.aerobicLevel = 0f;
                controller.stun = silent ? 0 : 60;
                controller.graphicsModule.Reset();
                controller.enteringShortCut = null;
                controller.stillInStartShelter = false;
                controller.bodyChunks[0].vel += push;
                controller.bodyChunks[1].vel += push;
                RoomCamera camera = GetMyCameraOrUnused(self);
                if (camera != null && camera.followAbstractCreature == self){
                    camera.followAbstractCreature = controller.abstractCreature;
                }
                if (host.room != null && !silent){
                    host.room.PlaySound(SoundID.Daddy_Digestion_Init, 0f, 1f, 1f);
                }
                // A lizard that had no jump module before control loses the one it gained.
                if(host is Lizard && vars(host).lizardHasJumpModule == false){
                    (host as Lizard).jumpModule = null;
                }
                // Five nerve objects are added; the last two, at indices 3 and 4, get true for the
                // final argument.
                for (int i = 0; i < 5; i++)
                {
                    host.room.AddObject(new BurstNerves(host.room, host, controller, push, i > 2));
                }
                // The links are cleared only after the controller has been restored, since the
                // steps above still read them through vars.
                vars(self).clearController();
                vars(controller).clearControlled();
                vars(host).ParasiticReveal(host, host.room, 1f);
                // For a blind or movement-sighted host in a single-player game, moving the first
                // camera to its current room reloads the palette.
                if ((host.IsCompletelyBlind() || host.MovementBasedVision()) && game.Players.Count == 1){
                    game.cameras[0].ChangeRoom(game.cameras[0].room, 0); // reloads the palettes
                }
                // In story mode a scavenger host's karma display is swapped back to the player's
                // karma and forced visible for 40 ticks.
                if (host is Scavenger && game.IsStorySession){
                    game.cameras[0].hud.karmaMeter.DropScavengerFlash();
                    game.cameras[0].hud.karmaMeter.displayKarma = new IntVector2(controller.Karma, controller.KarmaCap);
                    game.cameras[0].hud.karmaMeter.karmaSprite.element = Futile.atlasManager.GetElementWithName(HUD.KarmaMeter.KarmaSymbolSprite(true, game.cameras[0].hud.karmaMeter.displayKarma));
                    game.cameras[0].hud.karmaMeter.forceVisibleCounter = 40;

                }
            }
        }
    }
}
