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

        /// <summary>A host AI that reacts to noises.</summary>
        class HearingAI : DaddyAI, IAINoiseReaction { }

        /// <summary>
        /// Cycle 0 with the creature lock on that type: the plug-in starts the parasite inside a new
        /// creature of it. The stand-in templates carry no vision data, so the type's vision is set
        /// here and restored afterwards.
        /// </summary>
        void InHost(CreatureTemplate.Type type, float visualRadius, float movementVision, Action<Creature> test)
        {
            CreatureTemplate template = StaticWorld.GetCreatureTemplate(type);
            float radius = template.visualRadius, movement = template.movementBasedVision;
            template.visualRadius = visualRadius;
            template.movementBasedVision = movementVision;
            try
            {
                host.SetOption("creatureLock", type.value);
                host.StartStory();
                Tick();
                host.SetOption("creatureLock", "");
                Assert.Equal(type, host.Host.creatureTemplate.type);
                test(host.Host.realizedCreature);
            }
            finally
            {
                template.visualRadius = radius;
                template.movementBasedVision = movement;
                host.SetOption("creatureLock", "");
            }
        }

        void Tick(string keys = "", int times = 1)
        {
            for (int i = 0; i < times; i++) host.Tick(GameHost.ParseInput(keys));
        }

        HUD.HUD Hud => host.Game.cameras[0].hud;

        T Part<T>(string field) => (T)typeof(PlayerHudStuff).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            .GetValue(Hud.parts.OfType<PlayerHudStuff>().Single());

        FShader Shader(string name) => host.RainWorld.Shaders[name];

        static void GiveAI(Creature creature, bool hears)
        {
            DaddyAI ai = hears ? new HearingAI() : new DaddyAI();
            ai.creature = creature.abstractCreature;
            if (hears) ai.noiseTracker = new NoiseTracker { AI = ai };
            creature.abstractCreature.abstractAI = new AbstractCreatureAI(creature.abstractCreature.world, creature.abstractCreature) { RealAI = ai };
        }

        [Fact]
        public void J29_BlindHostBlackensPaletteAndGlows_MovementVisionHostGetsOverlay()
        {
            InHost(CreatureTemplate.Type.DaddyLongLegs, 0f, 0f, daddy =>
            {
                Tick(times: 10);
                Assert.True(Main.canApplyBlindness);
                Assert.False(Main.movementBasedVision);
                Texture2D palette = host.Game.cameras[0].paletteTexture;
                Assert.True(palette.appliedCount > 0);
                for (int x = 0; x < 32; x++)
                    for (int y = 0; y < 16; y++)
                        Assert.Equal(new Color(0f, 0f, 0f), palette.GetPixel(x, y));
                FSprite glow = Part<FSprite>("hologram");
                Assert.True(glow.isVisible);
                Assert.Same(Shader("BlindSilhouette"), glow.shader);
                Assert.Equal(30f, glow.scale);
                Assert.Equal(0.35f, glow.alpha, 4);
                Assert.Equal(daddy.mainBodyChunk.pos - host.Game.cameras[0].pos, glow.GetPosition());
                Assert.False(Part<FSprite>("movementvisionbackground").isVisible);
            });
            InHost(CreatureTemplate.Type.Centipede, 1f, 1f, centipede =>
            {
                Tick(times: 2);
                Assert.True(Main.canApplyBlindness && Main.movementBasedVision);
                Assert.True(host.Game.cameras[0].paletteTexture.appliedCount > 0);
                FSprite overlay = Part<FSprite>("movementvisionbackground");
                Assert.True(overlay.isVisible);
                Assert.Same(Shader("MovementVision"), overlay.shader);
                Assert.Equal(1f, overlay.alpha);
                Assert.False(Part<FSprite>("hologram").isVisible);
            });
        }
    }
}
