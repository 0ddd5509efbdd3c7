/*
 * Tests for the parasite plug-in that drive one shared game host tick by tick with key strings, so
 * the player steers a creature it has taken over, then check that creature's state. AsHost sets
 * the creatureLock option, starts a story and hands the possessed creature to the test body. Place
 * and AddShortcut then add creatures or a shortcut to the first room. Because every test in the
 * "game" collection reuses the same host, each option a test sets is put back in a finally block
 * so that later tests start from the defaults.
 */
using System;
using Example;
using QuasaRen;
using RWCustom;
using UnityEngine;
using Xunit;

namespace QuasaRen.Tests
{
    /// <summary>Steering Miros birds, leviathans, deer, tentacle plants, pole mimics, stowaway bugs, spiders, drop bugs and egg bugs, and what any host does: breathing air, carrying a slugcat, climbing a vine, breaking a spear.</summary>
    [Collection("game")]
    public class SpecialCreatureControlTests
    {
        /// <summary>
        /// Shared with every other test in the "game" collection, so world, rooms and options set
        /// here outlive a single test unless reset.
        /// </summary>
        readonly GameHost host;

        /// <summary>
        /// xUnit injects the collection fixture, so all tests here talk to the same running game.
        /// </summary>
        public SpecialCreatureControlTests(GameFixture fixture) { host = fixture.Host; }

        /// <summary>
        /// Every test works in the first abstract room's realized room; the story is started so
        /// that the host creature is in it.
        /// </summary>
        Room Room => host.Game.world.abstractRooms[0].realizedRoom;

        /// <summary>
        /// Each call to host.Tick advances the game by one frame with the keys parsed from the
        /// string; an empty string is a frame with no input held.
        /// </summary>
        void Tick(string keys, int times = 1)
        {
            for (int i = 0; i < times; i++) host.Tick(GameHost.ParseInput(keys));
        }

        /// <summary>Starts a story with the creature lock on that type (the plug-in puts the parasite into a new one) and runs the body with the host.</summary>
        void AsHost<T>(CreatureTemplate.Type type, Action<T> body) where T : Creature
        {
            // The lock has to be set before StartStory, because the creature the parasite enters
            // is chosen when the story begins.
            host.SetOption("creatureLock", type.value);
            try
            {
                host.StartStory();
                // One tick with no input lets the takeover happen, so host.Host has a realized
                // creature before the body runs.
                Tick("");
                // Fails the test if the possessed creature is not a T, instead of passing a null
                // or wrong type on to the body.
                body(Assert.IsAssignableFrom<T>(host.Host.realizedCreature));
            }
            finally
            {
                // Clearing the lock even after a failed assertion keeps the next test on the
                // shared host from starting inside this creature type.
                host.SetOption("creatureLock", "");
            }
        }

        /// <summary>Puts a new creature of that type into the room at a point, dead if asked.</summary>
        T Place<T>(CreatureTemplate.Type type, Vector2 pos, bool dead = false) where T : Creature
        {
            // The abstract creature is created at the world coordinate of the tile under pos, with
            // a fresh ID from the game.
            var abstractCreature = new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(type), null, Room.GetWorldCoordinate(pos), host.Game.GetNewID());
            Room.abstractRoom.AddEntity(abstractCreature);
            // The creature must be added to the room's entities before RealizeInRoom, so that it
            // realizes into this room.
            abstractCreature.RealizeInRoom();
            T creature = (T)abstractCreature.realizedCreature;
            // Realizing places the body at the tile coordinate, so every chunk is hard-set to the
            // exact point the test asked for, with no velocity carried over.
            foreach (BodyChunk chunk in creature.bodyChunks) chunk.HardSetPosition(pos);
            // Killing it after realizing leaves a corpse lying at pos, which is what the grab and
            // swallow tests need.
            if (dead) creature.Die();
            return creature;
        }

        /// <summary>A normal shortcut at that tile whose only open side is the given direction.</summary>
        void AddShortcut(IntVector2 tile, IntVector2 open)
        {
            // Three of the four neighbours turn solid, so a creature can only reach the shortcut
            // from the open side.
            foreach (IntVector2 d in Custom.fourDirections)
                if (d != open) Room.GetTile(tile + d).Terrain = Room.Tile.TerrainType.Solid;
            Room.GetTile(tile).shortCut = 1;
            // Replaces the room's whole shortcut list, so this is the only shortcut the room
            // reports from here on.
            Room.shortcuts = new[] { new ShortcutData(Room, ShortcutData.Type.Normal, -1, tile, tile, new[] { tile }) };
        }

