using System;
using Example;
using QuasaRen;
using RWCustom;
using UnityEngine;
using Xunit;

namespace QuasaRen.Tests
{
    [Collection("game")]
    public class CreatureControlTestsB
    {
        readonly GameHost host;

        public CreatureControlTestsB(GameFixture fixture) { host = fixture.Host; }

        Room Room => host.Game.world.abstractRooms[0].realizedRoom;

        void Tick(string keys, int times = 1)
        {
            for (int i = 0; i < times; i++) host.Tick(GameHost.ParseInput(keys));
        }

        /// <summary>Starts a story with the creature lock on that type (the plug-in puts the parasite into a new one) and runs the body with the host.</summary>
        void AsHost<T>(CreatureTemplate.Type type, Action<T> body) where T : Creature
        {
            host.SetOption("creatureLock", type.value);
            try
            {
                host.StartStory();
                Tick("");
                body(Assert.IsAssignableFrom<T>(host.Host.realizedCreature));
            }
            finally
            {
                host.SetOption("creatureLock", "");
            }
        }

        /// <summary>Puts a new creature of that type into the room at a point, dead if asked.</summary>
        T Place<T>(CreatureTemplate.Type type, Vector2 pos, bool dead = false) where T : Creature
        {
            var abstractCreature = new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(type), null, Room.GetWorldCoordinate(pos), host.Game.GetNewID());
            Room.abstractRoom.AddEntity(abstractCreature);
            abstractCreature.RealizeInRoom();
            T creature = (T)abstractCreature.realizedCreature;
            foreach (BodyChunk chunk in creature.bodyChunks) chunk.HardSetPosition(pos);
            if (dead) creature.Die();
            return creature;
        }

        [Fact]
        public void J18_MirosBirdAimsItsHeadSnapsUpACorpseAndDropsItOnThrow()
        {
            AsHost<MirosBird>(CreatureTemplate.Type.MirosBird, bird =>
            {
                Tick("R", 3);
                float right = bird.Head.vel.x;
                Assert.True(right > 0f);
                Tick("L");
                Assert.True(bird.Head.vel.x < right);
                Assert.Equal(0.5f, bird.neck.retractFac);

                Creature corpse = Place<Creature>(CreatureTemplate.Type.Fly, bird.Head.pos + new Vector2(15f, 0f), dead: true);
                bird.JawSlamShut();
                Assert.Same(corpse, bird.grasps[0].grabbed);
                Tick("");
                Assert.Same(corpse, bird.grasps[0]?.grabbed);
                Tick("T");
                Assert.Null(bird.grasps[0]);
                Assert.Empty(corpse.grabbedBy);
            });
        }
    }
}
