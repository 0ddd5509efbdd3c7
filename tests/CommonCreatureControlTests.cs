/*
 * Tests that steer a controlled lizard, vulture, scavenger, centipede or daddy-long-legs through
 * the shared GameHost and then check its animation, velocity, grasps and module state. Each string
 * given to Tick is parsed into one tick of input. Set changes an option but first records the
 * value the options menu held, and Dispose writes those values back, because every test in the
 * "game" collection shares one fixture host. Start sets the creature lock and starts a story so
 * the parasite ends up steering a creature of that type. Possess does the same takeover by hand,
 * for a creature built and tuned beforehand. Many tests also spawn a free creature of the same
 * kind and check that it keeps the game's defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using Hailstorm;
using Menu.Remix.MixedUI;
using QuasaRen;
using RWCustom;
using UnityEngine;
using Xunit;

namespace QuasaRen.Tests
{
    /// <summary>Steering lizards, vultures, scavengers, centipedes and daddy-long-legs.</summary>
    [Collection("game")]
    public class CommonCreatureControlTests : IDisposable
    {
        readonly GameHost host;
        /// <summary>
        /// Maps each option key this test changed to the value it had before the first change;
        /// Dispose restores from it.
        /// </summary>
        readonly Dictionary<string, string> restore = new Dictionary<string, string>();

        public CommonCreatureControlTests(GameFixture fixture) { host = fixture.Host; }

        /// <summary>
        /// xUnit calls this after each test, because the class is IDisposable, so options changed
        /// by loops or failed asserts still go back.
        /// </summary>
        public void Dispose()
        {
            foreach (var option in restore) host.SetOption(option.Key, option.Value);
        }

        void Set(string key, object value)
        {
            // Only the first Set of a key records its original value, so a test that sets a key
            // twice (false, then true) still restores what was there before the test. The value
            // comes from the UIconfig whose cfgEntry key matches, searched across all tabs; First
            // throws if no item has that key.
            if (!restore.ContainsKey(key))
                restore[key] = host.Options.Tabs.SelectMany(t => t.items).OfType<UIconfig>().First(c => c.cfgEntry.key == key).value;
            // The value is passed as its ToString form, so booleans arrive as "True" or "False".
            host.SetOption(key, value.ToString());
        }

        void Tick(params string[] lines)
        {
            // One tick per string, in order: Tick("J", "") presses jump for one tick and releases
            // it on the next.
            foreach (string line in lines) host.Tick(GameHost.ParseInput(line));
        }

        /// <summary>
        /// Feeds the same input for the given number of ticks; a count of zero runs no tick.
        /// </summary>
        void Hold(string line, int ticks) => Tick(Enumerable.Repeat(line, ticks).ToArray());

        /// <summary>
        /// The realized first abstract room, where the story starts and where the helpers below
        /// place everything.
        /// </summary>
        Room Room => host.Game.world.abstractRooms[0].realizedRoom;

        /// <summary>A story whose parasite the plug-in puts into a new creature of the locked type, steered for a tick.</summary>
        T Start<T>(string type) where T : Creature
        {
            // Each call overwrites the lock, so a test can call Start twice with different kinds
            // (as the Miros case does).
            Set("creatureLock", type);
            host.StartStory();
            // Two idle ticks pass before the host is read; the cast on the next line throws if the
            // parasite is not steering a T.
            Tick("", "");
            return (T)host.Host.realizedCreature;
        }

        /// <summary>
        /// Builds an unrealized abstract creature at the world coordinate of pos with a fresh ID;
        /// it is not yet in any room.
        /// </summary>
        AbstractCreature New(CreatureTemplate.Type type, Vector2 pos) =>
            new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(type), null, Room.GetWorldCoordinate(pos), host.Game.GetNewID());

        /// <summary>
        /// Adds the object to the room and realizes it, then hard-sets every body chunk to pos, so
        /// multi-chunk creatures start stacked on one point instead of wherever realization put
        /// them.
        /// </summary>
        PhysicalObject Place(AbstractPhysicalObject obj, Vector2 pos)
        {
            Room.abstractRoom.AddEntity(obj);
            obj.RealizeInRoom();
            foreach (BodyChunk chunk in obj.realizedObject.bodyChunks) chunk.HardSetPosition(pos);
            return obj.realizedObject;
        }

        /// <summary>
        /// The cast means Spawn is only for creature types; objects go through Item.
        /// </summary>
        Creature Spawn(CreatureTemplate.Type type, Vector2 pos) => (Creature)Place(New(type, pos), pos);

        PhysicalObject Item(AbstractPhysicalObject.AbstractObjectType type, Vector2 pos) =>
            Place(new AbstractPhysicalObject(host.Game.world, type, null, Room.GetWorldCoordinate(pos), host.Game.GetNewID()), pos);

        /// <summary>In a story past its first cycle, the parasite takes over the creature as the plug-in does under a creature lock.</summary>
        Creature Possess(AbstractCreature creature)
        {
            Player player = (Player)host.Player1.realizedCreature;
            Room.abstractRoom.AddEntity(creature);
            creature.RealizeInRoom();
            // The creature is marked controlled and linked to the parasite before the camera
            // switches to it.
            creature.controlled = true;
            player.vars().setControlled(creature);
            host.Game.cameras[0].followAbstractCreature = creature;
            // Takes the parasite's body out of both the realized room and the abstract room,
            // leaving only the host in play.
            player.RemoveFromRoom();
            Room.abstractRoom.RemoveEntity(host.Player1);
            // Two idle ticks let the plug-in's per-tick control take hold before the realized
            // creature is returned.
            Tick("", "");
            return creature.realizedCreature;
        }

        /// <summary>
        /// Center of the tile offset by (dx, dy) tiles from the tile holding the main chunk;
        /// Tile(c, 2, 0) is two tiles to the right, and asserts compare it with tile centers of
        /// destinations.
        /// </summary>
        static Vector2 Tile(Creature c, int dx, int dy) => c.room.MiddleOfTile(c.room.GetTilePosition(c.mainBodyChunk.pos) + new IntVector2(dx, dy));

        // ---- lizards ----

        [Fact]
        public void LizardWalksJumpsLashesItsTongueAndLungesFromInput()
        {
            var lizard = Start<Lizard>("BlueLizard");
            var free = (Lizard)Spawn(CreatureTemplate.Type.BlueLizard, Tile(lizard, -10, 0));
            lizard.LegsGripping = 4; // footing is the game's physics; the stand-in keeps what is set

            // One tick of right gives the steered lizard a jump module and a following connection
            // two tiles right, with its limbs aimed at that tile.
            Tick("R");
            Assert.NotNull(lizard.jumpModule);
            Assert.Equal(Tile(lizard, 2, 0), lizard.room.MiddleOfTile(lizard.followingConnection.DestTile));
            Assert.Equal(Tile(lizard, 2, 0), lizard.limbsAimFor);

            // A one-tick tap of jump starts PrepareToJump with jumpdir (10, 0) to the right; after
            // seven idle ticks the jump fires and body chunk 1 gets that same velocity.
            Tick("J", "");
            Assert.Equal(Lizard.Animation.PrepareToJump, lizard.animation);
            Assert.Equal(new Vector2(10f, 0f), lizard.vars().jumpdir);
            Hold("", 7);
            Assert.Equal(Lizard.Animation.Jumping, lizard.animation);
            Assert.Equal(new Vector2(10f, 0f), lizard.bodyChunks[1].vel);

            // The prey sits 200 units away at 20 degrees off the lizard's aim, so the tongue
            // asserts check that the tongue heads for the creature rather than straight along the
            // aim.
            var prey = Spawn(CreatureTemplate.Type.Centipede, lizard.mainBodyChunk.pos + Custom.DegToVec(Custom.VecToDeg(lizard.vars().aim) + 20f) * 200f);
            Tick("T");
            Assert.Equal(LizardTongue.State.LashingOut, lizard.tongue.state);
            // The tongue tip reaches tongueAttackRange from the head, within two decimal places.
            Assert.Equal(lizard.lizardParams.tongueAttackRange, Custom.Dist(lizard.mainBodyChunk.pos, lizard.tongue.pos), 2);
            Assert.Equal(Custom.VecToDeg(lizard.vars().aim) + 20f, Custom.AimFromOneVectorToAnother(lizard.mainBodyChunk.pos, lizard.tongue.pos), 1);
            // Jump with pick-up held, after a released tick, starts PrepareToLounge instead of a
            // plain jump.
            Tick("", "P J");
            Assert.Equal(Lizard.Animation.PrepareToLounge, lizard.animation);

            // The free lizard of the same kind has no jump module, no following connection and a
            // template whose wormgrass flag stays false, so the steered lizard's changes are not
            // left on the shared template.
            Assert.Null(free.jumpModule);
            Assert.Equal(default(MovementConnection), free.followingConnection);
            Assert.False(free.Template.wormgrassTilesIgnored);
        }

        [Fact]
        public void ThrowSpitsFromASpittingLizard_OrLashesTheTongueWithPickUpHeld()
        {
            var lizard = Start<Lizard>("RedLizard");
            // Throw alone makes the red lizard spit once, sets the spit AI delay to 12, and leaves
            // both its animation and its tongue untouched.
            Tick("T");
            Assert.Single(lizard.room.updateList.OfType<LizardSpit>());
            Assert.Equal(12, lizard.AI.redSpitAI.delay);
            Assert.Equal(Lizard.Animation.Standard, lizard.animation);
            Assert.True(lizard.tongue.Ready);

            // With pick-up held, throw lashes the tongue instead, and no second spit is added.
            Tick("", "P T");
            Assert.Equal(LizardTongue.State.LashingOut, lizard.tongue.state);
            Assert.Single(lizard.room.updateList.OfType<LizardSpit>());

            lizard.tongue.state = LizardTongue.State.Attatched; // the tongue's hit is the game's physics
            // A throw while the tongue is attached starts its retraction.
            Tick("", "T");
            Assert.Equal(LizardTongue.State.Retracting, lizard.tongue.state);
        }

        [Fact]
        public void PickUpOpensTheJawThenBitesANearbyItem()
        {
            var lizard = Start<Lizard>("PinkLizard");
            var rock = Item(AbstractPhysicalObject.AbstractObjectType.Rock, lizard.mainBodyChunk.pos + new Vector2(10f, 0f));
            // Two ticks of pick-up open the jaw to 0.3 without biting the rock 10 units away.
            Tick("P", "P");
            Assert.Equal(0.3f, lizard.JawOpen, 3);
            Assert.Null(lizard.grasps[0]);

            Hold("P", 5); // the jaw opens fully
            Tick("P");
            Assert.Same(rock, lizard.grasps[0]?.grabbed);
        }

        [Fact]
        public void BiteAttractionHomesOnACreatureInTheAim_UnlessSwitchedOff()
        {
            // Runs the same setup with attraction on (off false) and then off (off true); Set
            // keeps the first recorded value, so Dispose restores the setting from before the
            // test.
            float[] gained = new[] { false, true }.Select(off =>
            {
                Set("noBiteAttraction", off);
                var lizard = Start<Lizard>("PinkLizard");
                Spawn(CreatureTemplate.Type.PinkLizard, lizard.mainBodyChunk.pos + new Vector2(50f, 0f));
                lizard.LegsGripping = 1;
                Hold("P", 7); // the jaw opens fully
                // Measures how much one tick of right with pick-up raises the x velocity;
                // subtracting the switched-off gain leaves the homing push alone, expected as
                // three times the pink lizard template's biteHomingSpeed.
                float before = lizard.mainBodyChunk.vel.x;
                Tick("R P");
                return lizard.mainBodyChunk.vel.x - before;
            }).ToArray();
            Assert.Equal(3f * StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.PinkLizard).breedParameters.biteHomingSpeed, gained[0] - gained[1], 3);
        }

        [Fact]
        public void PickUpBitesACreatureInFrontOfTheLizardsHead()
        {
            var lizard = Start<Lizard>("GreenLizard");
            Vector2 at = lizard.mainBodyChunk.pos;
            // Chunks 1 and 2 sit 17 and 34 units left of the head, and the snail 40 units right,
            // so the snail is ahead of the head.
            lizard.bodyChunks[1].HardSetPosition(at - new Vector2(17f, 0f)); // the body's pose is the game's physics: it faces right
            lizard.bodyChunks[2].HardSetPosition(at - new Vector2(34f, 0f));
            var snail = Spawn(CreatureTemplate.Type.Snail, at + new Vector2(40f, 0f));
            Hold("P", 7); // the jaw opens fully
            Tick("P");
            Assert.Same(snail, lizard.grasps[0]?.grabbed);
        }

        [Fact]
        public void ControlledYellowLizardBitesAYellowOfAnotherPack_WhichKeepsItsPack()
        {
            var lizard = Start<Lizard>("YellowLizard");
            var other = (Lizard)Spawn(CreatureTemplate.Type.YellowLizard, lizard.mainBodyChunk.pos + new Vector2(10f, 0f));
            Hold("P", 7); // the jaw opens fully
            Tick("P");
            // The bitten yellow lizard loses health yet is still listed as a member of its own
            // pack.
            Assert.True(other.LizardState.health < 1f);
            Assert.Contains(other.AI.yellowAI.pack.members, m => m.lizard == other.abstractCreature);
        }

        [Fact]
        public void TweakedMovementLetsALizardWithOnlyItsHeadInTheRoomFall()
        {
            foreach (bool tweaked in new[] { false, true })
            {
                // Each pass uses a fresh story, so the lizard starts again with the option's new
                // value.
                Set("tweakedLizardMovement", tweaked);
                var lizard = Start<Lizard>("PinkLizard");
                // Idles for the breed's regainFootingCounter ticks first, so the lizard has found
                // its footing before the head-only pose is set.
                Hold("", lizard.lizardParams.regainFootingCounter); // finds its footing
                lizard.bodyChunks[0].pos = lizard.room.MiddleOfTile(61, 39);
                lizard.bodyChunks[1].pos = lizard.bodyChunks[2].pos = lizard.room.MiddleOfTile(61, 41); // above the room
                Tick("R");
                // Gravity applies after one tick of right only when tweaked movement is on.
                Assert.Equal(tweaked, lizard.applyGravity);
            }
        }

        [Fact]
        public void ColdLizardBreathesMistWithPickUpAndThrow_AndSpitsIceAfterHoldingThrow()
        {
            var cold = Start<ColdLizard>("FreezerLizard");

            // Six ticks of pick-up with throw make mist and draw freezerIceBreath below 1 without
            // spitting.
            Hold("P T", 6);
            Assert.NotEmpty(Room.updateList.OfType<FreezerMist>());
            Assert.True(cold.vars().freezerIceBreath < 1f);
            Assert.Empty(Room.updateList.OfType<FreezerSpit>());

            // Holding throw alone for 80 ticks spits exactly once and starts a 200-tick spit
            // cooldown.
            Hold("T", 80);
            Assert.Single(Room.updateList.OfType<FreezerSpit>());
            Assert.Equal(200, cold.vars().freezerSpitCooldown);
        }

        // ---- vultures ----

        [Fact]
        public void VultureFliesSnapsGrabsAndDropsFromInput()
        {
            var vulture = Start<Vulture>("Vulture");
            var free = (Vulture)Spawn(CreatureTemplate.Type.Vulture, Tile(vulture, -15, 0));
            var rock = Item(AbstractPhysicalObject.AbstractObjectType.Rock, vulture.Head().pos + new Vector2(10f, 0f));

            float flap = vulture.wingFlap;
            // Two ticks of up with jump switch every tentacle to Fly, raise wingFlap by 0.09 in
            // all and route the vulture two tiles up.
            Tick("U J", "U J");
            Assert.All(vulture.tentacles, t => Assert.Equal(VultureTentacle.Mode.Fly, t.mode));
            Assert.Equal(flap + 0.09f, vulture.wingFlap, 3);
            Assert.Equal(Tile(vulture, 0, 2), vulture.room.MiddleOfTile(vulture.lastConnection.DestTile));

            // A pick-up tap starts a charge at 39 snap frames; after seven idle ticks the count is
            // 32 (one per tick) and the charge has become a snap.
            Tick("P", "");
            Assert.Equal(39, vulture.snapFrames);
            Assert.True(vulture.ChargingSnap);
            Hold("", 7);
            Assert.Equal(32, vulture.snapFrames);
            Assert.True(vulture.Snapping);
            Assert.False(vulture.ChargingSnap);

            // A second pick-up tap during the snap ends it at 0 frames with the rock in grasp 0,
            // and a throw tick lets it go.
            Tick("P", "");
            Assert.Equal(0, vulture.snapFrames);
            Assert.Same(rock, vulture.grasps[0]?.grabbed);
            Tick("T");
            Assert.Null(vulture.grasps[0]);

            // Only the steered vulture gets jet fuel; the free one's stays 0.
            Assert.True(vulture.jetFuel > 0f);
            Assert.Equal(0f, free.jetFuel);
        }

        [Theory]
        [InlineData("Vulture")]
        [InlineData("KingVulture")]
        public void HoldingPickUpSixtyTicksWearsTheHeldMask(string kind)
        {
            var vulture = Start<Vulture>(kind);
            var state = (Vulture.VultureState)vulture.State;
            state.mask = false; // it has lost its own mask
            var mask = Place(new VultureMask.AbstractVultureMask(host.Game.world, null, vulture.abstractCreature.pos, host.Game.GetNewID(), 7, true), vulture.Head().pos + new Vector2(10f, 0f));

            // Grabs the mask with a pick-up tap, then keeps pick-up held for up to 70 more ticks
            // until the state reports a worn mask; the held counter then reads 60.
            Tick("P", "", "P");
            for (int i = 0; i < 70 && !state.mask; i++) Tick("P");
            Assert.True(state.mask);
            Assert.Equal(60, vulture.vars().pckpheld);
            Assert.True(vulture.vars().vultureOverrideMask);
            // Wearing the mask deletes the mask object and empties the grasp.
            Assert.True(mask.slatedForDeletetion);
            Assert.Null(vulture.grasps[0]);

            // The frame draws the worn king's mask: its arrow shows and the mask is scaled up.
            var gfx = (VultureGraphics)vulture.graphicsModule;
            // Finds the one sprite leaser the first camera holds for this vulture's graphics;
            // Single throws if there is none or more than one.
            FSprite[] sprites = host.Game.cameras[0].spriteLeasers.Single(l => l.drawableObject == gfx).sprites;
            Assert.True(sprites[gfx.MaskArrowSprite].isVisible);
            Assert.Equal(1.15f, sprites[gfx.MaskSprite].scaleY);
        }

        [Fact]
        public void KingTusksShootWhileThrowIsHeld_AndMirosFiresItsLaser()
        {
            var king = Start<Vulture>("KingVulture");
            KingTusks.Tusk[] tusks = king.kingTusks.tusks;
            tusks[0].SwitchMode(KingTusks.Tusk.Mode.Charging); // the game starts the charge
            // With throw held, a charging tusk reaches ShootingOut within 26 ticks and Dangling 11
            // ticks later, with the eyes fully homed in.
            Hold("T", 26);
            Assert.Equal(KingTusks.Tusk.Mode.ShootingOut, tusks[0].mode);
            Hold("T", 11);
            Assert.Equal(KingTusks.Tusk.Mode.Dangling, tusks[0].mode);
            Assert.Equal(1f, king.kingTusks.eyesHomeIn);

            // A tusk charging while throw is up goes to Attached after one idle tick, and the next
            // shot waits 10 ticks.
            tusks[1].SwitchMode(KingTusks.Tusk.Mode.Charging);
            Tick("");
            Assert.Equal(KingTusks.Tusk.Mode.Attached, tusks[1].mode);
            Assert.Equal(10, king.kingTusks.noShootDelay);

            // A second Start relocks to the Miros kind; its laser stays off until a tick with
            // throw.
            var miros = Start<Vulture>("MirosVulture");
            Assert.False(miros.isLaserActive());
            Tick("T");
            Assert.True(miros.isLaserActive());
        }

        [Fact]
        public void OldVultureFlightFlapsOnItsOwn_NewFlightFollowsTheStick()
        {
            foreach (bool old in new[] { false, true })
            {
                // The option set true selects the old flight: three ticks of down then add 0.1 to
                // wingFlap, while the new flight leaves it at 0.
                Set("safariVultureFlight", old);
                var vulture = Start<Vulture>("Vulture");
                float flap = vulture.wingFlap;
                Hold("D", 3);
                Assert.Equal(old ? flap + 0.1f : 0f, vulture.wingFlap, 3);
            }
        }

        [Fact]
        public void VultureLeavesByARoomExitOnlyWhenRoomExitsOrGatesAllowIt()
        {
            // Each tuple is (room exits on, gates on, next room is a gate room, vulture leaves):
            // it leaves with room exits on, or with gates on when the next room is a gate room,
            // and never otherwise.
            foreach (var (roomExits, gates, gateRoom, leaves) in new[] { (false, false, false, false), (true, false, false, true), (false, true, false, false), (false, true, true, true) })
            {
                Set("vultureRoomExits", roomExits);
                Set("vultureGates", gates);
                var vulture = Start<Vulture>("Vulture");
                Room room = vulture.room;
                // The last constructor argument is 0 when gateRoom is true and -1 otherwise; the
                // world then holds only these two rooms, and the start room's one connection leads
                // to index 1.
                var next = new AbstractRoom("EX_B01", new[] { 0 }, 1, -1, -1, gateRoom ? 0 : -1) { world = host.Game.world };
                host.Game.world.abstractRooms = new[] { room.abstractRoom, next };
                room.abstractRoom.connections = new[] { 1 };
                // The tile right of the vulture becomes shortcut 0, walled above, below and to its
                // right, and is listed as the room's single RoomExit shortcut.
                var exit = room.GetTilePosition(vulture.mainBodyChunk.pos) + new IntVector2(1, 0);
                room.GetTile(exit).shortCut = 0;
                foreach (var wall in new[] { new IntVector2(1, 0), new IntVector2(0, 1), new IntVector2(0, -1) })
                    room.GetTile(exit + wall).Terrain = Room.Tile.TerrainType.Solid;
                room.shortcuts = new[] { new ShortcutData(room, ShortcutData.Type.RoomExit, 0, exit, exit, new[] { exit }) };

                // Sixty-one idle ticks pass before one tick of right, which is the tick the exit
                // is tried on.
                Hold("", 61);
                Tick("R");
                // The vulture is entering the exit tile when it leaves, and enteringShortCut is
                // null when it does not.
                Assert.Equal(leaves ? exit : (IntVector2?)null, vulture.enteringShortCut);
            }
        }

        // ---- scavengers ----

        [Fact]
        public void ScavengerWalksJumpsPicksUpThrowsAndPoints_AndRaisesKarma()
        {
            var scav = Start<Scavenger>("Scavenger");
            var rock = (Weapon)Item(AbstractPhysicalObject.AbstractObjectType.Rock, scav.mainBodyChunk.pos + new Vector2(5f, 0f));

            // One tick of right sets the scavenger's destination four tiles ahead.
            Tick("R");
            Assert.Equal(Tile(scav, 4, 0), scav.room.MiddleOfTile(scav.abstractCreature.abstractAI.destination));
            // Jump with right gives the head chunk (2, 11) and starts a 30-tick jump cooldown.
            Tick("R J", "R");
            Assert.Equal(new Vector2(2f, 11f), scav.bodyChunks[0].vel);
            Assert.Equal(30, scav.vars().jumpcooldown);

            // Five held ticks of pick-up leave the hand empty; the rock is in grasp 0 after one
            // more held tick and a release.
            Hold("P", 5);
            Assert.Null(scav.grasps[0]);
            Tick("P", "");
            Assert.Same(rock, scav.grasps[0]?.grabbed);

            Tick("T R");
            // Throw is held for up to 20 ticks until the hand empties; the rock leaves in Thrown
            // mode at (20, 0).
            for (int i = 0; i < 20 && scav.grasps[0] != null; i++) Tick("T");
            Assert.Equal(Weapon.Mode.Thrown, rock.mode);
            Assert.Equal(new Vector2(20f, 0f), rock.firstChunk.vel);

            // Jump alone does not point; jump with pick-up starts a GeneralPointAnimation, and
            // adding up keeps that same animation while aiming it 150 units above the main chunk.
            Tick("J");
            Assert.False(scav.IsControlPointing);
            Tick("J P");
            Assert.True(scav.IsControlPointing);
            var point = Assert.IsType<Scavenger.GeneralPointAnimation>(scav.animation);
            Tick("J P U");
            Assert.Same(point, scav.animation);
            Assert.Equal(scav.mainBodyChunk.pos + new Vector2(0f, 150f), point.point);

            var player = (Player)host.Player1.realizedCreature;
            // The parasite's karma reads as the save's karma plus the host's karmicPotential.
            host.Game.GetStorySession.saveState.deathPersistentSaveData.karma = 2; // the save's progress
            Assert.Equal(2 + scav.abstractCreature.karmicPotential, player.Karma);
        }

        [Fact]
        public void PickUpHeldWithDownDropsTheHeldItem()
        {
            var scav = Start<Scavenger>("Scavenger");
            var rock = (Weapon)Item(AbstractPhysicalObject.AbstractObjectType.Rock, scav.mainBodyChunk.pos + new Vector2(5f, 0f));
            // Six ticks of pick-up and a release leave the rock in grasp 0; six ticks of pick-up
            // with down drop it back to Free mode.
            Hold("P", 6);
            Tick("");
            Assert.Same(rock, scav.grasps[0]?.grabbed);
            Hold("P D", 6);
            Assert.Null(scav.grasps[0]);
            Assert.Equal(Weapon.Mode.Free, rock.mode);

            // A free scavenger keeps a lizard in its off hand after its graphics update (the game's call),
            // and the steered one's wormgrass rule is not left on the kind's template.
            var free = (Scavenger)Spawn(CreatureTemplate.Type.Scavenger, scav.mainBodyChunk.pos + new Vector2(100f, 0f));
            var lizard = Spawn(CreatureTemplate.Type.GreenLizard, free.mainBodyChunk.pos);
            free.Grab(lizard, 1, 0, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 1f, true, false);
            free.GraphicsModuleUpdated(true, false);
            Assert.Same(lizard, free.grasps[1]?.grabbed);
            Assert.False(free.Template.wormgrassTilesIgnored);
        }

        // ---- centipedes ----

        [Fact]
        public void CentipedeCrawlsTurnsGrabsShocksAndDrops_SizedByItsGrowth()
        {
            // In a cycle-1 story the parasite starts free, so the centipede is taken over with
            // Possess.
            host.StartStory(cycle: 1);
            Centipede centipede = null, free = null;
            // The game rolls each size (the probe: 0.25); the plug-in adds a host's growth to it.
            GameFixture.Beneath(typeof(Centipede).GetMethod("GenerateSize"), new On.Centipede.hook_GenerateSize((orig, c) => 0.25f), () =>
            {
                var grown = New(CreatureTemplate.Type.Centipede, Room.MiddleOfTile(61, 13));
                // The added growth is set before the takeover realizes the centipede, so its size
                // becomes 0.25 + 1 = 1.25, while the free one spawned under the same probe stays
                // at 0.25.
                grown.vars().centipedeAddSize = 1f;
                centipede = (Centipede)Possess(grown);
                free = (Centipede)Spawn(CreatureTemplate.Type.Centipede, Tile(centipede, -20, 0));
            });
            Assert.Equal(1.25f, centipede.size);
            Assert.Equal(0.25f, free.size);
            var prey = Spawn(CreatureTemplate.Type.Fly, centipede.mainBodyChunk.pos);

            Tick("R");
            // With size 1.25 the target lies 1.25 × 240 = 300 units ahead, which is fifteen tiles.
            Assert.Equal(Tile(centipede, 15, 0), centipede.moveToPos); // 240 per size unit ahead
            bool direction = centipede.bodyDirection;
            // Right with jump flips the body's direction.
            Tick("R J");
            Assert.NotEqual(direction, centipede.bodyDirection);

            // One pick-up tick grabs the fly lying on the centipede and charges the shock to 0.2;
            // five more held ticks kill it with the centipede as killer.
            Tick("P");
            Assert.Same(prey, centipede.grasps[0]?.grabbed);
            Assert.Equal(0.2f, centipede.shockCharge, 3);
            Hold("P", 5);
            Assert.Same(centipede.abstractCreature, prey.killTag);
            // A throw after a released tick empties the grasp.
            Tick("", "T");
            Assert.Null(centipede.grasps[0]);
        }

        [Fact]
        public void HeldObjectPulledFarAwayIsLetGo()
        {
            var centipede = Start<Centipede>("Centipede");
            var rock = Item(AbstractPhysicalObject.AbstractObjectType.Rock, centipede.mainBodyChunk.pos);
            Tick("P", "");
            Assert.Same(rock, centipede.grasps[0]?.grabbed);
            // Moving the grabbed rock 100 units away is enough for the next idle tick to let it
            // go.
            rock.firstChunk.pos += new Vector2(100f, 0f);
            Tick("");
            Assert.Null(centipede.grasps[0]);
        }

        // ---- daddy-long-legs ----

        [Fact]
        public void DaddyWalksAimsATentacleAndLetsGoFromInput()
        {
            var daddy = Start<DaddyLongLegs>("DaddyLongLegs");
            Vector2 direction = daddy.moveDirection;
            // One tick of right sets moving and turns moveDirection by adding (0.2, 0) and
            // normalizing.
            Tick("R");
            Assert.True(daddy.moving);
            Assert.Equal((direction + new Vector2(0.2f, 0f)).normalized, daddy.moveDirection);

            // Pick-up gives exactly one tentacle the prehensile task from Main, and that tentacle
            // stops serving locomotion.
            Tick("P");
            DaddyTentacle aimed = daddy.tentacles.Single(t => t.task == Main.TentacleTask_Prehensile);
            Assert.False(aimed.neededForLocomotion);
            // Pick-up with right drives that tentacle's tip at x velocity 45 and sets
            // unconditionalSupport to 1.
            Tick("P R");
            Assert.Equal(45f, aimed.Tip.vel.x, 3);
            Assert.Equal(1f, daddy.unconditionalSupport);

            // Throw returns every tentacle to locomotion; jump then sets every one to Hunt and
            // drops unconditionalSupport to 0.
            Tick("T");
            Assert.All(daddy.tentacles, t => Assert.Equal(DaddyTentacle.Task.Locomotion, t.task));
            Tick("J");
            Assert.All(daddy.tentacles, t => Assert.Equal(DaddyTentacle.Task.Hunt, t.task));
            Assert.Equal(0f, daddy.unconditionalSupport);
        }

        [Fact]
        public void TentaclesGrabTouchedPreyOnlyWhilePickUpIsHeld()
        {
            foreach (var type in new[] { CreatureTemplate.Type.PinkLizard, CreatureTemplate.Type.Fly }) // a fly is a single body chunk
            {
                var daddy = Start<DaddyLongLegs>("DaddyLongLegs");
                var prey = Spawn(type, daddy.mainBodyChunk.pos);
                // The tracker is told it sees the prey, so the daddy knows of it before any input.
                daddy.AI.tracker.SeeCreature(prey.abstractCreature);

                // Two idle ticks leave every tentacle empty; one pick-up tick has at least one
                // tentacle grabbing a chunk of the prey.
                Tick("", "");
                Assert.All(daddy.tentacles, t => Assert.Null(t.grabChunk));
                Tick("P");
                Assert.Contains(daddy.tentacles, t => t.grabChunk?.owner == prey && t.task == DaddyTentacle.Task.Grabbing);
            }
        }

        [Fact]
        public void ControlledDaddySeeksPreyOnlyWhileGrabbing_AndNeverExaminesSounds()
        {
            var daddy = Start<DaddyLongLegs>("DaddyLongLegs");
            var free = (DaddyLongLegs)Spawn(CreatureTemplate.Type.DaddyLongLegs, Tile(daddy, -20, 0));
            var hunting = new List<DaddyLongLegs>();
            var listening = new List<DaddyLongLegs>();
            // Probes sit under the plug-in's hooks, so they record which daddy reaches the game's
            // own hunt and sound-examining code; the lists are never cleared and keep every call.
            GameFixture.Beneath(typeof(DaddyTentacle).GetMethod("LookForCreaturesToHunt"), new On.DaddyTentacle.hook_LookForCreaturesToHunt((orig, t) => { hunting.Add(t.daddy); orig(t); }), () =>
                GameFixture.Beneath(typeof(DaddyTentacle).GetMethod("LookForSoundsToExamine"), new On.DaddyTentacle.hook_LookForSoundsToExamine((orig, t) => { listening.Add(t.daddy); orig(t); }), () =>
                {
                    // On an idle tick only the free daddy reaches either method.
                    Tick("");
                    Assert.Equal(new[] { free }, hunting.Distinct());
                    Assert.Equal(new[] { free }, listening.Distinct());

                    // Once one steered tentacle is grabbing, the steered daddy hunts too, but it
                    // still never reaches the sound search.
                    daddy.tentacles[1].SwitchTask(DaddyTentacle.Task.Grabbing);
                    Tick("");
                    Assert.Contains(daddy, hunting);
                    Assert.Equal(new[] { free }, listening.Distinct());
                }));
        }
    }
}
