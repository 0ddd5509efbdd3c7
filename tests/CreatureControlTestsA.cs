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
            host.SetOption("creatureLock", "KingVulture");
            try
            {
                host.StartStory();
                host.Tick(default(Player.InputPackage));
                var v = (Vulture)host.Host.realizedCreature;
                foreach (var line in new[] { "R", "R", "U", "U J", "U", "P", "", "", "", "", "", "", "", "", "", "P", "T", "", "T","T","T","T" })
                {
                    host.Tick(GameHost.ParseInput(line));
                    o.WriteLine($"{line}: flap={v.wingFlap} snap={v.snapFrames} cs={v.ChargingSnap} sn={v.Snapping} conn={v.lastConnection.destinationCoord} md={v.moveDirection} t0={v.tentacles[0].mode} hov={v.hoverStill} fuel={v.jetFuel} laser={v.isLaserActive()} tusk={v.kingTusks?.tusks[0].mode} eyes={v.kingTusks?.eyesHomeIn}");
                }
            }
            finally { host.SetOption("creatureLock", ""); }
        }
    }
}