        [Fact]
        public void MirosBirdAimsItsHeadSnapsUpACorpseAndDropsItOnThrow()
        {
            AsHost<MirosBird>(CreatureTemplate.Type.MirosBird, bird =>
            {
                // Three ticks of R build up a rightward head velocity to compare against.
                Tick("R", 3);
                float right = bird.Head.vel.x;
                Assert.True(right > 0f);
                Tick("L");
                Assert.True(bird.Head.vel.x < right);

                // The dead fly sits 15 units to the right of the head, inside the reach of the
                // snap that P triggers.
                Creature corpse = Place<Creature>(CreatureTemplate.Type.Fly, bird.Head.pos + new Vector2(15f, 0f), dead: true);
                Tick("P");
                Assert.Same(corpse, bird.grasps[0].grabbed);
                Tick("");
                // Dropping the grasps by direct call does not free the corpse while the host holds
                // it; only the throw input on the next tick lets go, and it frees the corpse from
                // both sides.
                bird.LoseAllGrasps();
                Assert.Same(corpse, bird.grasps[0]?.grabbed);
                Tick("T");
                Assert.Null(bird.grasps[0]);
                Assert.Empty(corpse.grabbedBy);

                // The neck's retract factor follows the gait: with the legs running it is 0.8, and
                // with them standing it falls back to 0.5.
                foreach (MirosBird.BirdLeg leg in bird.legs) leg.runMode = 1f; // running, as its gait would set
                Tick("R");
                Assert.Equal(0.8f, bird.neck.retractFac);
                foreach (MirosBird.BirdLeg leg in bird.legs) leg.runMode = 0f;
                Tick("R");
                Assert.Equal(0.5f, bird.neck.retractFac);
            });
        }

        [Fact]
        public void MirosBirdBitesALizardThatOutlastsTheBiteWithoutHoldingIt()
        {
            AsHost<MirosBird>(CreatureTemplate.Type.MirosBird, bird =>
            {
                // A live green lizard is placed at the same bite range as the corpse in the test
                // above.
                Lizard lizard = Place<Lizard>(CreatureTemplate.Type.GreenLizard, bird.Head.pos + new Vector2(15f, 0f));
                // One quiet tick comes between placing the lizard and pressing P.
                Tick("");
                Tick("P");
                // The bite hurts without killing: health ends strictly between 0.01 and 0.99, and
                // the bird keeps no grasp on a living lizard that survives it.
                Assert.InRange(((HealthState)lizard.State).health, 0.01f, 0.99f);
                Assert.False(lizard.dead);
                Assert.Null(bird.grasps[0]);
            });
        }

        [Fact]
        public void MirosBirdPushesIntoAShortcutOnlyWithRoomTransitionsOn()
        {
            AsHost<MirosBird>(CreatureTemplate.Type.MirosBird, bird =>
            {
                // The shortcut tile is one tile left of the bird's body and opens to the right, so
                // it faces the bird.
                IntVector2 tile = Room.GetTilePosition(bird.mainBodyChunk.pos) + new IntVector2(-1, 0);
                AddShortcut(tile, new IntVector2(1, 0));
                // Sixty idle ticks let the bird settle before it is steered.
                Tick("", 60);
                Tick("L", 2);
                // With mirosBirdRoomTransition off, pushing toward the shortcut does nothing.
                Assert.Null(bird.enteringShortCut);
                try
                {
                    host.SetOption("mirosBirdRoomTransition", "true");
                    // Even with the option on, steering away from the shortcut does not enter it;
                    // only pushing left into it sets enteringShortCut to that tile.
                    Tick("R");
                    Assert.Null(bird.enteringShortCut);
                    Tick("L");
                    Assert.Equal(tile, bird.enteringShortCut);
                }
                finally
                {
                    host.SetOption("mirosBirdRoomTransition", "false");
                }
            });
        }

