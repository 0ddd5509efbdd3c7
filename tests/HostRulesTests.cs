/*
 * Tests the rules the plug-in puts on the parasite and its host: how input reaches the host,
 * feeding and food meters, healing and sickness, death chances, damage, tutorials, saved data and
 * the creature lock. Start begins a story at a given cycle, runs one tick and returns the host's
 * realized creature, which is null in a cycle-1 story, where the parasite starts free. WithOptions
 * sets options only for the body it runs, and afterwards resets each key to a fixed value rather
 * than its earlier one: "" for creatureLock, "-1" for creatureLockID and "false" for any other
 * key. WinAndReadSickNext ends a cycle and reads one field of the saved host string.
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
    /// Shares the one game fixture and its host with the other "game" test classes.
    /// </summary>
    [Collection("game")]
    public class HostRulesTests
    {
        readonly GameHost host;
        public HostRulesTests(GameFixture fixture) { host = fixture.Host; }

        Player Parasite => (Player)host.Player1.realizedCreature;
        Room Room => host.Game.world.abstractRooms[0].realizedRoom;

        /// <summary>
        /// Feeds the same parsed input n times; with the defaults it runs one idle tick.
        /// </summary>
        void Tick(string keys = "", int n = 1)
        {
            for (int i = 0; i < n; i++) host.Tick(GameHost.ParseInput(keys));
        }

        /// <summary>A story session at that cycle, one tick run: on cycle 0 the parasite is in its first host.</summary>
        Creature Start(int cycle = 0)
        {
            host.StartStory(cycle);
            Tick();
            // Null-conditional: a free parasite has no host, and Start then returns null.
            return host.Host?.realizedCreature;
        }

        Creature Place(CreatureTemplate.Type type, Room room, Vector2 pos)
        {
            var abstractCreature = new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(type), null, room.GetWorldCoordinate(pos), host.Game.GetNewID());
            room.abstractRoom.AddEntity(abstractCreature);
            abstractCreature.RealizeInRoom();
            // Sets both pos and lastPos of each chunk to the given point.
            foreach (BodyChunk chunk in abstractCreature.realizedCreature.bodyChunks) chunk.pos = chunk.lastPos = pos;
            return abstractCreature.realizedCreature;
        }

        void WithOptions(Action body, params string[] keyValues)
        {
            try
            {
                // Options come as key, value pairs; an odd count makes keyValues[i + 1] throw.
                for (int i = 0; i < keyValues.Length; i += 2) host.SetOption(keyValues[i], keyValues[i + 1]);
                body();
            }
            finally
            {
                // The finally block resets the keys even when the body's asserts fail.
                for (int i = 0; i < keyValues.Length; i += 2)
                    host.SetOption(keyValues[i], keyValues[i] == "creatureLock" ? "" : keyValues[i] == "creatureLockID" ? "-1" : "false");
            }
        }

        /// <summary>Ends the cycle in a region and gives back the saved host's "sick next cycle" field.</summary>
        string WinAndReadSickNext(int cycle)
        {
            // The upcoming process is cleared and the cycle number set before Win, so the save is
            // written with the given cycle.
            host.Game.manager.upcomingProcess = null;
            host.Game.GetStorySession.saveState.cycleNumber = cycle;
            host.Game.Win(false, false);
            // Single throws unless exactly one saved string starts with the plug-in's entry name.
            string entry = host.Game.GetStorySession.saveState.unrecognizedSaveStrings.Single(e => e.StartsWith("PARASITIZEDENTITY"));
            // The entry is split on "<svB>" and field 13 is returned.
            return entry.Split(new[] { "<svB>" }, StringSplitOptions.None)[13];
        }

        [Fact]
        public void ControllerInputSteersTheHost_WithItsAiMuted()
        {
            Creature lizard = Start(0);
            // The first-cycle host is safari-controlled from the first tick.
            Assert.True(lizard.safariControlled);

            // Right with jump reaches the host as x = 1 and jump held, and the parasite's idle
            // counter stays 0 on that tick.
            Tick("R J");
            Assert.Equal(1, lizard.inputWithDiagonals.Value.x);
            Assert.True(lizard.inputWithDiagonals.Value.jmp);
            Assert.Equal(0, Parasite.touchedNoInputCounter);
            // Two idle ticks count the parasite's idle counter up to 2 and clear the host's input.
            Tick("", 2);
            Assert.Equal(2, Parasite.touchedNoInputCounter);
            Assert.True(lizard.lastInputWithDiagonals.Value.x == 0 && !lizard.inputWithDiagonals.Value.jmp);

            // The map key puts the lizard into its fighting stance.
            Tick("M");
            Assert.Equal(Lizard.Animation.FightingStance, ((Lizard)lizard).animation);
        }

        [Fact]
        public void MalnourishedParasiteSteersLate_DiagonalsSplitAndFreeCreaturesAreNotSteered()
        {
            Creature lizard = Start(0);
            Parasite.slugcatStats.malnourished = true;
            // A malnourished parasite passes nothing on the first tick: the host sees the input
            // only once it has been held for as many ticks as the parasite's input array is long.
            Tick("R U");
            Assert.Equal(0, lizard.inputWithDiagonals.Value.x);
            Tick("R U", Parasite.input.Length - 1);
            Assert.Equal(new IntVector2(1, 1), new IntVector2(lizard.inputWithDiagonals.Value.x, lizard.inputWithDiagonals.Value.y));
            // The diagonal input reaches the host as (1, 1), while the version without diagonals
            // keeps only one axis.
            Assert.Equal(1, Math.Abs(lizard.inputWithoutDiagonals.Value.x) + Math.Abs(lizard.inputWithoutDiagonals.Value.y));

            Creature other = Place(CreatureTemplate.Type.GreenLizard, Room, new Vector2(300, 50));
            // Marking another creature controlled without linking it to the parasite does not make
            // it steered.
            other.abstractCreature.controlled = true;
            Tick("R U");
            Assert.False(other.safariControlled);
            Assert.Null(other.inputWithDiagonals);
        }

        [Fact]
        public void HostEatsAHeldCorpseBiteByBite_FoodFillsTheParasiteThenTheHostMeter()
        {
            Creature lizard = Start(0);
            Creature corpse = Place(CreatureTemplate.Type.JetFish, Room, lizard.mainBodyChunk.pos);
            int meat = corpse.State.meatLeft;
            corpse.Die();
            // The parasite is one pip short of full and the host at half health before eating.
            Parasite.playerState.foodInStomach = Parasite.MaxFoodInStomach - 1;
            (lizard.State as HealthState).health = 0.5f;

            // One pip of the corpse fills the parasite and the remaining meat − 1 go to the host,
            // whose health rises by 0.0416 per meat: a corpse with 4 meat would give 0.5 + 0.1664
            // = 0.6664.
            Tick("P", 108); // the jaw opens fully, bites the corpse and eats it
            Assert.Same(corpse, lizard.grasps[0]?.grabbed);
            Assert.Equal(0, corpse.State.meatLeft);
            Assert.Equal(Parasite.MaxFoodInStomach, Parasite.FoodInStomach);
            Assert.Equal(meat - 1, lizard.vars().food);
            Assert.Equal(0.5f + meat * 0.0416f, (lizard.State as HealthState).health, 3);

            // Exactly one creature food meter is in the HUD, tracking the lizard with 7 pips; the
            // last two filled pips draw at scales 12 and 6 once multiplied by 16.
            CreatureFoodMeter meter = host.Game.cameras[0].hud.parts.OfType<CreatureFoodMeter>().Single();
            Assert.Same(lizard, meter.creature);
            Assert.Equal(7, meter.pips.Count);
            Assert.Equal(new[] { 12f, 6f }, new[] { meter.pips[meat - 2], meter.pips[meat - 1] }.Select(p => p.scale * 16f));

            WithOptions(() => // a full parasite's scavenger picks up an open seed cob: the host is fed, the parasite's body stays out of rooms
            {
                Start(0);
                Tick();
                Creature scav = host.Host.realizedCreature;
                Parasite.playerState.foodInStomach = Parasite.MaxFoodInStomach;
                var cob = new SeedCob.AbstractSeedCob(host.Game.world, null, scav.abstractCreature.pos, host.Game.GetNewID(), false, true);
                Room.abstractRoom.AddEntity(cob);
                cob.RealizeInRoom();
                foreach (BodyChunk c in cob.realizedObject.bodyChunks) c.pos = c.lastPos = scav.mainBodyChunk.pos;
                Room seen = null; // the room the HUD's food meter finds the parasite's body in
                // The probe records the parasite body's room at the first meter-circle update and
                // then runs the game's update.
                var probe = new On.HUD.FoodMeter.MeterCircle.hook_Update((orig, self) => { seen = seen ?? Parasite.room; orig(self); });
                // Six ticks of pick-up grab and eat the cob, and one idle tick follows before the
                // asserts.
                GameFixture.Beneath(typeof(HUD.FoodMeter.MeterCircle).GetMethod("Update"), probe, () => { Tick("P", 6); Tick(); });
                Assert.Equal(1, scav.vars().food);
                Assert.Null(seen);
            }, "creatureLock", "Scavenger");

            WithOptions(() => // a centipede eats a mushroom held at its forward end while its other end's grasp is empty
            {
                Start(0);
                Tick();
                var centi = (Centipede)host.Host.realizedCreature;
                // The forward end is chunk 0 when bodyDirection is true and the last chunk
                // otherwise; that end and the mushroom are moved 100 units right together.
                BodyChunk head = centi.bodyChunks[centi.bodyDirection ? 0 : centi.bodyChunks.Length - 1];
                head.pos = head.lastPos = head.pos + new Vector2(100f, 0f);
                var shroom = new AbstractPhysicalObject(host.Game.world, AbstractPhysicalObject.AbstractObjectType.Mushroom, null, centi.abstractCreature.pos, host.Game.GetNewID());
                Room.abstractRoom.AddEntity(shroom);
                shroom.RealizeInRoom();
                shroom.realizedObject.firstChunk.pos = shroom.realizedObject.firstChunk.lastPos = head.pos;
                // Seventy ticks of pick-up eat the mushroom, after which every grasp is empty.
                Tick("P", 70);
                Assert.True(shroom.realizedObject.slatedForDeletetion);
                Assert.All(centi.grasps, Assert.Null);
            }, "creatureLock", "Centipede");
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void OutsideADenAHostThatEatsShowsItsMeter_WhetherTheParasiteOrTheHostIsFed(bool parasiteFull)
        {
            Creature lizard = Start(0);
            // Run once with a hungry parasite and once with a full one.
            if (parasiteFull) Parasite.playerState.foodInStomach = Parasite.MaxFoodInStomach;
            Creature corpse = Place(CreatureTemplate.Type.JetFish, Room, lizard.mainBodyChunk.pos);
            corpse.Die();
            Tick("P", 8); // the jaw opens fully and bites the corpse
            Assert.Same(corpse, lizard.grasps[0]?.grabbed);
            // After 100 idle ticks the meter has faded out fully.
            Tick("", 100);
            CreatureFoodMeter meter = host.Game.cameras[0].hud.parts.OfType<CreatureFoodMeter>().Single();
            Assert.Equal(0f, meter.fade);

            // Host food is counted in quarters (food × 4 + quarterfood); pick-up runs for up to
            // 100 ticks until either the parasite's or the host's total changes.
            int food = Parasite.FoodInStomach, hostFood = lizard.vars().food * 4 + lizard.vars().quarterfood;
            for (int i = 0; i < 100 && Parasite.FoodInStomach == food && lizard.vars().food * 4 + lizard.vars().quarterfood == hostFood; i++) Tick("P");
            // The parasite's food changes only when it was not full, so a full parasite's pick-up
            // fed the host; either way the meter fades back in.
            Assert.NotEqual(parasiteFull, Parasite.FoodInStomach != food);
            Assert.True(meter.fade > 0f);
        }

        [Fact]
        public void MapWithThrowOrJumpMovesFoodBetweenParasiteAndHost_OnlyInADen()
        {
            Creature lizard = Start(0);
            Parasite.playerState.foodInStomach = 3;
            // Outside a den, 80 ticks of map with jump move no food.
            Tick("M J", 80);
            Assert.Equal(3, Parasite.FoodInStomach);

            // Registers a shelter den and moves the host's abstract and realized creature into it
            // at tile (10, 2).
            Main.validShelterDens.Add("EX_S01");
            var den = new RoomStuff.TemporaryRooms.AbstractDenRoom("EX_A01_DEN", new[] { 0 }, 1, -1, -1, -1, 0) { world = host.Game.world, size = new IntVector2(30, 20) };
            host.Game.world.abstractRooms = host.Game.world.abstractRooms.Concat(new AbstractRoom[] { den }).ToArray();
            host.Game.world.ActivateRoom(den);
            lizard.RemoveFromRoom();
            host.Host.Room.RemoveEntity(host.Host);
            host.Host.pos = new WorldCoordinate(den.index, 10, 2, -1);
            den.AddEntity(host.Host);
            lizard.PlaceInRoom(den.realizedRoom);

            // In the den, map with jump moves one pip from parasite to host, taking (3, 0) to (2,
            // 1); after an idle tick, map with throw moves it back to (3, 0).
            Tick("M J", 60);
            Assert.Equal((2, 1), (Parasite.FoodInStomach, lizard.vars().food));
            Tick();
            Tick("M T", 60);
            Assert.Equal((3, 0), (Parasite.FoodInStomach, lizard.vars().food));
        }

        [Fact]
        public void HostHealsToHalfHealthEvery60Ticks_AndASickHostWastesAway()
        {
            Creature lizard = Start(0);
            var health = (HealthState)lizard.State;
            health.health = 0.3f;
            Tick("", 120);
            // Healing happens once per 60 ticks in the room: two passes of 0.015 take 0.3 to 0.33.
            int passes = lizard.vars().timeinroom / 60;
            Assert.Equal(2, passes);
            Assert.Equal(0.3f + passes * 0.015f, health.health, 4);

            health.health = 0.6f;
            // At 0.6, above half health, 60 ticks add nothing.
            Tick("", 60);
            Assert.Equal(0.6f, health.health, 4);

            lizard.vars().sick = true;
            lizard.vars().sicktime = 4;
            // A sick host with sicktime 4 loses 4 × 0.0075 = 0.03 over the same 60 ticks, ending
            // at 0.57.
            Tick("", 60);
            Assert.Equal(0.6f - 4 * 0.0075f, health.health, 4);
        }

        [Fact]
        public void HostGrowsSickAfterEnoughCycles_UnlessControlTimeIsInfinite_AndSicknessTints()
        {
            Start(0);
            // The saved flag is false after cycle 2 and true after cycle 12, and stays false at 12
            // with infinite control time.
            Assert.Equal("False", WinAndReadSickNext(2));
            Start(0);
            Assert.Equal("True", WinAndReadSickNext(12));
            WithOptions(() =>
            {
                Start(0);
                Assert.Equal("False", WinAndReadSickNext(12));
            }, "infiniteControlTime", "true");

            Creature lizard = Start(0);
            lizard.vars().sicktime = 3;
            var sprite = new FSprite("Futile_White") { color = Color.white };
            Tick();
            // After one tick the leaser's sprites are replaced by a single white sprite, so the
            // next draw shows only the tint: with sicktime 3 it is white lerped toward the sick
            // color by 0.375.
            host.Game.cameras[0].spriteLeasers.Single(l => l.drawableObject == lizard.graphicsModule).sprites = new[] { sprite };
            Tick();
            Assert.Equal(Color.Lerp(Color.white, new Color(0.756f, 0.44f, 0.28f), 0.375f), sprite.color);
        }

        [Fact]
        public void FreeParasiteSurvivesADeathOnce_ThenTheSpentChanceLetsItDie()
        {
            Assert.Null(Start(1));
            // The first death is refused and starts a 3-tick cooldown; once it ends the chances
            // read 0 and the next Die kills the parasite and sets IsTrueGameOver.
            Parasite.Die();
            Assert.False(Parasite.dead);
            Assert.Equal(3, Parasite.vars().deathchancecooldown);
            Tick("", 3);
            Assert.Equal(0, Parasite.vars().deathchances);
            Parasite.Die();
            Assert.True(Parasite.dead);
            Assert.True(Main.IsTrueGameOver);

            Start(1);
            // In a fresh story a second Die one tick after the first also kills.
            Parasite.Die();
            Tick();
            Parasite.Die();
            Assert.True(Parasite.dead);
        }

        [Fact]
        public void ParasiteTakesAThirdOfStuns_AndBitesKillItOnlyWithLizardsInstaKill()
        {
            Start(1);
            // A stun of 100 leaves the parasite stunned for 35 ticks, and bites carry no death
            // multiplier.
            Parasite.Stun(100);
            Assert.Equal(35, Parasite.stun);
            Assert.Equal(0f, Parasite.DeathByBiteMultiplier());
            WithOptions(() =>
            {
                // With lizardsInstaKill on the multiplier is 100, and 0 again for a malnourished
                // parasite.
                Assert.Equal(100f, Parasite.DeathByBiteMultiplier());
                Parasite.slugcatStats.malnourished = true;
                Assert.Equal(0f, Parasite.DeathByBiteMultiplier());
            }, "lizardsInstaKill", "true");
        }

        [Fact]
        public void SpearsMissControlledHostsWithNoFriendlyFire_AndHostsHarmSlugcatsOnlyWhenAllowed()
        {
            Creature lizard = Start(0);
            Creature free = Place(CreatureTemplate.Type.GreenLizard, Room, new Vector2(300, 50));
            Creature pup = Place(MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.SlugNPC, Room, lizard.mainBodyChunk.pos);
            var spear = new AbstractSpear(host.Game.world, null, Room.GetWorldCoordinate(new Vector2(200, 50)), host.Game.GetNewID(), false, false);
            Room.abstractRoom.AddEntity(spear);
            spear.RealizeInRoom();
            var weapon = (Weapon)spear.realizedObject;
            // A spear thrown by a free lizard hits the controlled lizard normally; with
            // noFriendlyFire on it misses the host yet still hits the slugcat pup.
            weapon.Thrown(free, new Vector2(200, 50), null, new IntVector2(1, 0), 1f, false);
            Assert.True(weapon.HitThisObject(lizard));
            WithOptions(() =>
            {
                Assert.False(weapon.HitThisObject(lizard));
                Assert.True(weapon.HitThisObject(pup));
            }, "noFriendlyFire", "true");

            ((Lizard)lizard).Bite(pup.mainBodyChunk);
            Assert.Null(pup.killTag);
            Assert.Same(pup, lizard.grasps[0].grabbed);
            Assert.Null(((Player)pup).dangerGrasp);
            WithOptions(() =>
            {
                // The bite cooldown is cleared and the grasp dropped so a second bite can land
                // with the option on.
                lizard.vars().bitecooldown = 0;
                lizard.LoseAllGrasps();
                ((Lizard)lizard).Bite(pup.mainBodyChunk);
                Assert.Same(lizard.abstractCreature, pup.killTag);
                Assert.Same(lizard.grasps[0], ((Player)pup).dangerGrasp);
            }, "creaturesHarmPlayers", "true");
        }

        [Fact]
        public void FirstCycleStartsTheParasiteInsideANewBlueLizard()
        {
            // A cycle-0 story puts the parasite into a new blue lizard with ID number -1, linked
            // and followed by the camera, with the parasite's body left out of the room.
            Creature lizard = Start(0);
            Assert.Equal(CreatureTemplate.Type.BlueLizard, lizard.Template.type);
            Assert.Equal(-1, lizard.abstractCreature.ID.number);
            Assert.True(lizard.abstractCreature.controlled);
            Assert.Same(Parasite, lizard.vars().controller);
            Assert.Same(lizard.abstractCreature, host.Game.cameras[0].followAbstractCreature);
            Assert.DoesNotContain(host.Player1, Room.abstractRoom.creatures);
            Assert.Contains(lizard.abstractCreature, Room.abstractRoom.creatures);

            // In a cycle-1 story there is no host and the camera follows the parasite's player.
            Assert.Null(Start(1));
            Assert.Same(host.Player1, host.Game.cameras[0].followAbstractCreature);
        }

        [Fact]
        public void TutorialsAreShownOnceAndTheirFlagsSaved()
        {
            // Both lambdas read the current game each call, since every Start replaces it.
            Func<HUD.TextPrompt> prompt = () => host.Game.cameras[0].hud.textPrompt;
            Func<System.Collections.Generic.List<DeathPersistentSaveData.Tutorial>> flags = () => host.Game.GetStorySession.saveState.deathPersistentSaveData.tutorialMessages;
            // A free parasite's first cycle shows the kill tutorial and saves its flag at once.
            Start(1);
            Assert.StartsWith("To control creatures, you must kill them", prompt().messages.Single().text);
            Assert.Contains(Main.ParasiteControlTutorial, flags());

            WithOptions(() =>
            {
                // With controlOnConsumption the consumption text shows first, without the flag;
                // 391 ticks later the bite-force message follows and the flag is saved.
                Start(1);
                Assert.StartsWith("To control creatures, you must be consumed", prompt().messages.Single().text);
                Assert.DoesNotContain(Main.ParasiteControlTutorial, flags());
                Tick("", 170 + 220 + 1);
                Assert.StartsWith("Creatures who wield powerful bite forces", prompt().messages.Single().text);
                Assert.Contains(Main.ParasiteControlTutorial, flags());
            }, "controlOnConsumption", "true");

            Start(0);
            Assert.Empty(prompt().messages);
            // Reaching the food needed to hibernate while in a host shows the burst tutorial and
            // saves its flag.
            Parasite.playerState.foodInStomach = Parasite.slugcatStats.foodToHibernate;
            Tick();
            Assert.StartsWith("Hold Jump, Map and Pick up", prompt().messages.Single().text);
            Assert.Contains(Main.ParasiteBurstTutorial, flags());
        }

        [Fact]
        public void TutorialFlagsAndKarmaSurviveAWonCycleThroughTheSave()
        {
            // A save at cycle 1 with karma 2 and karma cap 4.
            host.RainWorld.progression.savedGame = "CYCLENUM<svB>1<svA>DEATHPERSISTENTSAVEDATA<svB>KARMA<dpB>2<dpA>KARMACAP<dpB>4<dpA>";
            host.StartStory(continueSave: true);
            Tick();
            Assert.StartsWith("To control creatures, you must kill them", host.Game.cameras[0].hud.textPrompt.messages.Single().text);
            host.Game.Win(false, false);

            // After the won cycle the save is loaded again: the tutorial is not shown twice, its
            // flag is kept and karma and cap are unchanged.
            host.StartStory(continueSave: true);
            Tick();
            Assert.DoesNotContain(host.Game.cameras[0].hud.textPrompt.messages, m => m.text.StartsWith("To control creatures"));
            Assert.Contains(Main.ParasiteControlTutorial, host.Game.GetStorySession.saveState.deathPersistentSaveData.tutorialMessages);
            Assert.Equal((2, 4), (Parasite.Karma, Parasite.KarmaCap));
        }

        [Fact]
        public void CreatureLockPutsAFreeParasiteIntoTheLockedCreature()
        {
            WithOptions(() =>
            {
                Assert.Null(Start(1));
                // After the start tick and 39 more the parasite is still free; two more ticks put
                // it in the cyan lizard with ID number 5.
                Tick("", 39);
                Assert.False(Main.isParasitizing(host.Player1));
                Tick("", 2);
                Creature locked = host.Host.realizedCreature;
                Assert.Equal(CreatureTemplate.Type.CyanLizard, locked.Template.type);
                Assert.Equal(5, locked.abstractCreature.ID.number);
                Assert.Same(locked.abstractCreature, host.Game.cameras[0].followAbstractCreature);
            }, "creatureLock", "CyanLizard", "creatureLockID", "5");
        }

        [Fact]
        public void LockedHostsCannotBurstNorGrowSick()
        {
            WithOptions(() =>
            {
                Creature locked = Start(0);
                Assert.Equal(CreatureTemplate.Type.CyanLizard, locked.Template.type);
                Parasite.playerState.foodInStomach = Parasite.MaxFoodInStomach;
                // 250 ticks of jump, map and pick-up with a full parasite start no burst and leave
                // the same host, and the saved flag stays false even at cycle 30.
                Tick("J M P", 250);
                Assert.Equal(0, locked.vars().bursttime);
                Assert.Same(locked.abstractCreature, host.Host);
                Assert.Equal("False", WinAndReadSickNext(30));
            }, "creatureLock", "CyanLizard");
        }
    }
}
