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
    [Collection("game")]
    public class TravelDenSaveTests
    {
        readonly GameHost host;

        public TravelDenSaveTests(GameFixture fixture) { host = fixture.Host; }

        World World => host.Game.world;
        AbstractRoom RoomA => World.abstractRooms[0];

        /// <summary>A fresh story session in region EX, with the region state the world loader makes.</summary>
        void Begin(int cycle = 3)
        {
            host.StartStory(cycle);
            World.region = new Region("EX");
            new RegionState(host.Game.GetStorySession.saveState, World);
        }

        /// <summary>Adds a room to the world, connected both ways to the given rooms, with the given nodes.</summary>
        AbstractRoom AddRoom(string name, AbstractRoom[] connectTo, params AbstractRoomNode.Type[] extraNodes)
        {
            var room = new AbstractRoom(name, new int[0], World.firstRoomIndex + World.abstractRooms.Length, -1, -1, -1) { size = new IntVector2(60, 30), world = World };
            World.abstractRooms = World.abstractRooms.Concat(new[] { room }).ToArray();
            foreach (AbstractRoom other in connectTo)
            {
                other.connections = other.connections.Concat(new[] { room.index }).ToArray();
                room.connections = room.connections.Concat(new[] { other.index }).ToArray();
            }
            room.nodes = room.connections.Select(c => new AbstractRoomNode(AbstractRoomNode.Type.Exit, c, 1))
                .Concat(extraNodes.Select(t => new AbstractRoomNode(t, -1, t == AbstractRoomNode.Type.Den ? 1 : 10))).ToArray();
            return room;
        }

        /// <summary>A creature of that type placed in the room and realized there, then taken over by player 1.</summary>
        AbstractCreature Possess(CreatureTemplate.Type type, AbstractRoom room, int x, int y)
        {
            var critter = new AbstractCreature(World, StaticWorld.GetCreatureTemplate(type), null, new WorldCoordinate(room.index, x, y, -1), host.Game.GetNewID());
            room.AddEntity(critter);
            critter.RealizeInRoom();
            host.Player1.vars().setControlled(critter);
            host.Game.cameras[0].followAbstractCreature = critter;
            return critter;
        }

        /// <summary>Gives the realized room one shortcut of each listed type, entrances along the floor at the given columns.</summary>
        ShortcutData[] AddShortcuts(Room room, params (ShortcutData.Type type, int x)[] pipes)
        {
            room.shortcuts = pipes.Select((p, i) => new ShortcutData(room, p.type, i, new IntVector2(p.x, 1), new IntVector2(p.x, 1), new[] { new IntVector2(p.x, 1) })).ToArray();
            room.exitAndDenIndex = pipes.Select(p => new IntVector2(p.x, 1)).ToArray();
            foreach (var p in pipes) room.Tiles[p.x, 1].Terrain = Room.Tile.TerrainType.ShortcutEntrance;
            return room.shortcuts;
        }

        void Ticks(int n, string input = "")
        {
            for (int i = 0; i < n; i++) host.Tick(GameHost.ParseInput(input));
        }

        [Fact]
        public void J23_BorderExitOpensRoomPickerAndTheHostArrivesInTheChosenRoom()
        {
            Begin();
            AbstractRoom sea = AddRoom("EX_B01", new[] { RoomA }, AbstractRoomNode.Type.SeaExit);
            RoomA.nodes = new[] { new AbstractRoomNode(AbstractRoomNode.Type.Exit, sea.index, 1), new AbstractRoomNode(AbstractRoomNode.Type.SeaExit, -1, 10) };
            World.seaAccessNodes = new[] { new WorldCoordinate(RoomA.index, 0, 5, 1), new WorldCoordinate(sea.index, 0, 5, 1) };
            World.ActivateRoom(sea);
            sea.realizedRoom.exitAndDenIndex = new[] { new IntVector2(30, 29), new IntVector2(0, 5) };
            AbstractCreature eel = Possess(CreatureTemplate.Type.BigEel, RoomA, 10, 5);
            Ticks(45);
            eel.pos = new WorldCoordinate(RoomA.index, -90, 5, -1);
            Ticks(1, "L");
            Assert.True(eel.vars().creatureTookFlight);
            Assert.DoesNotContain(eel, RoomA.entities);
            Assert.Contains(Main.vultureRoomPicker, host.Game.cameras[0].hud.parts);
            Ticks(1);
            Ticks(1, "R");
            Ticks(1);
            Ticks(1, "M");
            Ticks(3);
            Assert.Same(sea, eel.Room);
            Assert.Equal(new IntVector2(-59, 5), eel.pos.Tile);
            Assert.Same(sea.realizedRoom, eel.realizedCreature.room);
            Assert.False(eel.vars().creatureTookFlight);
            Ticks(12);
            Assert.Same(eel, host.Host);
            Assert.True(eel.controlled);
        }
        [Fact]
        public void J24_NpcPipeLeadsToTheNearestOrFarthestPipeAndMarkersFollowTheHost()
        {
            Begin();
            Room room = RoomA.realizedRoom;
            ShortcutData[] pipes = AddShortcuts(room, (ShortcutData.Type.NPCTransportation, 10), (ShortcutData.Type.NPCTransportation, 25),
                (ShortcutData.Type.NPCTransportation, 70), (ShortcutData.Type.CreatureHole, 40), (ShortcutData.Type.RegionTransportation, 50));
            var graphics = new ShortcutGraphics(host.Game.cameras[0], room);
            graphics.GenerateSprites();
            graphics.Draw(1f, Vector2.zero);
            Assert.False(graphics.entranceSprites[0, 0].isVisible);

            Creature lizard = Possess(CreatureTemplate.Type.BlueLizard, RoomA, 12, 2).realizedCreature;
            Ticks(1, "J");
            host.Game.shortcuts.SuckInCreature(lizard, room, pipes[0]);
            Assert.Equal(new IntVector2(70, 1), lizard.NPCTransportationDestination.Tile);
            Ticks(1);
            host.Game.shortcuts.SuckInCreature(lizard, room, pipes[0]);
            Assert.Equal(new IntVector2(25, 1), lizard.NPCTransportationDestination.Tile);
            graphics.Draw(1f, Vector2.zero);
            Assert.Equal(new[] { false, false, false, true, false }, Enumerable.Range(0, 5).Select(i => graphics.entranceSprites[i, 0].isVisible));

            Possess(CreatureTemplate.Type.Scavenger, RoomA, 30, 2);
            graphics.Draw(1f, Vector2.zero);
            Assert.Equal(new[] { true, true, true, true, false }, Enumerable.Range(0, 5).Select(i => graphics.entranceSprites[i, 0].isVisible));
            RoomA.scavengerOutpost = true;
            graphics.Draw(1f, Vector2.zero);
            Assert.False(graphics.entranceSprites[0, 0].isVisible);
        }
    }
}