        [Fact]
        public void MirosBirdPastTheBorderOfARoomItsRegionAllowsLeavesIt()
        {
            AsHost<MirosBird>(CreatureTemplate.Type.MirosBird, bird =>
            {
                AbstractRoom room = Room.abstractRoom;
                // A second room is built that has the same size and world, and it is wired as this
                // room's only connection.
                var next = new AbstractRoom("EX_B01", new[] { room.index }, room.index + 1, -1, -1, -1) { size = room.size, world = room.world };
                room.world.abstractRooms = new[] { room, next };
                room.connections = new[] { next.index };
                // The room gets an exit node to the new room and a side exit; the side exit is the
                // kind of border this test expects the bird to leave through.
                room.nodes = new[] { new AbstractRoomNode(AbstractRoomNode.Type.Exit, next.index, 1), new AbstractRoomNode(AbstractRoomNode.Type.SideExit, -1, 10) };
                Tick("", 40);
                // x = -40 puts the bird well past the room's left edge, so the next leftward input
                // counts as crossing the border.
                bird.abstractCreature.pos = new WorldCoordinate(room.index, -40, 5, -1);
                Tick("L");
                Assert.DoesNotContain(bird.abstractCreature, room.entities);
                // Leaving this way is recorded as the creature taking flight, and the bird is
                // taken out of the room's entity list.
                Assert.True(bird.vars().creatureTookFlight);
            });
        }

        [Fact]
        public void MirosBirdSnappingAtABeamHangsFromItUntilThrow()
        {
            AsHost<MirosBird>(CreatureTemplate.Type.MirosBird, bird =>
            {
                // Before anything is grabbed, pushing up leaves the body's chunk 1 with no
                // vertical velocity.
                Tick("U");
                Assert.Equal(0f, bird.bodyChunks[1].vel.y);
                // Marking the head's tile as a vertical beam gives the snap something in the
                // terrain to bite.
                Room.GetTile(bird.Head.pos).verticalBeam = true;
                Tick("P");
                // The stored grab point is the middle of the beam tile, not the head's exact
                // position.
                Assert.Equal(Room.MiddleOfTile(bird.Head.pos), bird.vars().mirosbirdGrabbedTerrain);
                Tick("U");
                // While it hangs, pushing up lifts chunk 1 at 0.45 per tick and sets jawSlamPause
                // to 5.
                Assert.Equal(0.45f, bird.bodyChunks[1].vel.y, 3);
                Assert.Equal(5, bird.jawSlamPause);
                Tick("T");
                Assert.Null(bird.vars().mirosbirdGrabbedTerrain);
            });
        }

        [Fact]
        public void LeviathanSwallowsWhatItsJawsHoldAndLeavesThroughTheSea()
        {
            AsHost<BigEel>(CreatureTemplate.Type.BigEel, eel =>
            {
                // A spider and a jet fish are placed dead inside the jaws so that a single snap
                // catches both.
                Creature small = Place<Creature>(CreatureTemplate.Type.Spider, eel.mainBodyChunk.pos, dead: true);
                Creature prey = Place<Creature>(CreatureTemplate.Type.JetFish, eel.mainBodyChunk.pos, dead: true);
                eel.JawsSnap();
                eel.Swallow();
                Assert.True(small.slatedForDeletetion && prey.slatedForDeletetion);
                // The spider keeps its full meat points while the jet fish is eaten down to 0;
                // eating food is flagged only because something had meat left.
                Assert.Equal((small.Template.meatPoints, 0), (small.State.meatLeft, prey.State.meatLeft));
                Assert.True(small.State.meatLeft > 0 && eel.vars().ateFood);

                AbstractRoom first = Room.abstractRoom;
                // Both rooms get an exit to each other plus a sea exit node, so leaving through
                // the sea has somewhere to go.
                var second = new AbstractRoom("EX_A02", new[] { first.index }, first.index + 1, -1, -1, -1) { world = host.Game.world };
                first.connections = new[] { second.index };
                foreach (AbstractRoom r in new[] { first, second })
                    r.nodes = new[] { new AbstractRoomNode(AbstractRoomNode.Type.Exit, r == first ? second.index : first.index, 1), new AbstractRoomNode(AbstractRoomNode.Type.SeaExit, -1, 5) };
                host.Game.world.abstractRooms = new[] { first, second };
                // x = -90 puts the leviathan far past the left edge of the room.
                eel.abstractCreature.pos = new WorldCoordinate(Room.abstractRoom.index, -90, 13, -1);
                // Forty ticks of steering to the right, away from the edge, keep it in the room;
                // the first tick steering left takes it out through the sea exit.
                Tick("R", 40);
                Assert.Same(Room, eel.room);
                Tick("L");
                Assert.Null(eel.room);
                Assert.DoesNotContain(eel.abstractCreature, Room.abstractRoom.creatures);
                Assert.Equal(AbstractRoomNode.Type.SeaExit, eel.vars().creatureFlightType);
            });
        }

