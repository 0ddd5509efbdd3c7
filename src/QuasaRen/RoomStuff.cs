/*
 * Hook handlers for room, world-loading and pathfinding code that add temporary den rooms and
 * respawn creatures controlled by parasite players. PrepareTempDenRoom builds an AbstractDenRoom
 * for a parent room and den node on demand, appends it to the world's room array, and moves stored
 * den contents into it. Its geometry comes from a room picked from Main.validShelterDens, which
 * FindRoomFileOverride substitutes at file lookup and the pathing hooks substitute at cell reads.
 * The distance and accessibility hooks report den rooms as unreachable or infinitely far.
 * AbstractRoomUpdate realizes rooms that Main.creaturesToSpawn entries wait on, and RoomUpdate
 * consumes those entries once ready.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MonoMod.RuntimeDetour;
using On;
using RWCustom;
using UnityEngine;
using Noise;
using MoreSlugcats;
using BepInEx;
using System.Security.Permissions;
using System.IO;
using Hailstorm;

using Debug = UnityEngine.Debug;
using static Room;
using static System.Net.Mime.MediaTypeNames;
using MonoMod.RuntimeDetour.HookGen;

namespace QuasaRen
{
    internal static class RoomStuff
    {
        /// <summary>
        /// Refuses to abstractize the tracked room while any non-perma-dead player is inside a den
        /// room whose parent (connections[0]) is that room. When co-op is available, it also
        /// refuses while a parasitizing player's controlled creature is in the room. Otherwise the
        /// original rule decides.
        /// </summary>
        public static bool RoomRealizerCanAbstractizeRoom(On.RoomRealizer.orig_CanAbstractizeRoom orig, RoomRealizer self, RoomRealizer.RealizedRoomTracker tracker)
        {
            foreach (AbstractCreature player in tracker.room.world.game.NonPermaDeadPlayers)
            {
                // connections[0] is the den room's only connection, the parent room index that
                // PrepareTempDenRoom gives it.
                if (player.Room is TemporaryRooms.AbstractDenRoom aRoom && tracker.room == self.world.GetAbstractRoom(aRoom.connections[0]) )
                {
                    return false;
                }
            }
            if (ModManager.CoopAvailable)
            {
                foreach (AbstractCreature player in tracker.room.world.game.NonPermaDeadPlayers)
                {
                    if(Main.isParasitizing(player) && player.vars().controlling.Room == tracker.room)
                    {
                        return false;
                    }
                }
            }
            return orig(self, tracker);
        }





        /// <summary>
        /// Runs the original update first. Then, in story sessions with at least one player, it
        /// realizes this room while it is unrealized and any unused spawn entry targets its index,
        /// so RoomUpdate can later spawn that entry here.
        /// </summary>
        public static void AbstractRoomUpdate(On.AbstractRoom.orig_Update orig, AbstractRoom self, int timePassed)
        {
            orig(self, timePassed);
            if (self.world.game.IsStorySession && self.world.game.Players.Count > 0 )
            {
                foreach (Main.SavedCreatureData creatureToSpawn in Main.creaturesToSpawn)
                {
                    if (!creatureToSpawn.used && creatureToSpawn.room == self.index && self.realizedRoom == null)
                    {
                        Debug.Log("REALIZING ROOM: " + self.name + " REQUIRED FOR PARASITIZED CREATURE TO SPAWN!");
                        self.RealizeRoom(self.world, self.world.game);
                    }
                }
            }
        }

        /// <summary>
        /// Respawns saved controlled creatures into this room. An unused entry whose room index
        /// matches also needs a loadable template or saved creature string. It also needs a
        /// non-parasitizing player whose number equals controlledbyplayernum and whose slugcat is a
        /// parasite. The creature is then rebuilt, placed and given its saved state, and that
        /// player's control, camera and body pass over to it.
        /// </summary>
        public static void RoomUpdate(On.Room.orig_Update orig, Room self)
        {
            orig(self);
            // Nothing spawns until the room reports readyForAI and shortCutsReady, so an entry may
            // wait several updates after AbstractRoomUpdate realizes the room.
            if (self.game.IsStorySession && self.readyForAI && self.shortCutsReady && self.game.Players.Count > 0 )
            {
                foreach (Main.SavedCreatureData creatureToSpawn in Main.creaturesToSpawn)
                {
                    if (!creatureToSpawn.used)
                    {
                        if (creatureToSpawn.room != self.abstractRoom.index)
                        {
                            continue;
                        }
                        // An empty regionname matches any region; otherwise the entry also needs
                        // this world's region name.
                        if (creatureToSpawn.regionname != "" && creatureToSpawn.regionname != self.world.region.name)
                        {
                            continue;
                        }
                        CreatureTemplate template = Main.getCreatureTemplate(creatureToSpawn.template);
                        // Either source is enough: the saved string is parsed first below, and the
                        // template is used only when parsing gives null.
                        if (template != null || creatureToSpawn.savedmaincreaturedata != "")
                        {
                            AbstractCreature parasite = null;
                            // There is no break, so when several players qualify the last one in
                            // Players is chosen.
                            foreach(AbstractCreature potentialNotParasitized in self.game.Players)
                            {
                                if (!Main.isParasitizing(potentialNotParasitized) 
                                    && potentialNotParasitized.state != null 
                                    && (potentialNotParasitized.state as PlayerState).playerNumber == creatureToSpawn.controlledbyplayernum)
                                {
                                    parasite = potentialNotParasitized;
                                }
                            }
                            // Skipped entries keep used false and are retried on later updates,
                            // for example once the owning player is present.
                            if(parasite == null || !Main.isParasite(Main.SlugClassOf(parasite).name))
                            {
                                continue;
                            }
                            AbstractCreature mainCreatureData = SaveState.AbstractCreatureFromString(self.world, creatureToSpawn.savedmaincreaturedata);
                            if (mainCreatureData == null)
                            {
                                if (template == null)
                                {
                                    continue;
                                }
                                // Fallback creature built from the template, at startpos, with
                                // EntityID(-1, entityid).
                                mainCreatureData = new AbstractCreature(self.world, template, null, creatureToSpawn.startpos, new EntityID(-1, creatureToSpawn.entityid));
                            }
                            else
                            {
                                // Only a creature restored from its string gets CycleTick; a fresh
                                // one starts from its new state.
                                mainCreatureData.state.CycleTick();
                            }
                            self.abstractRoom.AddEntity(mainCreatureData);
                            bool realize = false;
                            // Vultures and Miros vultures are realized directly into the room with
                            // every tentacle in fly mode, and realize records this for the player
                            // handling below. Any other creature goes into its den with
                            // remainInDenCounter set to 10.
                            if (mainCreatureData.creatureTemplate.IsVulture || mainCreatureData.creatureTemplate.type == DLCSharedEnums.CreatureTemplateType.MirosVulture)
                            {
                                mainCreatureData.RealizeInRoom();
                                var vult = mainCreatureData.realizedCreature as Vulture;
                                realize = true;
                                foreach (VultureTentacle vultureTentacle in vult.tentacles)
                                {
                                    vultureTentacle.SwitchMode(VultureTentacle.Mode.Fly);
                                }
                            }
                            else
                            {
                                self.abstractRoom.MoveEntityToDen(mainCreatureData);
                                mainCreatureData.remainInDenCounter = 10;
                            }


                            if (true)
                            {
                                // The player now controls the creature, and the revive, cycle and
                                // sickness values stored in the entry are copied onto it. revived
                                // fills both revived and wasrevived.
                                parasite.vars().setControlled(mainCreatureData);
                                mainCreatureData.controlled = true;
                                mainCreatureData.vars().revived = creatureToSpawn.revived;
                                mainCreatureData.vars().wasrevived = creatureToSpawn.revived;
                                mainCreatureData.vars().cyclesincecontrol = creatureToSpawn.cyclesincecontrol;
                                mainCreatureData.vars().sick = creatureToSpawn.sick;
                                mainCreatureData.vars().sicktime = creatureToSpawn.sicktime;
                                // Malnourishment moves one step per respawn, only when food data
                                // is loaded. It goes up, capped at maxmalnourish, when food is
                                // below fooddecrement, and otherwise down, floored at 0. For
                                // example, food 2, fooddecrement 3, malnourished 4 and
                                // maxmalnourish 5 give 5, while food 3 gives 3.
                                if (mainCreatureData.vars().foodLoaded)
                                {
                                    if (mainCreatureData.vars().food < mainCreatureData.vars().fooddecrement)
                                    {
                                        mainCreatureData.vars().malnourished = Mathf.Min(mainCreatureData.vars().malnourished + 1, mainCreatureData.vars().maxmalnourish);
                                    }
                                    else
                                    {
                                        mainCreatureData.vars().malnourished = Mathf.Max(mainCreatureData.vars().malnourished - 1, 0);
                                    }
                                }
                                // storedFood drops by fooddecrement on every respawn, whether or
                                // not food data is loaded, and never below 0; 2 with a decrement
                                // of 3 becomes 0.
                                mainCreatureData.vars().storedFood = Mathf.Max(mainCreatureData.vars().storedFood - mainCreatureData.vars().fooddecrement, 0);
                                // A meatleft of -2000 or less keeps the meatLeft the creature was
                                // loaded or built with.
                                if (mainCreatureData.state != null && creatureToSpawn.meatleft > -2000)
                                {
                                    mainCreatureData.state.meatLeft = creatureToSpawn.meatleft;
                                }
                                // Creatures recorded as spawned from this very entry (same object
                                // reference) are queued in grabentitiesonexitden, each at position
                                // ItemCount() at that moment.
                                foreach (Main.CreatureSpawnedFromParasite creatureSpawnedFromParasite in Main.creaturesSpawnedFromParasiteData)
                                {
                                    if (creatureSpawnedFromParasite.fromdata == creatureToSpawn)
                                    {
                                        mainCreatureData.vars().grabentitiesonexitden[mainCreatureData.vars().grabentitiesonexitden.ItemCount()] = creatureSpawnedFromParasite.creature;
                                    }
                                }
                                // Other non-parasitizing players in the creature's abstract room
                                // are brought along. Any player whose number is the
                                // controlledbyplayernum of some entry in creaturesToSpawn, used or
                                // not, is skipped, so this entry's own player is never brought.
                                foreach (AbstractCreature plr in self.game.Players)
                                {
                                    if (!Main.isParasitizing(plr)
                                        && plr.Room == mainCreatureData.Room)
                                    {
                                        bool skip = false;
                                        foreach (Main.SavedCreatureData data in Main.creaturesToSpawn)
                                        {
                                            if (data.controlledbyplayernum == (plr.state as PlayerState).playerNumber)
                                            {
                                                skip = true;
                                                break;
                                            }
                                        }
                                        if (skip)
                                        {
                                            continue;
                                        }
                                        // A brought player takes the creature's abstract position.
                                        // With a realized vulture, the player's body chunks are
                                        // snapped onto its main chunk and the player is queued to
                                        // be grabbed. Otherwise the player goes into the
                                        // creature's den, leaves the realized room and its
                                        // drawables, waits with remainInDenCounter 150, and its
                                        // camera switches to the creature.
                                        plr.pos = mainCreatureData.pos;
                                        if (realize && plr.realizedCreature != null)
                                        {
                                            foreach (BodyChunk bodyChunk in plr.realizedCreature.bodyChunks)
                                            {
                                                bodyChunk.HardSetPosition(mainCreatureData.realizedCreature.mainBodyChunk.pos);
                                            }
                                            mainCreatureData.vars().grabentitiesonexitden[mainCreatureData.vars().grabentitiesonexitden.ItemCount()] = plr;
                                        }
                                        if (!realize)
                                        {
                                            mainCreatureData.Room.MoveEntityToDen(plr);
                                            if (plr.realizedCreature != null)
                                            {
                                                plr.realizedCreature.RemoveFromRoom();
                                                if (plr.realizedCreature.graphicsModule != null) self.drawableObjects.Remove(plr.realizedCreature.graphicsModule);
                                            }
                                            RoomCamera camera = Main.GetMyCameraOrUnused(plr);
                                            if (camera != null && camera.followAbstractCreature == plr)
                                            {
                                                camera.followAbstractCreature = mainCreatureData;
                                            }
                                            plr.remainInDenCounter = 150;
                                        }
                                    }
                                }
                                // The controlling player's camera follows the creature from now
                                // on. If that player has a body, it is removed from the room, its
                                // drawables and its abstract room; an unrealized player stays in
                                // its abstract room.
                                RoomCamera parasiteCamera = Main.GetMyCameraOrUnused(parasite);
                                if (parasiteCamera != null && parasiteCamera.followAbstractCreature == parasite)
                                {
                                    parasiteCamera.followAbstractCreature = mainCreatureData;
                                }
                                if (parasite.realizedCreature != null)
                                {
                                    parasite.realizedCreature.RemoveFromRoom();
                                    if (parasite.realizedCreature.graphicsModule != null) self.drawableObjects.Remove(parasite.realizedCreature.graphicsModule);
                                    parasite.Room.RemoveEntity(parasite);
                                }
                                // Marking the entry used stops both update hooks from acting on it
                                // again. It stays in the list, and its controlledbyplayernum still
                                // counts in the skip check above.
                                creatureToSpawn.used = true;
                            }
                        }
                        // Runs for every matching entry that got past the continue statements
                        // above, including one with neither template nor saved string. Any camera
                        // following a parasite-controlled creature is switched to
                        // Main.FirstPlayerInShelter.
                        foreach(RoomCamera cam in self.game.cameras)
                        {
                            if(cam.followAbstractCreature != null && Main.isParasiteControlled(cam.followAbstractCreature))
                            {
                                cam.followAbstractCreature = Main.FirstPlayerInShelter;
                            }
                        }
                    }
                }
            }
            // Separate from spawning: while Main.canApplyBlindness is set, blindness is reapplied
            // on every update of the room the first camera shows.
            if (Main.canApplyBlindness && Main.game.cameras[0].room == self)
            {
                Main.game.cameras[0].ApplyBlindness();
            }
        }




        /// <summary>
        /// Den room names contain Denroom (see PrepareTempDenRoom). For a name that resolves to an
        /// AbstractDenRoom in the current world, the file lookup loads roomCopyName's file instead;
        /// other names pass through unchanged.
        /// </summary>
        public static string FindRoomFileOverride(On.WorldLoader.orig_FindRoomFile orig, string roomName, bool includeRootDirectory, string additionalAppend, bool showWarning)
        {
            if (roomName.Contains("Denroom") && Main.game.world.GetAbstractRoom(roomName) is TemporaryRooms.AbstractDenRoom temproom)
            {
                roomName = temproom.roomCopyName;
            }
            return orig(roomName, includeRootDirectory, additionalAppend, showWarning);
        }

        /// <summary>
        /// From any room, an exit toward a den room resolves to that den's node. If the lookup
        /// throws, the original ExitIndex answers.
        /// </summary>
        public static int ExitIndex(On.AbstractRoom.orig_ExitIndex orig, AbstractRoom self, int targetRoom)
        {
            try
            {
                if (Main.game.world.GetAbstractRoom(targetRoom) is TemporaryRooms.AbstractDenRoom denRoom)
                {
                    return denRoom.denNode;
                }
            }
            catch { }
                return orig(self, targetRoom);
        }

        public static void Abstractize(On.AbstractRoom.orig_Abstractize orig, AbstractRoom self)
        {
            orig(self);
        }

        /// <summary>
        /// Den rooms are inaccessible to the scavenger world flood fill, so its spread stops at
        /// them. A lookup that throws falls back to the original check.
        /// </summary>
        public static bool ScavengerWorldAIIsRoomAccessible(On.ScavengersWorldAI.WorldFloodFiller.orig_IsRoomAccessible_int orig, ScavengersWorldAI.WorldFloodFiller self, int room)
        {
            try
            {
                if (self.world.GetAbstractRoom(room) is TemporaryRooms.AbstractDenRoom )
                {
                   return false;
                }
            }
            catch { }
                return orig(self, room);
        }

        /// <summary>
        /// Node-level twin of the room check above: every node of a den room is inaccessible.
        /// </summary>
        public static bool ScavengerWorldAIIsNodeAccessible(On.ScavengersWorldAI.WorldFloodFiller.orig_IsNodeAccessible_int_int orig, ScavengersWorldAI.WorldFloodFiller self, int room, int node)
        {
            try
            {
                if (self.world.GetAbstractRoom(room) is TemporaryRooms.AbstractDenRoom)
                {
                    return false;
                }
            }
            catch { }
                return orig(self, room, node);
        }

        /// <summary>
        /// Returns -1 when there is no swarm room map, when the coordinate's room is a den room, or
        /// when that room is not found. The original distance is computed only for other rooms.
        /// </summary>
        public static float FliesWorldAIGetSwarmRoomDistance(On.FliesWorldAI.orig_GetSwarmRoomDistance orig, FliesWorldAI self, WorldCoordinate coord, int swarmRoomIndex)
        {
            try
            {
                if ((self.swarmRoomMap == null || self.world.GetAbstractRoom(coord) is TemporaryRooms.AbstractDenRoom) || self.world.GetAbstractRoom(coord) == null)
                {
                   return -1f;
                }
            }
            catch { }
                return orig(self, coord, swarmRoomIndex);
        }

        /// <summary>
        /// Den rooms are read through their copied room's pathing data. The coordinate keeps x, y
        /// and node but takes the index of the roomCopyName room whose file the den was loaded
        /// from, so cells line up tile for tile. For example, den room 140 copying room 57 reads
        /// cell (x, y) of room 57.
        /// </summary>
        public static PathFinder.PathingCell PathingCellAtWorldCoordinate(On.PathFinder.orig_PathingCellAtWorldCoordinate orig, PathFinder self, WorldCoordinate coord)
        {
            try
            {
                if(self.world.GetAbstractRoom(coord.room) is TemporaryRooms.AbstractDenRoom denr)
                {
                    coord = new WorldCoordinate(self.world.GetAbstractRoom(denr.roomCopyName).index, coord.x, coord.y, coord.abstractNode);
                }
            }
            catch { }
            return orig(self, coord);
        }

        /// <summary>
        /// Same redirect as PathingCellAtWorldCoordinate, applied to AI tile lookups.
        /// </summary>
        public static AItile AITileAtWorldCoordinate(On.PathFinder.orig_AITileAtWorldCoordinate orig, PathFinder self, WorldCoordinate coord)
        {
            try
            {
                if (self.world.GetAbstractRoom(coord.room) is TemporaryRooms.AbstractDenRoom denr)
                {
                    coord = new WorldCoordinate(self.world.GetAbstractRoom(denr.roomCopyName).index, coord.x, coord.y, coord.abstractNode);
                }
            }
            catch { }
            return orig(self, coord);
        }





        /// <summary>
        /// After normal construction, a den room gets no rain danger. If its parent room
        /// (connections[0]) is already realized, the den also takes the parent's palette and fade
        /// palette.
        /// </summary>
        public static void Roomctor(On.Room.orig_ctor orig, Room self, RainWorldGame game, World world, AbstractRoom abstractRoom, bool devUI)
        {
            orig(self, game, world, abstractRoom, devUI);
            if(abstractRoom is TemporaryRooms.AbstractDenRoom)
            {
                self.roomSettings.DangerType = RoomRain.DangerType.None;
                if(world.GetAbstractRoom(abstractRoom.connections[0]).realizedRoom != null)
                {
                    self.roomSettings.Palette = world.GetAbstractRoom(abstractRoom.connections[0]).realizedRoom.roomSettings.Palette;
                    self.roomSettings.fadePalette = world.GetAbstractRoom(abstractRoom.connections[0]).realizedRoom.roomSettings.fadePalette;
                }
            }
        }

        /// <summary>
        /// A den room reports int.MaxValue here, and AwayFromForbiddenEntrance below gives an empty
        /// MovementConnection for it, so forbidden-entrance handling has nothing to measure or move
        /// from there.
        /// </summary>
        public static int ForbiddenEntranceDist(On.PathFinder.orig_ForbiddenEntranceDist orig, PathFinder self, WorldCoordinate origin)
        {
            if (self.world.GetAbstractRoom(origin) is TemporaryRooms.AbstractDenRoom)
                return int.MaxValue;
            return orig(self, origin);
        }

        public static MovementConnection AwayFromForbiddenEntrance(On.PathFinder.orig_AwayFromForbiddenEntrance orig, PathFinder self, WorldCoordinate origin)
        {
            try
            {
                if (self.world.GetAbstractRoom(origin) is TemporaryRooms.AbstractDenRoom)
                    return new MovementConnection();
            }
            catch { }
            return orig(self, origin);
        }

        /// <summary>
        /// Whenever either end lies in a den room, the two rooms count as float.MaxValue apart.
        /// Otherwise, including when a room is not found, the original distance is used.
        /// </summary>
        public static float BetweenRoomsDistance(On.RWCustom.Custom.orig_BetweenRoomsDistance orig, World world, WorldCoordinate a, WorldCoordinate b)
        {
            if ((world.GetAbstractRoom(a) != null && world.GetAbstractRoom(a) is TemporaryRooms.AbstractDenRoom) || (world.GetAbstractRoom(b) != null && world.GetAbstractRoom(b) is TemporaryRooms.AbstractDenRoom))
                return float.MaxValue;
            return orig(world, a, b);
        }
        public static class TemporaryRooms
        {
            /// <summary>
            /// Builds the den room for one room and den node at most once, caching it in
            /// Main.tempDenRooms[room][node]. Its index is firstRoomIndex plus the current array
            /// length, and it is then appended, so its index minus firstRoomIndex equals its array
            /// position. For example, firstRoomIndex 100 with 40 rooms gives index 140 at position
            /// 40.
            /// </summary>
            public static void PrepareTempDenRoom(AbstractRoom room, int node)
            {
                if(!Main.tempDenRooms.ContainsKey(room))
                {
                    Main.tempDenRooms[room] = new Dictionary<int, AbstractRoom>();
                }
                // A cached non-null den room ends the call; a null entry is rebuilt.
                if(Main.tempDenRooms[room].ContainsKey(node) && Main.tempDenRooms[room][node] != null)
                {
                    return;
                }
                // The name joins world, Denroom, parent index and node with underscores: world AB,
                // room 12, node 3 gives AB_Denroom_12_3. The constructor has already chosen
                // roomCopyName.
                TemporaryRooms.AbstractDenRoom denRoom = new TemporaryRooms.AbstractDenRoom(Main.game.world.name + "_Denroom_" + room.index.ToString() + "_" + node.ToString(),
                    new int[] { room.index },
                    Main.game.world.firstRoomIndex + Main.game.world.abstractRooms.Length, -1, -1, -1, node);
                // Node setup reads the file of roomCopyName, not of the den. The line at index 9
                // is parsed as the connection map, and the line at index 1 is passed alongside it.
                string[] roomFileLines = File.ReadAllLines(WorldLoader.FindRoomFile(denRoom.roomCopyName, false, ".txt"));
                denRoom.InitNodes(RoomPreprocessor.StringToConnMap(roomFileLines[9]),
                    roomFileLines[1]);
                denRoom.world = Main.game.world;
                Main.tempDenRooms[room][node] = denRoom;
                var rooms = Main.game.world.abstractRooms.ToList();
                rooms.Add(denRoom);
                Main.game.world.abstractRooms = rooms.ToArray();

                // Contents stored for this den position move into the den room once: objects at
                // tile (15, 25) and creatures with no tile, all with node -1. The stored lists are
                // then cleared, the den room is activated, and a spawn tile is searched.
                DenData denData = Main.GetDenDataWithPos(new WorldCoordinate(room.index, -1, -1, node));
                if (denData != null)
                {
                    denData.Room = room;
                    for (int i = 0; i < denData.objects.Count; i++)
                    {
                        denRoom.AddEntity(denData.objects[i]);
                        denData.objects[i].pos = new WorldCoordinate(denRoom.index, 15, 25, -1);
                    }
                    denData.objects.Clear();
                    for (int i = 0; i < denData.creatures.Count; i++)
                    {
                        denRoom.AddEntity(denData.creatures[i]);
                        denData.creatures[i].pos = new WorldCoordinate(denRoom.index, -1, -1, -1);
                    }
                    denData.creatures.Clear();
                    room.world.ActivateRoom(denRoom);
                    // Spawn tile search, defaulting to (15, 25). For a shortcut entrance found by
                    // scanning x, then y from 0, the first non-solid side in fourDirections order
                    // is followed to the last open tile. If that side was upward, the walk then
                    // goes left to a wall, and finally down to the floor. The last break leaves
                    // only the y loop, so later columns with an entrance recompute the result and
                    // the last such column decides.
                    IntVector2 spawnTile = new IntVector2(15, 25);
                    for (int x = 0; x < denRoom.realizedRoom.TileWidth; x++)
                    {
                        for (int y = 0; y < denRoom.realizedRoom.TileHeight; y++)
                        {
                            if (denRoom.realizedRoom.GetTile(x, y).Terrain == Tile.TerrainType.ShortcutEntrance)
                            {
                                for (int j = 0; j < 4; j++)
                                {
                                    if (denRoom.realizedRoom.GetTile(x + Custom.fourDirections[j].x, y + Custom.fourDirections[j].y).Terrain != Tile.TerrainType.Solid)
                                    {
                                        Vector2 direction = Custom.fourDirections[j].ToVector2();
                                        spawnTile = new IntVector2(x, y);
                                        while (!(denRoom.realizedRoom.GetTile(spawnTile + Custom.fourDirections[j]).Terrain == Tile.TerrainType.Solid))
                                        {
                                            spawnTile += Custom.fourDirections[j];
                                        }
                                        if (direction.y == 1f)
                                        {
                                            while (!(denRoom.realizedRoom.GetTile(spawnTile + new IntVector2(-1, 0)).Terrain == Tile.TerrainType.Solid))
                                            {
                                                spawnTile.x--;
                                            }
                                        }
                                        while (!(denRoom.realizedRoom.GetTile(spawnTile + new IntVector2(0, -1)).Terrain == Tile.TerrainType.Solid))
                                        {
                                            spawnTile.y--;
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    // Each entity in the den room takes the found tile, keeping its room index and
                    // node.
                    for (int k = 0; k < denRoom.entities.Count; k++)
                    {
                        denRoom.entities[k].pos.Tile = spawnTile;
                    }
                }
            }

            /// <summary>
            /// True for an AbstractDenRoom instance, or for any room stored as a value in
            /// Main.tempDenRooms, searched across every parent and node.
            /// </summary>
            public static bool isDenRoom(AbstractRoom denroom)
            {
                if (denroom is TemporaryRooms.AbstractDenRoom)
                    return true;
                foreach(var keypair in Main.tempDenRooms)
                {
                    foreach(var val in keypair.Value)
                    {
                        if (val.Value == denroom)
                            return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Unless the UICreatureDens option is on, a creature entering a den is routed to that
            /// den's temporary room, which is built if needed. The creature's realized body and
            /// every object connected to it leave the real room, and connected creatures get inden
            /// cleared. A TravellingCreature bound for node 0 of the den room is then queued. crit
            /// must be realized, since its body is removed without a null check.
            /// </summary>
            public static void OnParasiteEnterDen(AbstractCreature crit, AbstractRoom room, int node)
            {
                if(Main.config.UICreatureDens.Value)
                    return;
                PrepareTempDenRoom(room, node);
                AbstractRoom denRoom = Main.tempDenRooms[room][node];
                
                crit.realizedCreature.RemoveFromRoom();
                List<AbstractPhysicalObject> conn = crit.GetAllConnectedObjects();
                for (int i = 0; i < conn.Count; i++)
                {
                    if (conn[i] is AbstractCreature ac)
                    {
                        ac.vars().inden = false;
                        if (ac.realizedCreature != null) ac.realizedCreature.RemoveFromRoom();
                    }
                    room.RemoveEntity(conn[i]);
                    conn[i].InDen = false;
                }
                Main.travellingCreatures.Add(new TravellingCreature(crit, 0, new WorldCoordinate(denRoom.index, -1, -1, 0), true));
            }

            public static void onParasiteExitDen(AbstractCreature crit, AbstractRoom room, int node)
            {

            }

            /// <summary>
            /// Abstract room standing for one den of a parent room. connections holds just the
            /// parent index, denNode is the parent's den node it opens from, and roomCopyName names
            /// the room from Main.validShelterDens whose file and pathing data it borrows.
            /// </summary>
            public class AbstractDenRoom : AbstractRoom
            {
                public int denNode;
                public string roomCopyName;
                public AbstractDenRoom(string name, int[] connections, int index, int swarmRoomIndex, int shelterIndex, int gateIndex, int denNode) : base(name, connections, index, swarmRoomIndex, shelterIndex, gateIndex)
                {
                    this.denNode = denNode;
                    // Seeds from the parent index followed by the den node, so a given den always
                    // picks the same shelter layout. The global random state is restored
                    // afterwards. For example, room 12 with node 3 seeds with 123.
                    UnityEngine.Random.State state = UnityEngine.Random.state;
                    UnityEngine.Random.InitState(int.Parse(connections[0].ToString() + denNode.ToString()));
                    roomCopyName = Main.validShelterDens[UnityEngine.Random.Range(0, Main.validShelterDens.Count)];
                    UnityEngine.Random.state = state;
                }
            }



        }
    }
}
