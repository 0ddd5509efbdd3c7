/*
 * Checks plugin start-up and shutdown against the game host shared by the "game" collection, so
 * every test sees one loaded plugin and must put back what it changes. The tests cover the
 * resources, options interface and detours that loading registers, and that stopping the host
 * removes the detours. They also check that option values reach Main.config, that hooks on other
 * plugins' methods filter which calls reach them, and that a new story session resets Main's
 * per-session state. Changes are undone in finally blocks so later tests start from the loaded
 * state.
 */
using System;
using System.Collections.Generic;
using Example;
using Hailstorm;
using Menu.Remix.MixedUI;
using QuasaRen;
using SBCameraScroll;
using UnityEngine;
using Xunit;

namespace QuasaRen.Tests
{
    /// <summary>
    /// The collection name ties this class to the same fixture as the other game tests; xUnit runs
    /// classes of one collection one after another, which matters because they share static Main
    /// state.
    /// </summary>
    [Collection("game")]
    public class StartTests
    {
        /// <summary>
        /// Owned by the fixture; tests stop and restart it but never replace it.
        /// </summary>
        readonly GameHost host;

        public StartTests(GameFixture fixture) { host = fixture.Host; }

        [Fact]
        public void LoadRegistersHooksResourcesAndOptions_AndDisableRemovesThem()
        {
            Assert.True(host.RainWorld.Shaders.ContainsKey("BlindSilhouette"));
            Assert.True(host.RainWorld.Shaders.ContainsKey("MovementVision"));
            Assert.NotNull(Futile.atlasManager.GetElementWithName("HeadA3ParasiteMask"));
            Assert.IsType<ConfigStuff>(MachineConnector.GetRegisteredOI(GameHost.ModId));
            Assert.Equal("MelnozoParasite", Main.parasitename.value);
            // A lower bound, not an exact count, so the check holds whatever further detours are
            // on the game.
            Assert.True(GameFixture.PluginDetoursOnGame() >= 234 + 14);

            // While the plugin is loaded, constructing a game makes Main.game point at it.
            var game = new RainWorldGame(host.RainWorld.processManager);
            Assert.Same(game, Main.game);

            host.Stop();
            try
            {
                Assert.Equal(0, GameFixture.PluginDetoursOnGame());
                // After Stop, a new game leaves Main.game on the earlier one, showing the
                // constructor hook is gone as well as the detours.
                new RainWorldGame(host.RainWorld.processManager);
                Assert.Same(game, Main.game);
            }
            finally
            {
                // In finally so a failed assertion cannot leave the shared host stopped; the
                // options are reopened because the options test reads host.Options.
                host.Start(GameFixture.OtherMods);
                host.OpenOptions();
            }
        }

        [Fact]
        public void OptionsMenuHasBothTabsAndAChangedValueIsReadBack()
        {
            Assert.Equal(new[] { "Options", "Red Options" }, Array.ConvertAll(host.Options.Tabs, t => t.name));
            // The description string shows the checkbox still at its default before the test
            // changes it.
            Assert.Contains("OpCheckBox noBlindness2 = False", host.DescribeOptions());
            try
            {
                host.SetOption("noBlindness2", "true");
                // The value is given as text and read back below as the CyanLizard creature type.
                host.SetOption("creatureLock", "CyanLizard");
                Assert.True(Main.config.noBlindness2.Value);
                Assert.True(Main.hasCreatureLock());
                Assert.Equal(CreatureTemplate.Type.CyanLizard, Main.getCreatureLock());
            }
            finally
            {
                // Restored in finally so the shared config is back at defaults; an empty
                // creatureLock means no lock, as the assertion after the block shows.
                host.SetOption("noBlindness2", "false");
                host.SetOption("creatureLock", "");
            }
            Assert.False(Main.hasCreatureLock());
        }