        [Fact]
        public void DeerWalksWhereSteeredRoarsOnThrowAndTakesPupsOntoItsAntlers()
        {
            AsHost<Deer>(CreatureTemplate.Type.Deer, deer =>
            {
                Tick("R", 2);
                // Two ticks of R give a moveDirection of +1 on x and make the deer face right; L
                // mirrors both to -1.
                Assert.Equal(1f, deer.moveDirection.x, 3);
                Assert.Equal(1f, deer.flipDir);
                Tick("L", 2);
                Assert.Equal(-1f, deer.moveDirection.x, 3);
                Assert.Equal(-1f, deer.flipDir);
                Tick("T");
                // The throw input starts a roar: the counter reads 119 after its first tick, and
                // the AI keeps its eyes closed for 120.
                Assert.Equal(119, deer.controlledRoarCounter);
                Assert.Equal(120, deer.AI.closeEyesCounter);
                Tick("R");
                // The first tick back on R still reports the previous direction, -1, as
                // lastControlX.
                Assert.Equal(-1f, deer.lastControlX);

                // A slugcat pup and a second, wild deer are both placed at this deer's antlers.
                Player pup = Place<Player>(MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.SlugNPC, deer.antlers.pos);
                Deer wild = Place<Deer>(CreatureTemplate.Type.Deer, deer.antlers.pos);
                Tick("", 2);
                // After two ticks only the host deer has taken the pup onto its antlers; the wild
                // deer has none.
                Assert.Single(deer.playersInAntlers, p => p.player == pup);
                Assert.Empty(wild.playersInAntlers);
            });
        }

        [Fact]
        public void TentaclePlantAimsAndChargesWithPickUpLetsGoWithoutItAndRetractsOnJump()
        {
            AsHost<TentaclePlant>(CreatureTemplate.Type.TentaclePlant, plant =>
            {
                // The plant's handler runs before the creature update that reads this tick's input, so it acts on the last tick's.
                Tick("R P", 2);
                // With the one-tick lag, two ticks of R P give an attack direction to the right
                // and attack at 0.5.
                Assert.Equal(new Vector2(1f, 0f), plant.attackDir);
                Assert.Equal(0.5f, plant.attack, 4);
                Tick("U P");
                // Each tick that keeps charging adds 0.015111111 to attack; the U P tick adds the
                // one charged on the first empty tick as well.
                Assert.Equal(0.5f + 0.015111111f, plant.attack, 4);
                Tick("");
                Assert.Equal(new Vector2(0f, 1f), plant.attackDir);
                Tick("");
                // Trace: 0.5 plus two charged ticks is 0.5302, then one tick with no pick-up input
                // drains 1/180, so attack ends at about 0.5247.
                Assert.Equal(0.5f + 2 * 0.015111111f - 1f / 180f, plant.attack, 4);

                Creature prey = Place<Creature>(CreatureTemplate.Type.Fly, plant.mainBodyChunk.pos);
                Tick("P");
                // The fly is grabbed by direct call, so the test can check that holding P keeps
                // the grasp and that two ticks without it let go.
                plant.Grab(prey, 0, 0, Creature.Grasp.Shareability.CanNotShare, 1f, true, false);
                Tick("P");
                Assert.Same(prey, plant.grasps[0]?.grabbed);
                Tick("", 2);
                Assert.Null(plant.grasps[0]);

                plant.extended = 1f;
                // Four ticks of J retract the tentacle only three times because of the one-tick
                // lag: 1 - 3/60 = 0.95.
                Tick("J", 4);
                Assert.Equal(1f - 3f / 60f, plant.extended, 4);
            });
        }

