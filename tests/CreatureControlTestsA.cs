using System;
using Example;
using QuasaRen;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace QuasaRen.Tests
{
    [Collection("game")]
    public class CreatureControlTestsA
    {
        readonly GameHost host;
        readonly ITestOutputHelper o;

        public CreatureControlTestsA(GameFixture fixture, ITestOutputHelper o) { host = fixture.Host; this.o = o; }

        [Fact]
        public void Explore()
        {
            host.SetOption("creatureLock", "BlueLizard");
            try
            {
                host.StartStory();
                host.Tick(default(Player.InputPackage));
                var liz = (Lizard)host.Host.realizedCreature; liz.LegsGripping = 4;
                foreach (var line in new[] { "R", "R", "J", "J", "", "", "", "", "", "", "", "", "", "", "", "", "", "T", "", "P J", "P", "", "M" })
                {
                    host.Tick(GameHost.ParseInput(line));
                    o.WriteLine($"{line}: anim={liz.animation} vel0={liz.bodyChunks[0].vel} jm={liz.jumpModule != null} conn={liz.followingConnection.destinationCoord} grav={liz.applyGravity} aim={liz.vars().aim} tongue={liz.tongue?.state} jc={liz.jumpModule?.jumpCounter} jaw={liz.JawOpen} ttr={liz.timeToRemainInAnimation} jd={liz.vars().jumpdir} lim={liz.limbsAimFor}");
                }
            }
            finally { host.SetOption("creatureLock", ""); }
        }
    }
}