        [Fact]
        public void OtherPluginsAreSeenAndTheirTargetsChanged()
        {
            // Each flag is set only if the fixture loaded that plugin alongside this one.
            Assert.True(Main.cameraScroll && Main.theIncandescent && Main.POMmod && Main.lineOfSightmod);
            host.StartStory();
            host.Tick(default(Player.InputPackage));

            // The fade runs only for a camera position inside the room's fades.
            RoomCamera camera = host.Game.cameras[0];
            camera.room.roomSettings.fadePalette = new RoomSettings.FadePalette(0, 2);
            var faded = new List<int>();
            // The delegate given to Beneath sits under the plugin's hook and records each call
            // that gets through, so the list shows which positions the hook lets pass.
            GameFixture.Beneath(typeof(RoomCameraMod).GetMethod("AddFadeTransition"), new Action<Main.orig_camScrollAddFadeTransition, RoomCamera>((orig, c) => faded.Add(c.currentCameraPosition)), () =>
            {
                foreach (int position in new[] { 5, 1, -1 })
                {
                    camera.currentCameraPosition = position;
                    RoomCameraMod.AddFadeTransition(camera);
                }
            });
            // Of 5, 1 and -1, only position 1 reached the original.
            Assert.Equal(new[] { 1 }, faded);

            // Hailstorm (the probe) wants to spit: a free cold lizard does; a controlled one never asks and never does.
            AbstractCreature abstractLizard = new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(HSEnums.CreatureType.FreezerLizard), null, host.Player1.pos, host.Game.GetNewID());
            camera.room.abstractRoom.AddEntity(abstractLizard);
            abstractLizard.RealizeInRoom();
            var cold = (ColdLizard)abstractLizard.realizedCreature;
            var prey = new Tracker.CreatureRepresentation(null, host.Player1);
            int asked = 0;
            // The delegate counts calls and always answers true, so a false result can only come
            // from the plugin's hook.
            GameFixture.Beneath(typeof(ColdLizard).GetMethod("WantsToSpit"), new Func<Main.orig_HailStormWantsToSpit, ColdLizard, Tracker.CreatureRepresentation, bool>((orig, liz, p) => { asked++; return true; }), () =>
            {
                Assert.True(cold.WantsToSpit(prey));
                // Once player 1 controls the lizard, the hook answers false without calling down,
                // so the count stays at 1.
                host.Player1.vars().setControlled(abstractLizard);
                Assert.False(cold.WantsToSpit(prey));
            });
            Assert.Equal(1, asked);

            // Pom is not asked for a shelter behaviour manager inside a temporary den room; for anything else it is.
            var manager = new Pom.Pom.ManagedObjectType();
            var shelterManager = new PlacedObject(new PlacedObject.Type("ShelterBhvrManager"), Vector2.zero);
            Main.validShelterDens.AddRange(new[] { "EX_S01", "EX_S02" });
            var denRoom = new RoomStuff.TemporaryRooms.AbstractDenRoom("EX_A01_DEN", new[] { 0 }, 1, -1, -1, -1, 0) { world = host.Game.world };
            var den = new Room(host.Game, host.Game.world, denRoom, false);
            var made = new List<string>();
            // Each call is logged and then passed to the real MakeObject, so the objects are still
            // made.
            GameFixture.Beneath(typeof(Pom.Pom.ManagedObjectType).GetMethod("MakeObject"), new Func<Main.orig_POMMakeObject, Pom.Pom.ManagedObjectType, PlacedObject, Room, UpdatableAndDeletable>((orig, self, placed, room) =>
            {
                made.Add(placed.type.value + " in " + room.abstractRoom.name);
                return orig(self, placed, room);
            }), () =>
            {
                manager.MakeObject(shelterManager, camera.room);
                manager.MakeObject(shelterManager, den);
                manager.MakeObject(new PlacedObject(new PlacedObject.Type("LightSource"), Vector2.zero), den);
            });
            // The shelter manager is dropped only in the temporary den room; in the camera's room,
            // and for a light source in the den room, the call goes through.
            Assert.Equal(new[] { "ShelterBhvrManager in " + camera.room.abstractRoom.name, "LightSource in EX_A01_DEN" }, made);
        }

        [Fact]
        public void NewSessionResetsStateAndRoomRefusesDuplicates()
        {
            host.StartStory();
            host.Tick(default(Player.InputPackage));
            Assert.Contains(host.Player1, Main.hasStartedFirstCycle);
            Assert.True(Main.gameStarted);

            // A second StartStory clears the first-cycle set and the started flag, and Main.game
            // follows the new game.
            host.StartStory();
            Assert.Empty(Main.hasStartedFirstCycle);
            Assert.False(Main.gameStarted);
            Assert.Same(host.Game, Main.game);

            Room room = host.Player1.Room.realizedRoom;
            Creature creature = host.Player1.realizedCreature;
            int before = room.updateList.Count;
            // Adding a creature already in the room is refused: the update list keeps its count
            // and the creature appears once in its collision layer.
            room.AddObject(creature);
            Assert.Equal(before, room.updateList.Count);
            Assert.Single(room.physicalObjects[creature.collisionLayer], o => o == creature);
        }
    }
}