        [Fact]
        public void PoleMimicHuntsWhereSteeredSettlesOnJumpAndRetractsIntoItsShortcutOnThrow()
        {
            AsHost<PoleMimic>(CreatureTemplate.Type.PoleMimic, mimic =>
            {
                Tick("R");
                // A single R tick starts a hunt: huntCounter reads 119 and the mimic starts
                // waking.
                Assert.Equal(119, mimic.huntCounter);
                Assert.True(mimic.wantToWakeUp);
                Assert.Equal(1, mimic.wakeUpCounter);
                Assert.True(mimic.huntChunk.pos.x > mimic.bodyChunks[1].pos.x);
                // The tentacle's grab target follows the hunt chunk, which is to the right of body
                // chunk 1 while steering right and to the left after L.
                Assert.Equal(mimic.huntChunk.pos, mimic.tentacle.floatGrabDest);
                Tick("L", 2);
                Assert.True(mimic.huntChunk.pos.x < mimic.bodyChunks[1].pos.x);
                Tick("J");
                // J ends the hunt and stops waking; on the next tick the grab target is back at
                // the tip.
                Assert.Null(mimic.huntChunk);
                Assert.Equal(0, mimic.wakeUpCounter);
                Tick("");
                Assert.Equal(mimic.tipPos, mimic.tentacle.floatGrabDest);

                // A shortcut position is set directly, and extended is one retract step (1/60)
                // from zero.
                mimic.shortCutPos = new IntVector2(61, 12);
                mimic.extended = 1f / 60f;
                // Two ticks of T, one of them lost to the lag, are enough to retract fully; the
                // mimic then enters its shortcut and stays in the den for 60.
                Tick("T", 2);
                Assert.Equal(0f, mimic.extended);
                Assert.Equal(mimic.shortCutPos, mimic.enteringShortCut);
                Assert.Equal(60, mimic.abstractCreature.remainInDenCounter);
            });
        }

        [Fact]
        public void StowawayBugAttacksOnJumpAndHidesWhilePickUpIsHeld()
        {
            AsHost<MoreSlugcats.StowawayBug>(DLCSharedEnums.CreatureTemplateType.StowawayBug, bug =>
            {
                Tick("J");
                // J switches the AI to Attacking, opens the maw and marks it active this cycle;
                // the attack lasts only while J is held.
                Assert.Equal(MoreSlugcats.StowawayBugAI.Behavior.Attacking, bug.AI.behavior);
                Assert.True(bug.mawOpen);
                Assert.True(bug.AI.activeThisCycle);
                Tick("");
                Assert.Equal(MoreSlugcats.StowawayBugAI.Behavior.Idle, bug.AI.behavior);
                Assert.False(bug.mawOpen);
                // Thirty ticks of holding P are not enough to hide; the 31st switches to Hidden.
                Tick("P", 30);
                Assert.Equal(MoreSlugcats.StowawayBugAI.Behavior.Idle, bug.AI.behavior);
                Tick("P");
                Assert.Equal(MoreSlugcats.StowawayBugAI.Behavior.Hidden, bug.AI.behavior);
                // On its first hidden tick the tentacles are 0.09 withdrawn and sleepScale is
                // 0.01.
                Assert.Equal(0.09f, bug.tentaclesWithdrawn, 4);
                Assert.Equal(0.01f, bug.sleepScale, 4);
            });
        }

        [Fact]
        public void SpiderSwarmIsSteeredByItsFirstSpiderIntoAShortcutTogetherAndHuntsWithPickUp()
        {
            AsHost<Spider>(CreatureTemplate.Type.Spider, first =>
            {
                // The second spider is placed 60 units below the host and the third 60 below that
                // one; the swarm lists it first, so it leads.
                Spider leader = Place<Spider>(CreatureTemplate.Type.Spider, first.mainBodyChunk.pos + new Vector2(0f, -60f));
                Spider tail = Place<Spider>(CreatureTemplate.Type.Spider, leader.mainBodyChunk.pos + new Vector2(0f, -60f));
                // The fly is out of reach of the attach check until P starts a hunt.
                Creature fly = Place<Creature>(CreatureTemplate.Type.Fly, leader.mainBodyChunk.pos + new Vector2(100f, 0f)); // farther than its own spiders
                var swarm = new Spider.SpiderCentipede();
                swarm.body.AddRange(new[] { leader, first, tail });
                swarm.spiders.AddRange(swarm.body);
                foreach (Spider spider in swarm.spiders) spider.centipede = swarm;

                Tick("R", 2);
                // Joining the swarm moves the parasite into its leading spider.
                Assert.Same(leader.abstractCreature, host.Host);
                WorldCoordinate at = Room.GetWorldCoordinate(leader.mainBodyChunk.pos);
                Assert.Equal(MovementConnection.MovementType.Standard, leader.followingConnection.type);
                // Steering right gives the leader a standard move 20 tiles to the right, and
                // without P it neither attaches nor picks prey.
                Assert.Equal(at.x + 20, leader.followingConnection.destinationCoord.x);
                Assert.False(leader.TryToAttatch());
                Assert.Null(swarm.prey);
                Tick("");
                // A tick with no input clears the leader's connection to its default.
                Assert.Equal(default(MovementConnection), leader.followingConnection);
                Tick("P");
                leader.TryToAttatch();
                Assert.Same(fly, swarm.prey);

                // The shortcut is one tile left of the leader's tile and opens to the right, so
                // steering left reaches it.
                IntVector2 hole = at.Tile + new IntVector2(-1, 0);
                AddShortcut(hole, new IntVector2(1, 0));
                Tick("L");
                // Every spider in the swarm enters the same shortcut, not just the leader.
                Assert.All(swarm.spiders, spider => Assert.Equal(hole, spider.enteringShortCut));
            });
        }

