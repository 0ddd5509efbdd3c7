/*
 * Checks how the HUD and camera show the world while the parasite rides a host. Blind hosts get a
 * black palette and a glow sprite, and movement-vision hosts get an overlay. Heard sounds and
 * grabs appear as marks, and the tests also cover the arrow, meters, camera following and the
 * pause-menu text. InHost sets up each scenario with a chosen host type, and Tick advances it.
 * Part reads PlayerHudStuff's sprites and lists by reflection, so renaming those fields breaks
 * these tests. Changed options are reset in finally blocks because the "game" collection shares
 * one host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Example;
using MoreSlugcats;
using QuasaRen;
using UnityEngine;
using Xunit;

namespace QuasaRen.Tests
{
    [Collection("game")]
    public class PerceptionHudTests
    {
        readonly GameHost host;

        public PerceptionHudTests(GameFixture fixture) { host = fixture.Host; }

        /// <summary>
        /// Cycle 0 with the creature lock on that type: the plug-in starts the parasite inside a new
        /// creature of it (a daddy long legs is blind, a centipede sees by movement, a blue lizard sees).
        /// </summary>
        void InHost(CreatureTemplate.Type type, Action<Creature> test)
        {
            // The lock is cleared again after the first tick, before the test body runs, because a
            // creature lock refuses bursting out. The type check fails the scenario at once if the
            // game began in some other creature.
            try
            {
                host.SetOption("creatureLock", type.value);
                host.StartStory();
                Tick();
                host.SetOption("creatureLock", "");
                Assert.Equal(type, host.Host.creatureTemplate.type);
                test(host.Host.realizedCreature);
            }
            finally { host.SetOption("creatureLock", ""); }
        }

        /// <summary>
        /// Ticks the given number of times with the same parsed keys on every tick.
        /// </summary>
        void Tick(string keys = "", int times = 1)
        {
            for (int i = 0; i < times; i++) host.Tick(GameHost.ParseInput(keys));
        }

        HUD.HUD Hud => host.Game.cameras[0].hud;

        /// <summary>
        /// Single fails unless the HUD has exactly one PlayerHudStuff part, and a wrong field name
        /// gives a null FieldInfo and so an exception. The field may be public or private.
        /// </summary>
        T Part<T>(string field) => (T)typeof(PlayerHudStuff).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            .GetValue(Hud.parts.OfType<PlayerHudStuff>().Single());

        FShader Shader(string name) => host.RainWorld.Shaders[name];

        /// <summary>
        /// Unity's three-argument Color sets alpha to 1, so only opaque black pixels match.
        /// </summary>
        static readonly Color Black = new Color(0f, 0f, 0f);

        /// <summary>
        /// Walks every pixel column by column and reads the texture lazily, so the result reflects
        /// the palette at the moment the sequence is enumerated.
        /// </summary>
        IEnumerable<Color> Palette()
        {
            Texture2D palette = host.Game.cameras[0].paletteTexture;
            for (int x = 0; x < palette.width; x++)
                for (int y = 0; y < palette.height; y++)
                    yield return palette.GetPixel(x, y);
        }

        [Fact]
        public void BlindHostBlackensPaletteAndGlows_MovementVisionHostGetsOverlay()
        {
            InHost(CreatureTemplate.Type.DaddyLongLegs, daddy =>
            {
                Tick(times: 10);
                Assert.True(Main.canApplyBlindness);
                Assert.False(Main.movementBasedVision);
                Assert.All(Palette(), c => Assert.Equal(Black, c));
                FSprite glow = Part<FSprite>("hologram");
                Assert.True(glow.isVisible);
                Assert.Same(Shader("BlindSilhouette"), glow.shader);
                Assert.Equal(30f, glow.scale);
                Assert.Equal(0.35f, glow.alpha, 4);
                // The glow sits on the host's main chunk in screen space, that is, world position
                // minus camera position.
                Assert.Equal(daddy.mainBodyChunk.pos - host.Game.cameras[0].pos, glow.GetPosition());
                Assert.False(Part<FSprite>("movementvisionbackground").isVisible);
                // A slugpup added next to the blind host is drawn with every sprite in Main.black
                // after one tick.
                var pup = new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(MoreSlugcatsEnums.CreatureTemplateType.SlugNPC), null, daddy.abstractCreature.pos, host.Game.GetNewID());
                daddy.room.abstractRoom.AddEntity(pup);
                pup.RealizeInRoom();
                Tick();
                FSprite[] pupSprites = host.Game.cameras[0].spriteLeasers.Single(l => l.drawableObject == pup.realizedCreature.graphicsModule).sprites;
                Assert.All(pupSprites, s => Assert.Equal(Main.black, s.color));
                // Holds jump, pick-up and map until the parasite leaves, up to 400 ticks; one more
                // tick later no palette pixel is black.
                for (int i = 0; i < 400 && host.Host != null; i++) Tick("J P M");
                Assert.Null(host.Host);
                Tick();
                Assert.DoesNotContain(Black, Palette());
            });
            InHost(CreatureTemplate.Type.Centipede, centipede =>
            {
                Tick(times: 2);
                // A centipede host gets blindness together with movement vision: the overlay at
                // full alpha instead of the glow.
                Assert.True(Main.canApplyBlindness && Main.movementBasedVision);
                Assert.All(Palette(), c => Assert.Equal(Black, c));
                FSprite overlay = Part<FSprite>("movementvisionbackground");
                Assert.True(overlay.isVisible);
                Assert.Same(Shader("MovementVision"), overlay.shader);
                Assert.Equal(1f, overlay.alpha);
                Assert.False(Part<FSprite>("hologram").isVisible);
            });
        }

        [Fact]
        public void NoBlindness2OrASeeingHostLeavesThePalette_AndASpiderHostGlowsInADarkRoom()
        {
            try
            {
                // The try and finally keep this option from leaking into later tests if the daddy
                // long legs scenario fails.
                host.SetOption("noBlindness2", "true");
                InHost(CreatureTemplate.Type.DaddyLongLegs, daddy =>
                {
                    Tick(times: 3);
                    Assert.False(Main.canApplyBlindness);
                    Assert.DoesNotContain(Black, Palette());
                });
            }
            finally { host.SetOption("noBlindness2", "false"); }
            // A host that sees keeps its palette and shows neither the glow nor the overlay.
            InHost(CreatureTemplate.Type.BlueLizard, lizard =>
            {
                Tick(times: 3);
                Assert.False(Main.canApplyBlindness);
                Assert.DoesNotContain(Black, Palette());
                Assert.False(Part<FSprite>("hologram").isVisible);
                Assert.False(Part<FSprite>("movementvisionbackground").isVisible);
            });
            InHost(CreatureTemplate.Type.Spider, spider =>
            {
                FSprite glow = Part<FSprite>("hologram");
                spider.room.roomSettings.Clouds = 0.1f; // a dim room
                Tick(times: 2);
                Assert.True(glow.isVisible);
                Assert.Equal(0f, glow.alpha);
                spider.room.roomSettings.Clouds = 0.5f; // a dark room: the glow rises toward 0.5 * 0.68
                Tick(times: 2);
                // After two ticks from 0 the alpha is 0.09, not the 0.34 target (0.5 × 0.68), so
                // the glow does not jump to its target at once.
                Assert.Equal(0.09f, glow.alpha, 4);
            });
        }

        [Fact]
        public void BlindHearingHostSeesSoundsAndFeelsGrabs()
        {
            InHost(CreatureTemplate.Type.DaddyLongLegs, daddy =>
            {
                Tick();
                daddy.room.PlaySound(SoundID.Bomb_Explode, new Vector2(600f, 300f));
                var sounds = Part<List<PlayerHudStuff.VisualHeardSound>>("visualizeSounds");
                // One explosion gives exactly one mark, at the sound's position, in HUD container
                // 1, with the blind silhouette shader.
                PlayerHudStuff.VisualHeardSound mark = Assert.Single(sounds);
                Assert.Equal(new Vector2(600f, 300f), mark.position);
                Assert.Same(Shader("BlindSilhouette"), mark.sprite.shader);
                Assert.Same(Hud.fContainers[1], mark.sprite.container);
                Tick(times: 10);
                Assert.Equal(14.5f, mark.lifetime, 3);
                // With lifetime 14.5 the alpha is 1 − 14.5 / 40 = 0.6375.
                Assert.Equal(1f - mark.lifetime / 40f, mark.sprite.alpha);
                // The scale grows toward 18 by a factor of 0.925 per tick: after 10 ticks it is 18
                // × (1 − 0.925^10), about 9.74.
                Assert.Equal(18f * (1f - Mathf.Pow(0.925f, 10f)), mark.sprite.scale, 3);
                // Nineteen more ticks end the mark: it leaves the list and its sprite is detached
                // from any container.
                Tick(times: 19);
                Assert.Empty(sounds);
                Assert.Null(mark.sprite.container);

                daddy.room.PlaySound(SoundID.Bomb_Explode, daddy.mainBodyChunk, false, 1f, 1f, false);
                // A sound played on a body chunk keeps that chunk as the mark's source.
                Assert.Same(daddy.mainBodyChunk, Assert.Single(sounds).source);

                var touch = Part<PlayerHudStuff.BlindCreatureTouchSensation>("touchSensation");
                Assert.Same(daddy, touch.creature);
                AbstractCreature abstractLizard = new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.BlueLizard), null, daddy.abstractCreature.pos, host.Game.GetNewID());
                daddy.room.abstractRoom.AddEntity(abstractLizard);
                abstractLizard.RealizeInRoom();
                Creature lizard = abstractLizard.realizedCreature;
                // A lizard grabbing the daddy long legs gives, after one tick, one sensation tied
                // to that grasp. It sits 0.415 of the way from the host's main chunk toward the
                // lizard's average position, and its private sprite is drawn at that point in
                // screen space.
                lizard.Grab(daddy, 0, 0, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 1f, false, false);
                Tick();
                PlayerHudStuff.BlindCreatureTouchSensation.GrabbedSensation felt = Assert.Single(touch.grabbedSensations);
                Assert.Same(lizard.grasps[0], felt.grasp);
                Assert.Equal(Vector2.Lerp(daddy.mainBodyChunk.pos, Main.AveragePos(lizard), 0.415f), felt.pos);
                var feltSprite = (FSprite)felt.GetType().GetField("sprite", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(felt);
                Assert.Equal(felt.pos - host.Game.cameras[0].pos, feltSprite.GetPosition());
                for (int i = 0; i < 400 && host.Host != null; i++) Tick("J P M");
                Assert.False(Main.isParasitizing(host.Player1));
                // Leaving the host detaches the sensation's sprite.
                Assert.Null(feltSprite.container);
            });
        }

        [Fact]
        public void HostThatCannotHearIsDeafUnlessNodeaf_AndSeesNoSounds()
        {
            // Runs the centipede scenario twice. Without nodeaf the host is deaf at 49, with it at
            // 0, and in both runs no sound mark appears.
            foreach (bool nodeaf in new[] { false, true })
            {
                try
                {
                    host.SetOption("nodeaf", nodeaf ? "true" : "false");
                    InHost(CreatureTemplate.Type.Centipede, centipede =>
                    {
                        Tick();
                        Assert.Equal(nodeaf ? 0 : 49, centipede.deaf);
                        centipede.room.PlaySound(SoundID.Bomb_Explode, new Vector2(600f, 300f));
                        Assert.Empty(Part<List<PlayerHudStuff.VisualHeardSound>>("visualizeSounds"));
                    });
                }
                finally { host.SetOption("nodeaf", "false"); }
            }
            InHost(CreatureTemplate.Type.DaddyLongLegs, daddy =>
            {
                Tick();
                Assert.Equal(0, daddy.deaf);
                // The daddy long legs is not deaf, yet a sound at x −10 makes no mark, where the
                // one at x 600 in the hearing test did.
                daddy.room.PlaySound(SoundID.Bomb_Explode, new Vector2(-10f, 300f));
                Assert.Empty(Part<List<PlayerHudStuff.VisualHeardSound>>("visualizeSounds"));
            });
        }

        [Fact]
        public void ArrowPointsAtTheHostAndMetersFollowIt()
        {
            // Needs the "moreslugcats" mod so the HUD has a hypothermia meter.
            GameFixture.WithMods(host, () => InHost(CreatureTemplate.Type.BlueLizard, lizard =>
            {
                HypothermiaMeter cold = Hud.parts.OfType<HypothermiaMeter>().Single();
                lizard.abstractCreature.Hypothermia = 0.6f;
                Player player = host.Player1.realizedCreature as Player;
                Tick("M");
                FSprite arrow = Part<FSprite>("arrow");
                Assert.True(arrow.isVisible);
                Assert.Equal(0f, arrow.rotation);
                // The arrow points straight down from 45 units above the host in screen space, in
                // the player's shortcut color.
                Assert.Equal(lizard.mainBodyChunk.pos - host.Game.cameras[0].pos + new Vector2(0f, 45f), arrow.GetPosition());
                Assert.Equal(player.ShortCutColor(), arrow.color);
                Assert.True(Part<FSprite>("gradient").isVisible);
                Assert.Null(player.room);
                Assert.Equal(host.Game.world.rainCycle.AmountLeft, Hud.rainMeter.fRain);
                // The meter shows the host's hypothermia, while the player's own stays 0.
                Assert.Equal(0.6f, cold.hypothermia);
                Assert.Equal(0f, player.Hypothermia);
                Assert.True(player.RevealMap);
                Assert.True(player.MapDiscoveryActive);
                // Adding jump and pick-up to map turns the map reveal off again.
                Tick("M J P");
                Assert.False(player.RevealMap);

                // A second parasitizing player with no body in a room: the map still draws and gives the room back.
                var p2 = new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.Slugcat), null, lizard.abstractCreature.pos, new EntityID(-1, 1));
                host.Game.session.Players.Add(p2);
                // The second player's host is an abstract lizard never realized, so neither
                // creature has a body.
                p2.vars().setControlled(new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.BlueLizard), null, lizard.abstractCreature.pos, host.Game.GetNewID()));
                Hud.map.Draw(1f);
                Assert.Null(player.room);
            }), "moreslugcats");
        }

        [Fact]
        public void NoPlayerArrowsOrNoHostHidesTheArrow()
        {
            try
            {
                host.SetOption("noPlayerArrows", "true");
                InHost(CreatureTemplate.Type.BlueLizard, lizard =>
                {
                    Tick(times: 2);
                    Assert.False(Part<FSprite>("arrow").isVisible);
                    // Turning the option off takes effect on the next tick.
                    host.SetOption("noPlayerArrows", "false");
                    Tick();
                    Assert.True(Part<FSprite>("arrow").isVisible);
                    for (int i = 0; i < 400 && host.Host != null; i++) Tick("J P M");
                    Assert.False(Main.isParasitizing(host.Player1));
                    Assert.False(Part<FSprite>("arrow").isVisible);
                });
            }
            finally { host.SetOption("noPlayerArrows", "false"); }

            // An arena HUD built from two bare containers still attaches its PlayerHudStuff part
            // to the first player's abstract creature.
            var arenaHud = new HUD.HUD(new[] { new FContainer(), new FContainer() }, host.RainWorld, host.Player1.realizedCreature as Player);
            arenaHud.InitMultiplayerHud(null);
            Assert.Same(host.Player1, arenaHud.parts.OfType<PlayerHudStuff>().Single().player);
        }

        [Fact]
        public void CameraFollowsTheHostForItsParasite()
        {
            InHost(CreatureTemplate.Type.BlueLizard, lizard =>
            {
                RoomCamera camera = host.Game.cameras[0];
                Player player = host.Player1.realizedCreature as Player;
                AbstractCreature other = new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.BlueLizard), null, lizard.abstractCreature.pos, host.Game.GetNewID());
                Assert.Same(lizard.abstractCreature, camera.followAbstractCreature);
                Assert.Same(player, host.Game.RealizedPlayerFollowedByCamera);
                // Returns the camera that follows the host, and null for a creature that no camera
                // follows.
                Assert.Same(camera, Main.GetMyCameraOrUnused(lizard.abstractCreature));
                Assert.Null(Main.GetMyCameraOrUnused(other));

                // Asking the camera to follow the player keeps it on the host, while the HUD owner
                // stays the player.
                camera.ChangeCameraToPlayer(host.Player1);
                Assert.Same(lizard.abstractCreature, camera.followAbstractCreature);
                Assert.Same(player, camera.hud.owner);

                // The camera still counts as the host's while it follows the parasite's own
                // abstract creature, or a creature marked dead.
                camera.followAbstractCreature = host.Player1;
                Assert.Same(camera, Main.GetMyCameraOrUnused(lizard.abstractCreature));
                camera.followAbstractCreature = other;
                other.state.alive = false;
                Assert.Same(camera, Main.GetMyCameraOrUnused(lizard.abstractCreature));
                Assert.Null(host.Game.RealizedPlayerFollowedByCamera);
            });
        }

        [Fact]
        public void PauseMenuControlTextDescribesTheHost()
        {
            // Builds a keyboard single-player control map on a plain Menu unless another menu is
            // given, and returns the pick-up instructions text.
            string Text(Menu.Menu menu = null) => new Menu.ControlMap(menu ?? new Menu.Menu(host.RainWorld.processManager), null, Vector2.zero, Options.ControlSetup.Preset.KeyboardSinglePlayer, true).pickupButtonInstructions.text;
            // The expected text uses Windows line endings, and every line ends with one.
            const string title = "Pick up / Eat button interactions:\r\n\r\n";
            const string head = title + "  - Tap to pick up objects\r\n";
            const string tail = "  - Hold with Jump and Map to exit current creature\r\n";
            InHost(CreatureTemplate.Type.BlueLizard, lizard =>
                Assert.Equal(head + "  - Hold to eat\r\n  - Hold with item in grasp to break it\r\n" + tail, Text()));
            // A daddy long legs host loses the eat and break lines but keeps the tap and exit
            // lines.
            InHost(CreatureTemplate.Type.DaddyLongLegs, daddy => Assert.Equal(head + tail, Text()));
            host.StartStory(cycle: 1);
            // With no host the only listed action is reviving dead creatures. On the modding menu
            // the text is the title alone.
            Assert.Equal(title + "  - Hold to revive dead creatures\r\n", Text());
            Assert.Equal(title, Text(new Menu.ModdingMenu(host.RainWorld.processManager)));
        }
    }
}
