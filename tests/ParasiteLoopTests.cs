/*
 * Drives the parasite loop through a game host shared with the other tests in the "game"
 * collection, then checks who ends up as host, where the camera points and whether the player body
 * is still in the room. Each test starts a cycle and places creatures in the player's room. It
 * feeds key strings tick by tick, or calls Die, Violence or JawsSnap directly. StartCycle, Place
 * and Corpse build on each other, and Revive chains them with holding pick-up until a host
 * appears. WithOption wraps any option a test turns on and sets it back afterwards, because later
 * tests reuse the same host.
 */
using System;
using System.Linq;
using Example;
using QuasaRen;
using RWCustom;
using UnityEngine;
using Xunit;

namespace QuasaRen.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, so these tests never touch the shared
    /// host at the same time.
    /// </summary>
    [Collection("game")]
    public class ParasiteLoopTests
    {
        /// <summary>
        /// The host comes from the fixture and lives across tests, so each test begins by starting
        /// a fresh story cycle.
        /// </summary>
        readonly GameHost host;

        public ParasiteLoopTests(GameFixture fixture) { host = fixture.Host; }

        /// <summary>
        /// Casts the first player's realized creature, so it only works while that creature is a
        /// Player.
        /// </summary>
        Player Player => (Player)host.Player1.realizedCreature;
        /// <summary>
        /// Tests assume the player starts in the first abstract room of the world and that this
        /// room is realized.
        /// </summary>
        Room Room => host.Game.world.abstractRooms[0].realizedRoom;

        /// <summary>
        /// The malnourished flag is set after the story starts and before the first tick, so that
        /// tick already runs with it.
        /// </summary>
        void StartCycle(bool malnourished = false)
        {
            host.StartStory(cycle: 1);
            Player.slugcatStats.malnourished = malnourished;
            host.Tick(default(Player.InputPackage));
        }

        /// <summary>
        /// Realizes the creature at once in the player's abstract room, at tile x (default 22), y
        /// 2, with node -1, and returns the realized body.
        /// </summary>
        Creature Place(CreatureTemplate.Type type, int x = 22)
        {
            var abstractCreature = new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(type), null, new WorldCoordinate(0, x, 2, -1), host.Game.GetNewID());
            host.Player1.Room.AddEntity(abstractCreature);
            abstractCreature.RealizeInRoom();
            return abstractCreature.realizedCreature;
        }

        /// <summary>
        /// The body is stabbed and then killed, so it is a dead creature with damage taken. It is
        /// then put in the player's grasp 0, which is the grasp that holding pick-up acts on in
        /// these tests.
        /// </summary>
        Creature Corpse(CreatureTemplate.Type type)
        {
            Creature corpse = Place(type);
            corpse.Violence(null, null, corpse.mainBodyChunk, null, Creature.DamageType.Stab, 1.5f, 0f);
            corpse.Die();
            Player.Grab(corpse, 0, 0, Creature.Grasp.Shareability.CanNotShare, 0.5f, false, true);
            return corpse;
        }

        /// <summary>
        /// The condition is checked before every tick, so the result is 0 if it already holds, and
        /// max if it never holds. Example: if a host appears right after the 71st tick, Hold
        /// returns 71.
        /// </summary>
        int Hold(string keys, int max, Func<bool> until)
        {
            int n = 0;
            while (!until() && n < max) { host.Tick(GameHost.ParseInput(keys)); n++; }
            return n;
        }

        /// <summary>
        /// Nothing here checks that the revival worked; callers assert the host themselves.
        /// </summary>
        Lizard Revive(bool malnourished = false)
        {
            StartCycle(malnourished);
            var lizard = (Lizard)Corpse(CreatureTemplate.Type.BlueLizard);
            Hold("P", 100, () => host.Host != null);
            return lizard;
        }

        /// <summary>
        /// The restore value is passed in rather than read back, and it is applied in finally, so a
        /// failing assertion inside body still leaves the option reset for the next test.
        /// </summary>
        void WithOption(string key, string value, string restore, Action body)
        {
            host.SetOption(key, value);
            try { body(); }
            finally { host.SetOption(key, restore); }
        }

        /// <summary>
        /// Counts the creature as present if either the realized update list or the abstract room's
        /// creature list holds it, so false means it is in neither.
        /// </summary>
        bool InRoom(Creature c) => Room.updateList.Contains(c) || Room.abstractRoom.creatures.Contains(c.abstractCreature);

        [Fact]
        public void HoldingPickUpOnACorpseRevivesAndPossessesIt()
        {
            StartCycle();
            var lizard = (Lizard)Corpse(CreatureTemplate.Type.BlueLizard);
            // Pins the exact revival length in ticks, so any change to revival timing shows up
            // here.
            Assert.Equal(71, Hold("P", 100, () => host.Host != null));

            Assert.Same(lizard.abstractCreature, host.Host);
            Assert.False(lizard.dead);
            Assert.True(lizard.abstractCreature.controlled && lizard.vars().revived);
            Assert.InRange(lizard.stun, 321, 330);
            Assert.Equal(0.385f, ((HealthState)lizard.State).health, 3);
            Assert.Equal(lizard.Template.meatPoints - 2, lizard.State.meatLeft);
            Assert.Same(lizard.abstractCreature, host.Game.cameras[0].followAbstractCreature);
            // After possession the player body is taken out of both room lists and no longer holds
            // the corpse.
            Assert.False(InRoom(Player));
            Assert.Null(Player.grasps[0]);
        }

        [Fact]
        public void UnrevivableCorpseStunsThePlayer_MalnourishedRevivalIsLongerAndWeaker_CentipedesCostOneMeat()
        {
            StartCycle();
            Creature snail = Corpse(CreatureTemplate.Type.Snail);
            // Holds for the same 71 ticks a lizard revival takes, with no early stop, so a snail
            // that could be revived would have been by now.
            Hold("P", 71, () => false);
            Assert.Null(host.Host);
            Assert.Equal(21, Player.stun);
            Assert.Equal(0, Player.eatMeat);
            Assert.True(snail.dead);

            // Revive starts a new cycle, so the snail and the stunned player from the first part
            // do not carry over.
            Lizard lizard = Revive(malnourished: true);
            Assert.Same(lizard.abstractCreature, host.Host);
            // Compare with a well-fed revival: stun 321 to 330 and health 0.385 in the first test.
            Assert.InRange(lizard.stun, 521, 530);
            Assert.Equal(0.18f, ((HealthState)lizard.State).health, 3);

            StartCycle();
            Creature centipede = Corpse(CreatureTemplate.Type.Centipede);
            Hold("P", 100, () => host.Host != null);
            Assert.Same(centipede.abstractCreature, host.Host);
            // A lizard revival takes two meat points; a centipede revival takes only one.
            Assert.Equal(centipede.Template.meatPoints - 1, centipede.State.meatLeft);
        }

        [Fact]
        public void ParasiteDyingInAGraspTakesOverTheHolder_AndAKilledHostPassesControlToItsKiller()
        {
            WithOption("controlOnConsumption", "true", "false", () =>
            {
                StartCycle();
                Creature vulture = Place(CreatureTemplate.Type.Vulture);
                // The vulture holds the player in its grasp 0, so the player's death below passes
                // the parasite to the holder, which then lets go.
                vulture.Grab(Player, 0, 0, Creature.Grasp.Shareability.CanNotShare, 1f, true, false);
                Player.Die();
                Assert.Same(vulture.abstractCreature, host.Host);
                Assert.Null(vulture.grasps[0]);
                // Die leaves the player body alive and the game not over while the parasite moves
                // into the holder.
                Assert.False(Player.dead || Main.IsTrueGameOver);
                Assert.False(InRoom(Player));
                Assert.Same(vulture.abstractCreature, host.Game.cameras[0].followAbstractCreature);

                // Placed at tile x 30 so it stands apart from the vulture at x 22.
                Creature killer = Place(CreatureTemplate.Type.RedLizard, 30);
                float health = ((HealthState)vulture.State).health;
                // The health drop confirms the hit from the killer's chunk was applied before the
                // vulture dies.
                vulture.Violence(killer.mainBodyChunk, null, vulture.mainBodyChunk, null, Creature.DamageType.Bite, 2f, 0f);
                Assert.True(((HealthState)vulture.State).health < health);
                vulture.Die();
                Assert.Same(killer.abstractCreature, host.Host);
                Assert.True(killer.abstractCreature.controlled);
                Assert.False(Main.isParasiteControlled(vulture));
                Assert.Same(killer.abstractCreature, host.Game.cameras[0].followAbstractCreature);
            });
        }

        [Fact]
        public void WithoutControlOnConsumptionTheKillerIsNotTakenAndDeathEndsTheGame_WithItGameOverIsSkipped()
        {
            StartCycle();
            Creature lizard = Place(CreatureTemplate.Type.GreenLizard);
            Player.SetKillTag(lizard.abstractCreature);
            // Without the option, the first Die neither kills the player nor passes control to the
            // lizard tagged as killer; only the second Die ends the game.
            Player.Die();
            Assert.False(Player.dead);
            Assert.Null(host.Host);
            Player.Die();
            Assert.True(Player.dead && Main.IsTrueGameOver);
            host.Game.GameOver(null);
            Assert.Equal(ProcessManager.ProcessID.DeathScreen, host.Game.manager.upcomingProcess);
            // Cleared by hand so the leftover DeathScreen does not make the check after the second
            // GameOver fail.
            host.Game.manager.upcomingProcess = null;

            WithOption("controlOnConsumption", "true", "false", () =>
            {
                StartCycle();
                host.Game.GameOver(null);
                Assert.Null(host.Game.manager.upcomingProcess);
            });
        }

        [Fact]
        public void HostDyingWithoutKiller_FedParasiteBurstsOut_HungryOneDiesWithIt()
        {
            Lizard lizard = Revive();
            // Four food makes this the fed case; the second Revive below adds no food and shows
            // the hungry outcome.
            Player.AddFood(4);
            lizard.Die();
            Assert.Null(host.Host);
            Assert.False(Player.dead);
            Assert.True(InRoom(Player));

            lizard = Revive();
            lizard.Die();
            Assert.Null(host.Host);
            Assert.True(Player.dead && Main.IsTrueGameOver);
        }

        [Fact]
        public void DaddyLongLegsEatingTheParasiteBecomesItsHostOnlyWhenAllowed()
        {
            StartCycle();
            var daddy = (DaddyLongLegs)Place(CreatureTemplate.Type.DaddyLongLegs);
            // An eat entry at progression 0.475 on the player's main chunk. One tick without the
            // option gives no host, and the tick inside the option does.
            daddy.eatObjects.Add(new DaddyLongLegs.EatObject { chunk = Player.mainBodyChunk, progression = 0.475f });
            host.Tick(default(Player.InputPackage));
            Assert.Null(host.Host);
            WithOption("dllCanBePossessed", "true", "false", () =>
            {
                host.Tick(default(Player.InputPackage));
                Assert.Same(daddy.abstractCreature, host.Host);
                Assert.InRange(daddy.stun, 69, 70);
                Assert.Same(daddy.abstractCreature, host.Game.cameras[0].followAbstractCreature);
                // The player body leaves the room only after one further tick.
                host.Tick(default(Player.InputPackage));
                Assert.False(InRoom(Player));
            });
        }

        [Fact]
        public void LeviathanSnappingItsJawsOnTheParasiteBecomesItsHostOnlyWhenAllowed()
        {
            StartCycle();
            var eel = (BigEel)Place(CreatureTemplate.Type.BigEel);
            eel.JawsSnap();
            Assert.Null(host.Host);
            // Without the option the snap also leaves the player's deathchances at 0.
            Assert.Equal(0, Player.vars().deathchances);
            WithOption("dllCanBePossessed", "true", "false", () =>
            {
                StartCycle();
                eel = (BigEel)Place(CreatureTemplate.Type.BigEel);
                Room.RemoveObject(Player);
                Room.AddObject(Player); // the parasite comes into the room after the leviathan
                eel.JawsSnap();
                Assert.Same(eel.abstractCreature, host.Host);
                Assert.Same(eel.abstractCreature, host.Game.cameras[0].followAbstractCreature);
                Assert.False(InRoom(Player));
            });
        }

        [Fact]
        public void ParasiteStaysOutOfTheRoomFollowsItsHost_AndAFallenHostComesBackThroughAShortcut()
        {
            Lizard lizard = Revive();
            // After one tick the parasite has no room, yet its body chunk and abstract position
            // copy the host's.
            lizard.mainBodyChunk.HardSetPosition(new Vector2(610f, 90f));
            host.Tick(default(Player.InputPackage));
            Assert.Null(Player.room);
            Assert.False(InRoom(Player));
            Assert.Equal(new Vector2(610f, 90f), Player.mainBodyChunk.pos);
            Assert.Equal(lizard.abstractCreature.pos, host.Player1.pos);

            var entrance = new IntVector2(5, 3);
            // Replaces the room's shortcuts with one normal shortcut whose entrance, exit and
            // whole path are the single tile (5, 3).
            Room.shortcuts = new[] { new ShortcutData(Room, ShortcutData.Type.Normal, -1, entrance, entrance, new[] { entrance }) };
            // Every lizard chunk is moved far below the room, with restrictInRoomRange 500 on each
            // chunk. One tick later the lizard is at the middle of the shortcut tile and is still
            // the host.
            foreach (BodyChunk chunk in lizard.bodyChunks) { chunk.restrictInRoomRange = 500f; chunk.HardSetPosition(new Vector2(600f, -900f)); }
            host.Tick(default(Player.InputPackage));
            Assert.Equal(Room.MiddleOfTile(entrance), lizard.mainBodyChunk.pos);
            Assert.Same(lizard.abstractCreature, host.Host);
        }

        [Fact]
        public void FedParasiteHoldingJumpMapAndPickUpBurstsOutAndKillsTheHost()
        {
            Lizard lizard = Revive();
            Player.AddFood(4);
            // Pins the fed burst at 241 ticks of holding jump, pick-up and map together.
            Assert.Equal(241, Hold("J P M", 400, () => host.Host == null));
            Assert.True(lizard.dead);
            Assert.True(InRoom(Player));
            Assert.False(Player.dead);
            Assert.Equal(60, Player.stun);
            Assert.Equal(lizard.mainBodyChunk.pos, Player.mainBodyChunk.pos);
            // A fed burst leaves five BurstNerves objects in the room, stuns the player for 60
            // ticks at the host's position and gives the camera back to the player.
            Assert.Equal(5, Room.updateList.Count(o => o is BurstNerves));
            Assert.Same(host.Player1, host.Game.cameras[0].followAbstractCreature);
        }

        [Fact]
        public void WithTheBloodPluginTheBurstSpraysTheHostsBloodInsteadOfSparks()
        {
            // Runs the burst with the "blood" mod on. It expects between 20 and 400 blood
            // particles typed and colored as the blue lizard, and no sparks at all.
            GameFixture.WithMods(host, () =>
            {
                Revive();
                Player.AddFood(4);
                Hold("J P M", 400, () => host.Host == null);
                Assert.InRange(Room.updateList.OfType<BloodParticle>().Count(b => b.creatureType == "BlueLizard" && b.color == BloodMod.creatureColors["BlueLizard"]), 20, 400);
                Assert.DoesNotContain(Room.updateList, o => o is Spark);
            }, "blood");
        }

        [Fact]
        public void HungryBurstTakesLongerAndLeavesTheHostStunnedAndAware_CreatureLockRefusesIt()
        {
            Lizard lizard = Revive();
            // A hungry burst takes 321 ticks against 241 when fed, and it leaves the host alive,
            // stunned and aware of the parasite.
            Assert.Equal(321, Hold("J P M", 400, () => host.Host == null));
            Assert.False(lizard.dead);
            Assert.InRange(lizard.stun, 200, 240);
            Assert.True(lizard.vars().knowsAboutParasite);
            Assert.True(InRoom(Player));

            lizard = Revive();
            WithOption("creatureLock", "BlueLizard", "", () =>
            {
                Player.AddFood(4);
                // The condition never holds, so all 300 ticks are held; with the lock on that type
                // the host stays the same and its burst time never starts.
                Hold("J P M", 300, () => false);
                Assert.Same(lizard.abstractCreature, host.Host);
                Assert.Equal(0, lizard.vars().bursttime);
            });
        }
    }
}