        [Fact]
        public void DropBugDropsWhatItHoldsOnThrow()
        {
            AsHost<DropBug>(CreatureTemplate.Type.DropBug, bug =>
            {
                Creature prey = Place<Creature>(CreatureTemplate.Type.Fly, bug.mainBodyChunk.pos, dead: true);
                // The dead fly is grabbed by direct call; R keeps the grip, and only T releases
                // it.
                bug.Grab(prey, 0, 0, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 1f, true, false);
                Tick("R");
                Assert.Same(prey, bug.grasps[0]?.grabbed);
                Tick("T");
                Assert.Null(bug.grasps[0]);
                // The throw frees the fly on both sides: the bug's grasp is empty, and nothing is
                // left in the fly's grabbedBy.
                Assert.Empty(prey.grabbedBy);
            });
        }

        [Fact]
        public void EggBugShowsNoEggsOnceRevived()
        {
            // No creature lock here: the story starts with the player in control, and the parasite
            // reaches the egg bug through the player's grasp.
            host.StartStory(cycle: 1);
            Tick("");
            var player = (Player)host.Player1.realizedCreature;
            EggBug bug = Place<EggBug>(CreatureTemplate.Type.EggBug, player.mainBodyChunk.pos, dead: true);
            var graphics = (EggBugGraphics)bug.graphicsModule;
            // A dead egg bug still shows its eggs before the takeover.
            Assert.True(graphics.ShowEggs);
            player.Grab(bug, 0, 0, Creature.Grasp.Shareability.CanNotShare, 0.5f, false, true);
            // P is held for at most 100 ticks, stopping as soon as host.Host is set, so the test
            // does not depend on exactly how long the takeover takes.
            for (int i = 0; i < 100 && host.Host == null; i++) Tick("P");
            Assert.Same(bug.abstractCreature, host.Host);
            // The same graphics module stops showing eggs once the bug is revived as a host.
            Assert.False(graphics.ShowEggs);
        }

        [Fact]
        public void AirBreatherHostRefillsItsLungsInAirAndDrainsThemUnderWater()
        {
            AsHost<Lizard>(CreatureTemplate.Type.CyanLizard, lizard =>
            {
                // One breath is a single lung's worth per tick: 1 divided by the template's
                // lungCapacity.
                float breath = 1f / lizard.Template.lungCapacity;
                // The tick count is enough to gain 0.35 of air at 1.25 breaths per tick, plus one
                // extra tick, so the lungs reach the 1.35 asserted next.
                Tick("R", (int)(0.35f / (1.25f * breath)) + 1);
                Assert.Equal(1.35f, lizard.lungs);
                // Fully submerging the main chunk in a room with water makes the lungs drain by
                // one breath per tick.
                Room.water = true;
                lizard.mainBodyChunk.submersion = 1f;
                Tick("R", 2);
                Assert.Equal(1.35f - 2f * breath, lizard.lungs, 4);
                lizard.mainBodyChunk.submersion = 0f;
                Tick("R");
                // Trace: 1.35 - 2 breaths after the two ticks under water, then 1.25 breaths back
                // in air, leaves 1.35 - 0.75 breaths.
                Assert.Equal(1.35f - 0.75f * breath, lizard.lungs, 4);
                Assert.False(lizard.dead);
            });
        }

