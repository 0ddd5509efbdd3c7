/*
 * Drives story sessions in region EX through the shared host to test travel, dens and saving for
 * the creature player 1 controls (host.Host). Begin starts a session, then AddRoom, AddShortcuts
 * and Possess build the scene. EnterDen does the shortcut handler's den step, and Keys and Ticks
 * feed one line of controller input per tick. Menu state is read back through MenuLabels, so each
 * menu test depends on the exact order of presses and blank ticks. Dispose resets the options, the
 * malnourished spawn queue and any temporary world mod, because the host and Main's statics
 * outlive each test.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using QuasaRen;
using RWCustom;
using UnityEngine;
using Xunit;

namespace QuasaRen.Tests
{
    /// <summary>
    /// Same collection as the other game tests, so these tests never run beside them on the shared
    /// host.
    /// </summary>
    [Collection("game")]
    public class TravelDenSaveTests : IDisposable
    {
        readonly GameHost host;
        /// <summary>
        /// Set only by AddShelterWithRoomFile; null tells Dispose there is no mod folder to remove.
        /// </summary>
        string worldFolder;

        public TravelDenSaveTests(GameFixture fixture) { host = fixture.Host; }

        /// <summary>
        /// xUnit calls this after every test in the class, whether or not it passed.
        /// </summary>
        public void Dispose()
        {
            host.SetOption("UICreatureDens", "false");
            host.SetOption("controlOnConsumption", "false");
            Main.malnourishedCreaturesToSpawn.Clear();
            if (worldFolder == null) return;
            // The mod entry is dropped before the folder is deleted so room-file lookups no longer
            // reach the folder.
            ModManager.ActiveMods.RemoveAll(m => m.path == worldFolder);
            Directory.Delete(worldFolder, true);
        }

        World World => host.Game.world;
        /// <summary>
        /// The first room of the world; the den assertions treat it as EX_A01.
        /// </summary>
        AbstractRoom RoomA => World.abstractRooms[0];

        /// <summary>
        /// A story session in region EX, new at the given cycle or continuing the saved game, with
        /// the region state the world loader makes and adapts the world to.
        /// </summary>
        void Begin(int cycle = 3, bool continueSave = false)
        {
            host.StartStory(cycle, continueSave: continueSave);
            new RegionState(host.Game.GetStorySession.saveState, World).AdaptWorldToRegionState();
        }

        /// <summary>Adds a room to the world, connected both ways to the given rooms, with the given nodes.</summary>
        AbstractRoom AddRoom(string name, AbstractRoom[] connectTo, params AbstractRoomNode.Type[] extraNodes)
        {
            // The index is firstRoomIndex plus the current room count, so the new room follows the
            // last one: with 3 rooms starting at 10 it gets 13. Re-adding the same rooms in a
            // fresh session therefore gives the same indices.
            var room = new AbstractRoom(name, new int[0], World.firstRoomIndex + World.abstractRooms.Length, -1, -1, -1) { size = new IntVector2(60, 30), world = World };
            World.abstractRooms = World.abstractRooms.Concat(new[] { room }).ToArray();
            foreach (AbstractRoom other in connectTo)
            {
                // Both sides grow by one entry, so connection i of the new room leads to
                // connectTo[i].
                other.connections = other.connections.Concat(new[] { room.index }).ToArray();
                room.connections = room.connections.Concat(new[] { other.index }).ToArray();
            }
            // Exit nodes come first, one per connection in order, then the extra nodes; so in
            // SwimOut, EX_B01 with one connection has its sea exit at node 1. A Den node gets 1 as
            // its third argument and every other extra node gets 10.
            room.nodes = room.connections.Select(c => new AbstractRoomNode(AbstractRoomNode.Type.Exit, c, 1))
                .Concat(extraNodes.Select(t => new AbstractRoomNode(t, -1, t == AbstractRoomNode.Type.Den ? 1 : 10))).ToArray();
            return room;
        }

        /// <summary>A creature of that type placed in the room and realized there, then taken over by player 1.</summary>
        AbstractCreature Possess(CreatureTemplate.Type type, AbstractRoom room, int x, int y)
        {
            // Node -1 places the creature at tile (x, y) rather than at a node.
            var critter = new AbstractCreature(World, StaticWorld.GetCreatureTemplate(type), null, new WorldCoordinate(room.index, x, y, -1), host.Game.GetNewID());
            room.AddEntity(critter);
            critter.RealizeInRoom();
            host.Player1.vars().setControlled(critter);
            // The camera follows the possessed creature so the HUD the tests read belongs to it.
            host.Game.cameras[0].followAbstractCreature = critter;
            return critter;
        }

        /// <summary>Gives the realized room one shortcut of each listed type, entrances along the floor at the given columns.</summary>
        ShortcutData[] AddShortcuts(Room room, params (ShortcutData.Type type, int x)[] pipes)
        {
            // Every pipe starts and ends on its own floor tile (x, 1), and its index is its place
            // in the list: (CreatureHole, 40) alone gives shortcut 0 at (40, 1).
            room.shortcuts = pipes.Select((p, i) => new ShortcutData(room, p.type, i, new IntVector2(p.x, 1), new IntVector2(p.x, 1), new[] { new IntVector2(p.x, 1) })).ToArray();
            room.exitAndDenIndex = pipes.Select(p => new IntVector2(p.x, 1)).ToArray();
            // The tile is marked as an entrance so the room finds a shortcut there.
            foreach (var p in pipes) room.Tiles[p.x, 1].Terrain = Room.Tile.TerrainType.ShortcutEntrance;
            return room.shortcuts;
        }

        /// <summary>The shortcut handler's part when a creature reaches a den through a pipe: it leaves the room and gets its chance to enter the den.</summary>
        WorldCoordinate EnterDen(AbstractCreature critter, AbstractRoom room, int node)
        {
            var den = new WorldCoordinate(room.index, -1, -1, node);
            // The creature leaves the room before its position moves to the den node; the null
            // check allows an unrealized creature.
            critter.realizedCreature?.RemoveFromRoom();
            critter.pos = den;
            critter.OpportunityToEnterDen(den);
            return den;
        }

        /// <summary>A rock placed in the room and held in the creature's first grasp.</summary>
        AbstractPhysicalObject GiveRock(AbstractCreature critter)
        {
            var rock = new AbstractPhysicalObject(World, AbstractPhysicalObject.AbstractObjectType.Rock, null, critter.pos, host.Game.GetNewID());
            critter.Room.AddEntity(rock);
            rock.RealizeInRoom();
            // Held in grasp 0, which the tests check after storing or consuming.
            critter.realizedCreature.Grab(rock.realizedObject, 0, 0, Creature.Grasp.Shareability.CanNotShare, 1f, true, false);
            return rock;
        }

        /// <summary>With the den menu on, a possessed lizard goes into the den at node 0 of EX_A01.</summary>
        AbstractCreature LizardInMenuDen(out WorldCoordinate den)
        {
            Begin();
            // Set after Begin, so it applies to this session's den entry.
            host.SetOption("UICreatureDens", "true");
            AddShortcuts(RoomA.realizedRoom, (ShortcutData.Type.CreatureHole, 40));
            AbstractCreature lizard = Possess(CreatureTemplate.Type.BlueLizard, RoomA, 40, 2);
            // One tick lets the plugin register the possession before the den is entered.
            Ticks(1);
            den = EnterDen(lizard, RoomA, 0);
            return lizard;
        }

        /// <summary>The texts of the visible den-menu labels on the HUD.</summary>
        string[] MenuLabels() => host.Game.cameras[0].hud.fContainers[0].childNodes.OfType<FLabel>().Where(l => l.isVisible).Select(l => l.text).ToArray();

        /// <summary>
        /// A second room EX_B01 reached from EX_A01 by sea (both have a sea exit at node 1, on their
        /// left wall, unless EX_A01 is given none), and a possessed leviathan in EX_A01 that swims
        /// out past its left border.
        /// </summary>
        AbstractCreature SwimOut(out AbstractRoom sea, bool seaExitInA = true)
        {
            // Connected to EX_A01 only, so EX_B01's nodes are the exit back to A at node 0 and the
            // sea exit at node 1.
            sea = AddRoom("EX_B01", new[] { RoomA }, AbstractRoomNode.Type.SeaExit);
            // EX_A01's nodes are replaced: node 0 leads to EX_B01, node 1 is a sea exit, or a
            // plain exit when seaExitInA is false.
            RoomA.nodes = new[] { new AbstractRoomNode(AbstractRoomNode.Type.Exit, sea.index, 1), new AbstractRoomNode(seaExitInA ? AbstractRoomNode.Type.SeaExit : AbstractRoomNode.Type.Exit, -1, 10) };
            // Both rooms get a sea access point at tile (0, 5) on node 1, matching the sea exit
            // nodes set above.
            World.seaAccessNodes = new[] { new WorldCoordinate(RoomA.index, 0, 5, 1), new WorldCoordinate(sea.index, 0, 5, 1) };
            World.ActivateRoom(sea);
            // One entrance tile per node of EX_B01: node 0 at (30, 29), node 1, the sea exit, at
            // (0, 5) on its left wall.
            sea.realizedRoom.exitAndDenIndex = new[] { new IntVector2(30, 29), new IntVector2(0, 5) };
            AbstractCreature eel = Possess(CreatureTemplate.Type.BigEel, RoomA, 10, 5);
            Ticks(45);
            // A negative x with node -1 puts the eel past EX_A01's left border; the following tick
            // with L held makes the plugin treat it as having left, which the border test checks
            // through creatureTookFlight.
            eel.pos = new WorldCoordinate(RoomA.index, -90, 5, -1);
            Ticks(1, "L");
            return eel;
        }

        /// <summary>One tick per line of controller input.</summary>
        void Keys(params string[] lines)
        {
            // A blank line is a tick with no input held.
            foreach (string line in lines) Ticks(1, line);
        }

        /// <summary>
        /// A shelter EX_S01 in the world, its room file (plain data: the name, the layout "20*15",
        /// a one-node connection map on line 9) in the folder of an active world mod.
        /// </summary>
        void AddShelterWithRoomFile()
        {
            AbstractRoom shelter = AddRoom("EX_S01", new AbstractRoom[0]);
            // The array is replaced, so EX_S01 is the only shelter the world lists.
            World.shelters = new[] { shelter.index };
            // A fresh folder name on each call, under the system temp path, removed again by
            // Dispose.
            worldFolder = Path.Combine(Path.GetTempPath(), "quasaren-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(worldFolder, "world", "ex-rooms"));
            File.WriteAllLines(Path.Combine(worldFolder, "world", "ex-rooms", "ex_s01.txt"),
                new[] { "EX_S01", "20*15|-1|0", "0.0000*1.0000|0|0", "0,0", "Border: Passable", "", "", "", "", "1,1,1" });
            // Adding the folder as an active mod is what lets the room-file lookup find
            // ex_s01.txt; the den-room test checks the exact path returned.
            ModManager.ActiveMods.Add(new ModManager.Mod { id = "exworld", name = "exworld", path = worldFolder });
        }

        /// <summary>A possessed lizard holding a rock goes into the den at node 0 of EX_A01 (no den menu: a den room is made).</summary>
        AbstractCreature LizardIntoDen(out AbstractPhysicalObject rock, string save = null)
        {
            // Stored before Begin so that continuing the save loads this text.
            if (save != null) host.RainWorld.progression.savedGame = save;
            Begin(3, save != null);
            AddShelterWithRoomFile();
            AddShortcuts(RoomA.realizedRoom, (ShortcutData.Type.CreatureHole, 40));
            AbstractCreature lizard = Possess(CreatureTemplate.Type.BlueLizard, RoomA, 40, 2);
            rock = GiveRock(lizard);
            Ticks(1);
            EnterDen(lizard, RoomA, 0);
            // The den-room test asserts its results after these two ticks.
            Ticks(2);
            return lizard;
        }

        /// <summary>The lizard comes out of its den inside the den room, the slugcat and the lizard fed to the given food.</summary>
        AbstractCreature LizardOutInDenRoom(int slugcatFood)
        {
            AbstractCreature lizard = LizardIntoDen(out _);
            AbstractRoom denRoom = lizard.Room;
            // The lizard is taken out of its den and realized in the den room, so later map input
            // happens inside it.
            denRoom.MoveEntityOutOfDen(lizard);
            lizard.realizedCreature.PlaceInRoom(denRoom.realizedRoom);
            ((PlayerState)host.Player1.state).foodInStomach = slugcatFood;
            // The lizard starts full, so only the slugcat's food differs between the tests that
            // use this.
            lizard.vars().food = lizard.vars().maxFood;
            return lizard;
        }

        void Ticks(int n, string input = "")
        {
            // ParseInput turns the key letters into one tick's input; an empty string holds
            // nothing.
            for (int i = 0; i < n; i++) host.Tick(GameHost.ParseInput(input));
        }

        [Fact]
        public void BorderExitOpensRoomPickerAndTheHostArrivesInTheChosenRoom()
        {
            Begin();
            AbstractCreature eel = SwimOut(out AbstractRoom sea);
            // The swim past the border has marked the eel as gone and removed it from EX_A01.
            Assert.True(eel.vars().creatureTookFlight);
            Assert.DoesNotContain(eel, RoomA.entities);
            // One R press from the menu's first mode reaches the room picker, which offers EX_B01.
            Keys("", "R", "");
            Assert.Equal(new[] { "Mode: Goto Chosen Room", "Room: EX_B01" }, MenuLabels());
            // M confirms the chosen room and starts travel.
            Keys("M", "");
            Assert.Equal(new[] { "Travelling..." }, MenuLabels());
            // The eel is still in no room after 42 ticks; the next tick places it in EX_B01 at
            // (-59, 5) and clears creatureTookFlight.
            Ticks(42);
            Assert.Null(eel.realizedCreature.room);
            Ticks(1);
            Assert.Same(sea, eel.Room);
            Assert.Equal(new IntVector2(-59, 5), eel.pos.Tile);
            Assert.Same(sea.realizedRoom, eel.realizedCreature.room);
            Assert.False(eel.vars().creatureTookFlight);
            // Twelve more ticks later player 1 still controls the eel.
            Ticks(12);
            Assert.Same(eel, host.Host);
            Assert.True(eel.controlled);
        }

        [Fact]
        public void RoomPickerStartsAtTheFirstRoomWhenTheHostLeftARoomWithoutASeaExit()
        {
            Begin();
            // With a plain exit at EX_A01's node 1, the picker is still offered with EX_B01
            // selected, after one blank tick and without an R press.
            SwimOut(out _, seaExitInA: false);
            // A second player whose slugcat is not realized gets no menu.
            var p2 = new AbstractCreature(World, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.Slugcat), null, host.Player1.pos, new EntityID(-1, 1));
            // Player index 1 makes this the second player; its slugcat is never realized.
            p2.state = new PlayerState(p2, 1, Main.parasitename, false);
            host.Game.session.Players.Add(p2);
            Keys("");
            Assert.Equal(new[] { "Mode: Goto Chosen Room", "Room: EX_B01" }, MenuLabels());
        }

        [Fact]
        public void NpcPipeLeadsToTheNearestOrFarthestPipeAndMarkersFollowTheHost()
        {
            Begin();
            Room room = RoomA.realizedRoom;
            // Pipes 0 to 2 are NPC pipes at x 10, 25 and 70; pipe 3 is a creature hole at 40 and
            // pipe 4 a region pipe at 50.
            ShortcutData[] pipes = AddShortcuts(room, (ShortcutData.Type.NPCTransportation, 10), (ShortcutData.Type.NPCTransportation, 25),
                (ShortcutData.Type.NPCTransportation, 70), (ShortcutData.Type.CreatureHole, 40), (ShortcutData.Type.RegionTransportation, 50));
            host.Game.cameras[0].ChangeRoom(room, 0);
            ShortcutGraphics graphics = host.Game.cameras[0].shortcutGraphics;
            Ticks(1);
            // Before any possession the first NPC pipe's entrance marker is hidden.
            Assert.False(graphics.entranceSprites[0, 0].isVisible);

            Creature lizard = Possess(CreatureTemplate.Type.BlueLizard, RoomA, 12, 2).realizedCreature;
            Ticks(1, "J");
            // After a tick with J held, the lizard sucked into the pipe at x 10 is sent to the
            // farthest NPC pipe, x 70; after a tick without J, to the nearest, x 25.
            host.Game.shortcuts.SuckInCreature(lizard, room, pipes[0]);
            Assert.Equal(new IntVector2(70, 1), lizard.NPCTransportationDestination.Tile);
            Ticks(1);
            host.Game.shortcuts.SuckInCreature(lizard, room, pipes[0]);
            Assert.Equal(new IntVector2(25, 1), lizard.NPCTransportationDestination.Tile);
            Ticks(1);
            // With a lizard as host only the creature hole and region pipe are marked.
            Assert.Equal(new[] { false, false, false, true, true }, Enumerable.Range(0, 5).Select(i => graphics.entranceSprites[i, 0].isVisible));

            Possess(CreatureTemplate.Type.Scavenger, RoomA, 30, 2);
            Ticks(1);
            // With a scavenger as host the three NPC pipes and the creature hole are marked and
            // the region pipe is not.
            Assert.Equal(new[] { true, true, true, true, false }, Enumerable.Range(0, 5).Select(i => graphics.entranceSprites[i, 0].isVisible));
            // Flagging the room as a scavenger outpost hides the NPC pipe marker again.
            RoomA.scavengerOutpost = true;
            Ticks(1);
            Assert.False(graphics.entranceSprites[0, 0].isVisible);
        }

        [Fact]
        public void DenMenuStoresTheHeldObjectSavesTheRegionsDensAndLeaves()
        {
            AbstractCreature lizard = LizardInMenuDen(out WorldCoordinate den);
            AbstractPhysicalObject rock = GiveRock(lizard);
            Ticks(1);
            // The menu opens in Leave mode.
            Assert.Contains("Mode: Leave", MenuLabels());
            // Two R presses with a blank tick between move from Leave to Storage, with the empty
            // den at 0 of 5.
            Keys("R", "", "R");
            Assert.Equal(new[] { "Mode: Storage", "Store Held Object?", "Capacity: 0/5" }, MenuLabels());
            Keys("M");
            // Storing moves the rock into the den's data, out of the room and out of grasp 0.
            Assert.Equal(new[] { rock }, Main.GetDenDataWithPos(den).objects);
            Assert.DoesNotContain(rock, RoomA.entities);
            Assert.Null(lizard.realizedCreature.grasps[0]);

            // The region state is updated from the world first; saveInactiveDens then writes the
            // stored rock with its ID and type.
            World.regionState.AdaptRegionStateToWorld(-1, -1);
            Assert.Equal($"EX<denRB>Pos<denB>0.-1.-1.0<den>Room<denB>EX_A01<den>Region<denB>EX<den>Objs<denB>{rock.ID}<oA>Rock<oA>0.-1.-1.0", Main.saveInactiveDens());

            // Two L presses return to Leave, and M takes the lizard out of the den and back into
            // EX_A01.
            Keys("L", "", "L", "", "M");
            Assert.False(lizard.InDen || lizard.vars().inden);
            Assert.Contains(lizard, RoomA.creatures);
        }

        [Fact]
        public void Dens_HoldFiveItemsAndRefuseMore_TheOffscreenDenReachedByFlightHoldsTen()
        {
            AbstractCreature lizard = LizardInMenuDen(out WorldCoordinate den);
            GiveRock(lizard);
            Keys("", "R", "", "R");
            // The sixth M is refused: five stores each take a rock and a new one is given, but the
            // rock given after the fifth store is still held.
            for (int i = 0; i < 6; i++)
            {
                Keys("M", "");
                if (i < 5) GiveRock(lizard);
            }
            Assert.Equal(5, Main.GetDenDataWithPos(den).objects.Count);
            Assert.NotNull(lizard.realizedCreature.grasps[0]);
            Assert.Equal(new[] { "Mode: Storage", "Max Storage Reached", "Capacity: 5/5" }, MenuLabels());

            // A fresh session, so the offscreen den is tested apart from the full den above.
            Begin();
            AbstractRoom offscreen = AddRoom("OffScreenDen", new AbstractRoom[0]);
            offscreen.offScreenDen = true;
            World.offScreenDen = offscreen;
            AbstractCreature eel = SwimOut(out _);
            // Three U presses from the border menu reach Enter Den mode.
            Keys("", "U", "", "U", "", "U", "");
            Assert.Contains("Mode: Enter Den", MenuLabels());
            // Entering puts the eel in the offscreen den, whose storage holds 10, not 5.
            Keys("M", "", "R", "", "R");
            Assert.True(eel.InDen && eel.vars().inborderden);
            Assert.Equal(new[] { "Mode: Storage", "Capacity: 0/10" }, MenuLabels());
            Assert.Equal("OffScreenDen", Main.GetOffScreenDenData().roomname);
        }

        [Fact]
        public void DenMenu_ConsumeKillsTheHeldCreature_HibernateAsksOnceWhenHungryThenEndsTheCycleStarving()
        {
            AbstractCreature lizard = LizardInMenuDen(out _);
            var fly = new AbstractCreature(World, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.Fly), null, lizard.pos, host.Game.GetNewID());
            RoomA.AddEntity(fly);
            fly.RealizeInRoom();
            lizard.realizedCreature.Grab(fly.realizedCreature, 0, 0, Creature.Grasp.Shareability.CanNotShare, 1f, true, false);
            // One R press reaches Consume; M kills the held fly, marks it for deletion and empties
            // the grasp.
            Keys("", "R", "", "M");
            Assert.True(fly.realizedCreature.dead && fly.slatedForDeletion);
            Assert.Null(lizard.realizedCreature.grasps[0]);
            // The fly leaves the room's lists only on the next tick.
            Keys("");
            Assert.DoesNotContain(fly, RoomA.entities);
            Assert.DoesNotContain(fly, RoomA.creatures);

            // Two more R presses reach Hibernate; the first M only asks for confirmation, and no
            // process is queued yet.
            Keys("", "R", "", "R", "", "M", "");
            Assert.Equal(new[] { "Mode: Hibernate", "Are you sure?" }, MenuLabels());
            Assert.Null(host.Game.manager.upcomingProcess);
            // The second M ends the cycle: the sleep screen is queued and the save is marked
            // malnourished.
            Keys("M");
            Assert.Equal(ProcessManager.ProcessID.SleepScreen, host.Game.manager.upcomingProcess);
            Assert.True(host.Game.GetStorySession.saveState.malnourished);
        }

        [Fact]
        public void EnteringADenBuildsADenRoomFromAShelterRoomFileAndMovesTheHostIn()
        {
            AbstractCreature lizard = LizardIntoDen(out AbstractPhysicalObject rock,
                "CYCLENUM<svB>3<svA>SAVEDDENDATA<svB>EX<denRB>Pos<denB>0.-1.-1.0<den>Room<denB>EX_A01<den>Region<denB>EX<den>Objs<denB>ID.-1.77<oA>Rock<oA>0.-1.-1.0");
            // The den room is appended to the world and listed under EX_A01 as its first temporary
            // den room.
            var denRoom = Assert.IsType<RoomStuff.TemporaryRooms.AbstractDenRoom>(World.abstractRooms.Last());
            Assert.Same(denRoom, Main.tempDenRooms[RoomA][0]);
            // Named from the region and den, it copies the shelter EX_S01 and keeps den node 0;
            // its 20 by 15 size comes from the room file.
            Assert.Equal(("EX_Denroom_0_0", "EX_S01", 0), (denRoom.name, denRoom.roomCopyName, denRoom.denNode));
            Assert.Equal(new IntVector2(20, 15), denRoom.size);
            // Its only connection and only node lead back to EX_A01.
            Assert.Equal(new[] { RoomA.index }, denRoom.connections);
            Assert.Single(denRoom.nodes);
            Assert.NotNull(denRoom.realizedRoom);
            Assert.Same(denRoom, lizard.Room);
            Assert.True(lizard.InDen);
            Assert.Same(denRoom, rock.Room);
            Assert.DoesNotContain(lizard, RoomA.creatures.Concat(RoomA.entitiesInDens));
            // The saved den object with ID number 77 reappears in the den room as a rock at tile
            // (15, 25), and EX_A01's den data for node 0 is left empty.
            var stored = (AbstractPhysicalObject)denRoom.entities.Single(e => e.ID.number == 77);
            Assert.Equal((AbstractPhysicalObject.AbstractObjectType.Rock, new WorldCoordinate(denRoom.index, 15, 25, -1)), (stored.type, stored.pos));
            Assert.Empty(Main.GetDenDataWithPos(new WorldCoordinate(RoomA.index, -1, -1, 0)).objects);
            // The den room's name resolves to the shelter's room file in the temporary mod folder.
            Assert.Equal(Path.Combine(worldFolder, "world", "ex-rooms", "ex_s01.txt"), WorldLoader.FindRoomFile(denRoom.name, false, ".txt"));
        }

        [Fact]
        public void AFreeLizardCarryingTheHostIntoItsDenMakesNoDenRoom()
        {
            // With this option, the free lizard that swallows the possessed fly becomes the host.
            host.SetOption("controlOnConsumption", "true");
            host.RainWorld.progression.savedGame = "CYCLENUM<svB>3<svA>SAVEDDENDATA<svB>EX<denRB>Pos<denB>0.-1.-1.0<den>Room<denB>EX_A01<den>Region<denB>EX<den>Objs<denB>";
            Begin(3, true);
            AddShelterWithRoomFile();
            AbstractCreature fly = Possess(CreatureTemplate.Type.Fly, RoomA, 40, 2);
            var lizard = new AbstractCreature(World, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.BlueLizard), null, fly.pos, host.Game.GetNewID());
            RoomA.AddEntity(lizard);
            lizard.RealizeInRoom();
            lizard.realizedCreature.Grab(fly.realizedCreature, 0, 0, Creature.Grasp.Shareability.CanNotShare, 1f, true, false);
            lizard.realizedCreature.RemoveFromRoom();
            lizard.pos = new WorldCoordinate(RoomA.index, -1, -1, 0);
            // The lizard stays in EX_A01's dens and no temporary den room is added.
            RoomA.MoveEntityToDen(lizard); // the shortcut handler's part: the free lizard reaches its den
            Ticks(2);
            Assert.Same(lizard, host.Host);
            Assert.True(lizard.InDen && RoomA.entitiesInDens.Contains(lizard));
            Assert.DoesNotContain(World.abstractRooms, r => r is RoomStuff.TemporaryRooms.AbstractDenRoom);
        }

        [Fact]
        public void HoldingMapInADenRoomEndsTheCycleThroughWin()
        {
            AbstractCreature lizard = LizardOutInDenRoom(4);
            SaveState save = host.Game.GetStorySession.saveState;
            // Holding M for 66 ticks is not enough; two more end the cycle with food 4 and the
            // save not malnourished.
            Ticks(66, "M");
            Assert.Null(host.Game.manager.upcomingProcess);
            Ticks(2, "M");
            Assert.Equal(ProcessManager.ProcessID.SleepScreen, host.Game.manager.upcomingProcess);
            Assert.Equal((4, false), (save.cycleNumber, save.malnourished));
            // The saved entry names the next cycle, the lizard's type and its ID number.
            Assert.Contains(save.unrecognizedSaveStrings, e => e.StartsWith($"PARASITIZEDENTITY<svB>4<svB>BlueLizard<svB>{lizard.ID.number}<svB>0<svB>-1<svB>-1<svB>0<svB>EX<svB>"));
        }

        [Fact]
        public void StarvingNeedsMapHeldPast260_TheHostIsQueuedAsMalnourishedAndRespawnsNextCycle()
        {
            AbstractCreature lizard = LizardOutInDenRoom(0);
            SaveState save = host.Game.GetStorySession.saveState;
            // With food 0 the hold is longer: 200 ticks end nothing, and by 264 the cycle ends
            // malnourished.
            Ticks(200, "M");
            Assert.Null(host.Game.manager.upcomingProcess);
            Ticks(64, "M");
            Assert.Equal(ProcessManager.ProcessID.SleepScreen, host.Game.manager.upcomingProcess);
            Assert.True(save.malnourished);
            // A starving host is not written as a parasitized entry; it is queued with its
            // template, ID number and room index.
            Assert.DoesNotContain(save.unrecognizedSaveStrings, e => e.StartsWith("PARASITIZEDENTITY"));
            Main.SavedCreatureData queued = Assert.Single(Main.malnourishedCreaturesToSpawn);
            Assert.Equal(("BlueLizard", lizard.ID.number, RoomA.index), (queued.template, queued.entityid, queued.room));

            // The next session moves the queued entry to creaturesToSpawn, and its first tick
            // spawns the host from it and marks it used.
            Begin(continueSave: true);
            Assert.Empty(Main.malnourishedCreaturesToSpawn);
            Assert.Same(queued, Main.creaturesToSpawn.Single());
            Ticks(1);
            Assert.Equal((CreatureTemplate.Type.BlueLizard, lizard.ID.number), (host.Host.creatureTemplate.type, host.Host.ID.number));
            Assert.True(queued.used);
        }

        [Fact]
        public void HostSavedOnWinRespawnsUnderControlAfterLoad()
        {
            Begin();
            AbstractRoom roomB = AddRoom("EX_B01", new[] { RoomA });
            World.ActivateRoom(roomB);
            AbstractCreature first = Possess(CreatureTemplate.Type.BlueLizard, roomB, 20, 2);
            Ticks(1);
            first.vars().food = 6;
            // Winning writes the host into the saved game with the next cycle, type, ID number,
            // room index and tile.
            host.Game.Win(false, false);
            Assert.Contains($"PARASITIZEDENTITY<svB>4<svB>BlueLizard<svB>{first.ID.number}<svB>{roomB.index}<svB>20<svB>2<svB>", host.RainWorld.progression.savedGame);

            Begin(continueSave: true);
            // The new session's world lacks EX_B01, so it is re-added; AddRoom's indexing gives it
            // the same index the saved entry names.
            roomB = AddRoom("EX_B01", new[] { RoomA });
            SaveState save = host.Game.GetStorySession.saveState;
            // Loading takes the entry out of the unrecognized save strings; the host is spawned
            // only on the first tick.
            Assert.DoesNotContain(save.unrecognizedSaveStrings, e => e.Contains("PARASITIZEDENTITY"));
            Assert.Null(host.Host);
            Ticks(1);
            AbstractCreature lizard = host.Host;
            Assert.NotNull(roomB.realizedRoom);
            Assert.Equal((CreatureTemplate.Type.BlueLizard, first.ID.number), (lizard.creatureTemplate.type, lizard.ID.number));
            Assert.NotSame(first, lizard);
            // A new object with the saved ID, spawned controlled in EX_B01's den, with player 1 as
            // its controller and the slugcat gone from EX_A01.
            Assert.True(lizard.controlled && lizard.InDen && roomB.entitiesInDens.Contains(lizard));
            Assert.Same(host.Player1, lizard.vars().controllerabstract);
            Assert.DoesNotContain(host.Player1, RoomA.entities);
            // After the load the saved food 6 reads as 1 and malnourished as 0.
            Assert.Equal((1, 0), (lizard.vars().food, lizard.vars().malnourished));
            Assert.True(Main.creaturesToSpawn.Single().used);
        }

        [Fact]
        public void SaveStrings_HostVariablesAndDenContentsReadBackAsSaved()
        {
            Begin();
            AbstractCreature lizard = Possess(CreatureTemplate.Type.BlueLizard, RoomA, 20, 2);
            Main.ParasiteVariables vars = lizard.vars();
            (vars.food, vars.malnourished, vars.nativeregion, vars.knowledgeset, vars.knowsAboutParasite) = (3, 1, "SU", true, true);
            // The story-world save string carries the plugin's variables, so all five read back
            // unchanged.
            AbstractCreature back = SaveState.AbstractCreatureFromString(World, SaveState.AbstractCreatureToStringStoryWorld(lizard, lizard.pos));
            Assert.Equal((3, 1, "SU", true, true), (back.vars().food, back.vars().malnourished, back.vars().nativeregion, back.vars().knowledgeset, back.vars().knowsAboutParasite));

            var den = new DenData(new WorldCoordinate(RoomA.index, -1, -1, 0), "EX_A01", "EX");
            AbstractPhysicalObject rock = GiveRock(lizard);
            // Grasps are dropped before storing so the rock is held only by the den.
            lizard.realizedCreature.LoseAllGrasps();
            den.storeObject(rock);
            var fly = new AbstractCreature(World, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.Fly), null, lizard.pos, host.Game.GetNewID());
            RoomA.AddEntity(fly);
            den.storeCreature(fly);
            string text = den.ToString();
            DenData read = DenData.FromString(World, text);
            // Parsing and writing again gives the same text, with the rock and fly keeping their
            // IDs and types.
            Assert.Equal(text, read.ToString());
            Assert.Equal((rock.ID, rock.type), (read.objects.Single().ID, read.objects.Single().type));
            Assert.Equal((fly.ID, CreatureTemplate.Type.Fly), (read.creatures.Single().ID, read.creatures.Single().creatureTemplate.type));
            // Text with an empty room name parses to null rather than a den.
            Assert.Null(DenData.FromString(World, text.Replace("Room<denB>EX_A01", "Room<denB>")));
        }
    }
}