        [Fact]
        public void HostPutsAHeldSlugcatOnItsBackAndLetsItOffAfterHoldingPickUp()
        {
            AsHost<Lizard>(CreatureTemplate.Type.CyanLizard, lizard =>
            {
                lizard.bodyChunks[1].HardSetPosition(lizard.mainBodyChunk.pos - new Vector2(25f, 0f)); // the body's pose is the game's physics: it faces right,
                lizard.bodyChunks[2].HardSetPosition(lizard.mainBodyChunk.pos - new Vector2(50f, 0f)); // so a rider sitting up on its back is out of its jaws' reach
                Player pup = Place<Player>(MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.SlugNPC, lizard.mainBodyChunk.pos);
                lizard.Grab(pup, 0, 0, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 1f, true, false);
                // Sixty ticks of holding P do not yet move the pup onto the back; the 61st does,
                // and it also lets go of the jaw grasp.
                Tick("P", 60);
                Assert.Null(lizard.vars().carrying[0]);
                Tick("P");
                Assert.Same(pup, lizard.vars().carrying[0]);
                Assert.Same(lizard.abstractCreature, pup.vars().carrier);
                Assert.Null(lizard.grasps[0]);
                Tick("");
                // On the next tick the rider's chunk 1 sits 7 units above the host's body chunk 1.
                Assert.Equal(lizard.bodyChunks[1].pos + new Vector2(0f, 7f), pup.bodyChunks[1].pos);
                // The pup's head chunk is stood up 17 units above its lower chunk, as it would be
                // when sitting upright.
                pup.bodyChunks[0].HardSetPosition(pup.bodyChunks[1].pos + new Vector2(0f, 17f));
                // Getting off takes the same hold: 60 ticks keep the rider, and the 61st frees it
                // on both sides.
                Tick("P", 60);
                Assert.Same(pup, lizard.vars().carrying[0]);
                Tick("P");
                Assert.Null(lizard.vars().carrying[0]);
                Assert.Null(pup.vars().carrier);
            });
        }

        [Fact]
        public void HostClimbsAVineItReachesUpForAndLetsGoOnJump()
        {
            AsHost<Lizard>(CreatureTemplate.Type.CyanLizard, lizard =>
            {
                Vector2 at = lizard.mainBodyChunk.pos;
                Room.climbableVines = new ClimbableVinesSystem(Room);
                // A vertical vine runs 100 units below and 100 units above the lizard, so the
                // lizard starts halfway along it.
                Room.climbableVines.vines.Add(new MoreSlugcats.ClimbableVine(new[] { at - new Vector2(0f, 100f), at + new Vector2(0f, 100f) }, 3f));
                Tick("R");
                // Steering sideways does not take hold of the vine; only steering up does.
                Assert.False(lizard.vars().vineGrabbing);
                Tick("U");
                Assert.True(lizard.vars().vineGrabbing);
                Tick("U", 4);
                // Trace: five ticks of U, each moving 1.5 units along the 200-unit vine, give 0.5
                // + 5 * 1.5 / 200 = 0.5375.
                Assert.Equal(0.5f + 5 * 1.5f / 200f, lizard.vars().vinePos.floatPos, 4);
                Tick("J");
                Assert.False(lizard.vars().vineGrabbing);
            });
        }

        [Fact]
        public void HostBreaksAHeldSpearAfterHoldingPickUpUnbroken()
        {
            AsHost<Lizard>(CreatureTemplate.Type.CyanLizard, lizard =>
            {
                // A plain spear is realized at the lizard's position and put in its jaws by direct
                // call.
                var abstractSpear = new AbstractSpear(host.Game.world, null, lizard.abstractCreature.pos, host.Game.GetNewID(), false, false);
                Room.abstractRoom.AddEntity(abstractSpear);
                abstractSpear.RealizeInRoom();
                Spear spear = (Spear)abstractSpear.realizedObject;
                lizard.Grab(spear, 0, 0, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 1f, true, false);
                // The lizard's handler reads the last tick's input.
                Tick("P", 21);
                // The empty tick breaks the first hold of 21 ticks; the spear only breaks after a
                // fresh hold that is not cut off.
                Tick("");
                Tick("P", 31);
                // After 31 ticks of the new hold the spear is still whole; the 32nd breaks it.
                Assert.Same(spear, lizard.grasps[0]?.grabbed);
                Tick("P");
                Assert.Null(lizard.grasps[0]);
                Assert.True(spear.slatedForDeletetion);
                // The broken spear is removed and two spear fragments appear in the room's update
                // list.
                Assert.Equal(2, Room.updateList.FindAll(o => o is ExplosiveSpear.SpearFragment).Count);
            });
        }
    }
}
