/*
 * Checks, on one shared game host, how the world reacts to the parasite and its host: creature AI
 * relationships and memory, scavenger pointing, pups, coop player choice, arena bites, sprite
 * drawing, iterators, gates, echoes, threat reading, void sea treatment and scavenger crafting.
 * Most tests start a story, spawn creatures with Place, take their AI from Mind with chosen
 * creatures already seen, and tick the game or call update methods directly. Options and mod
 * entries change only inside With and WithMod, whose finally blocks reset them. Probes installed
 * with GameFixture.Beneath record game state while a hooked method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using MoreSlugcats;
using QuasaRen;
using UnityEngine;
using Xunit;
using Obj = AbstractPhysicalObject.AbstractObjectType;
using Relation = CreatureTemplate.Relationship;

namespace QuasaRen.Tests
{
    /// <summary>
    /// xUnit runs tests in one collection one after another, not in parallel. That matters here
    /// because every test mutates the same host and static state such as ModManager.ActiveMods and
    /// the crafting recipes.
    /// </summary>
    [Collection("game")]
    public class WorldReactionTests
    {
        /// <summary>
        /// One game instance comes from the fixture and is reused by every test. Tests call
        /// StartStory on it instead of building a new game.
        /// </summary>
        readonly GameHost host;

        public WorldReactionTests(GameFixture fixture) { host = fixture.Host; }

        /// <summary>
        /// Spawns a creature of the given type in player one's current room, at tile x and row 2.
        /// It is added and realized so that it has a body and a real AI. Callers pass distinct x
        /// values (30 + i, 10 + i) so spawned creatures stand on separate tiles.
        /// </summary>
        AbstractCreature Place(CreatureTemplate.Type type, int x = 30)
        {
            var creature = new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(type), null, new WorldCoordinate(host.Player1.Room.index, x, 2, -1), host.Game.GetNewID());
            host.Player1.Room.AddEntity(creature);
            // Realizing is required before Mind can be used, because Mind reads the realized AI.
            creature.RealizeInRoom();
            return creature;
        }

        /// <summary>The creature's own AI, whose tracker sees the given creatures.</summary>
        static T Mind<T>(AbstractCreature creature, params AbstractCreature[] seen) where T : ArtificialIntelligence
        {
            // The cast throws if T is not the creature's AI class. RealAI exists only for a
            // realized creature.
            var ai = (T)creature.abstractAI.RealAI;
            // Each sighting gives the tracker a representation of that creature. Rel looks that
            // representation up.
            foreach (AbstractCreature other in seen) ai.tracker.SeeCreature(other);
            return ai;
        }

        /// <summary>
        /// Builds a free-standing relationship with no owning tracker and a default starting
        /// relation. Passing it to UpdateDynamicRelationship makes the AI compute a fresh relation
        /// toward the target from its tracker representation.
        /// </summary>
        static RelationshipTracker.DynamicRelationship Rel(ArtificialIntelligence ai, AbstractCreature target) =>
            new RelationshipTracker.DynamicRelationship(null, ai.tracker.RepresentationForCreature(target, true), default(Relation));

        /// <summary>
        /// The option is set for the run action only. The finally block writes back the given
        /// restore value, not whatever was in force before, so callers pass the default. For
        /// example, With("randomKnowledge", "false", "true", …) leaves "true" behind even if an
        /// assertion throws.
        /// </summary>
        void With(string key, string value, string restore, Action run)
        {
            try { host.SetOption(key, value); run(); }
            finally { host.SetOption(key, restore); }
        }

        /// <summary>
        /// Adds a mod entry with this id so code that checks active mods sees it. RemoveAll then
        /// drops every entry with that id, even when run throws.
        /// </summary>
        static void WithMod(string id, Action run)
        {
            ModManager.ActiveMods.Add(new ModManager.Mod { id = id, name = id });
            try { run(); }
            finally { ModManager.ActiveMods.RemoveAll(m => m.id == id); }
        }

        /// <summary>
        /// True when the onlooker's remembered list has an entry whose id equals the given
        /// creature's entity ID number. The parameter named host shadows the field.
        /// </summary>
        static bool Remembers(AbstractCreature onlooker, AbstractCreature host) =>
            onlooker.vars().knownparasitizedcreatures.Any(m => m.id == host.ID.number);

        /// <summary>
        /// Eight scavengers watch the parasitized lizard break a held rock. Some of them, but not
        /// all, learn of the parasite. Every one that learns ignores the lizard, and every one that
        /// does not learn keeps some other relation.
        /// </summary>
        [Fact]
        public void OnlookersOfAHostBreakingAnItemMayLearnOfTheParasiteAndThenIgnoreTheHost()
        {
            host.StartStory();
            host.Tick(default);
            AbstractCreature lizard = host.Host;
            List<ScavengerAI> scavs = Enumerable.Range(0, 8).Select(i => Mind<ScavengerAI>(Place(CreatureTemplate.Type.Scavenger, 30 + i), lizard)).ToList();
            var rock = new AbstractPhysicalObject(host.Game.world, Obj.Rock, null, lizard.pos, host.Game.GetNewID());
            host.Player1.Room.AddEntity(rock);
            rock.RealizeInRoom();
            lizard.realizedCreature.Grab(rock.realizedObject, 0, 0, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 1f, true, false);

            // Seeding Unity's random generator makes the per-scavenger outcome repeat from run to
            // run.
            UnityEngine.Random.InitState(1);
            for (int i = 0; i < 40; i++) host.Tick(GameHost.ParseInput("P"));

            Assert.Null(lizard.realizedCreature.grasps[0]);
            List<ScavengerAI> knowing = scavs.Where(ai => Remembers(ai.creature, lizard)).ToList();
            // With 8 scavengers, the range is 1 to 7: at least one learned and at least one did
            // not.
            Assert.InRange(knowing.Count, 1, scavs.Count - 1);
            foreach (ScavengerAI ai in scavs)
                Assert.Equal(knowing.Contains(ai), ai.UpdateDynamicRelationship(Rel(ai, lizard)).type == Relation.Type.Ignores);
        }

        [Fact]
        public void KnowledgeIsRolledOnlyWithRandomKnowledge_AndLizardsThatKnowTurnOnTheParasite()
        {
            // controlOnConsumption stays on for both passes and is reset to "false" at the end.
            With("controlOnConsumption", "true", "false", () =>
            {
                // The first pass has randomKnowledge "true" and the second "false". The option is
                // reset to "true" after each pass.
                foreach (bool random in new[] { true, false })
                    With("randomKnowledge", random.ToString(), "true", () =>
                    {
                        host.StartStory(1);
                        // Thirty green lizards at x 10 to 39 give the random pass room for both
                        // knowing and unknowing lizards.
                        List<AbstractCreature> greens = Enumerable.Range(0, 30).Select(i => Place(CreatureTemplate.Type.GreenLizard, 10 + i)).ToList();
                        AbstractCreature train = Place(MoreSlugcatsEnums.CreatureTemplateType.TrainLizard), red = Place(CreatureTemplate.Type.RedLizard);
                        host.Tick(default);

                        int knowing = greens.Count(Main.knowsAboutParasite);
                        // With random knowledge, 1 to 29 of the 30 know. Without it, exactly 0
                        // know.
                        Assert.InRange(knowing, random ? 1 : 0, random ? greens.Count - 1 : 0);
                        // In both passes the train lizard knows and the red lizard does not, so
                        // these two do not depend on the roll.
                        Assert.True(Main.knowsAboutParasite(train));
                        Assert.False(Main.knowsAboutParasite(red));

                        // Returns the lizard's relation to player one after its AI has been made
                        // to see player one.
                        Relation Toward(AbstractCreature lizard)
                        {
                            LizardAI ai = Mind<LizardAI>(lizard, host.Player1);
                            return ai.UpdateDynamicRelationship(Rel(ai, host.Player1));
                        }
                        // The template-level relation toward the player's template. Lizards that
                        // do not know must keep exactly this relation.
                        Relation Kinds(AbstractCreature lizard) => lizard.creatureTemplate.CreatureRelationship(host.Player1.creatureTemplate);
                        // A knowing train lizard's relation is fixed at Eats with intensity 0.45.
                        Assert.Equal(new Relation(Relation.Type.Eats, 0.45f), Toward(train));
                        Assert.Equal(Kinds(red), Toward(red));
                        AbstractCreature unknowing = greens.First(g => !Main.knowsAboutParasite(g));
                        Assert.Equal(Kinds(unknowing), Toward(unknowing));
                        // Only the random pass has a knowing green, so the guard keeps First from
                        // throwing when none know. Such a lizard ignores the player with intensity
                        // 0.25.
                        if (random) Assert.Equal(new Relation(Relation.Type.Ignores, 0.25f), Toward(greens.First(Main.knowsAboutParasite)));
                    });
            });
        }

        /// <summary>
        /// A scavenger that remembers the host is forced to reveal it, and a second scavenger that
        /// watches it learns. A scavenger steered by player one points while jump and pick-up are
        /// held together.
        /// </summary>
        [Fact]
        public void AScavengerThatKnowsPointsTheHostOutToTheOthers_AndASteeredOnePointsOnJumpAndPickUp()
        {
            host.StartStory();
            host.Tick(default);
            AbstractCreature lizard = host.Host;
            ScavengerAI teller = Mind<ScavengerAI>(Place(CreatureTemplate.Type.Scavenger, 30), lizard, host.Player1);
            ScavengerAI other = Mind<ScavengerAI>(Place(CreatureTemplate.Type.Scavenger, 32), teller.creature);
            Rel(teller, host.Player1);
            // Plants the memory directly: the entry's id is the lizard's entity ID number, which
            // is what Remembers compares.
            teller.creature.vars().knownparasitizedcreatures.Add(new Main.ParasiteVariables.RememberedParasiticCreature(lizard.ID.number, 0));
            teller.creature.vars().forcereveal = true;

            host.Tick(default);
            // One tick after forcereveal is set, the teller plays the revealing animation.
            Assert.IsType<ScavengerStuff.RevealingParasite>(teller.scavenger.animation);
            // The loop stops as soon as the other scavenger learns. The bound of 100 ticks ends a
            // failing run instead of hanging.
            for (int i = 0; i < 100 && !Remembers(other.creature, lizard); i++) host.Tick(default);
            Assert.True(Remembers(other.creature, lizard));
            Assert.Null(host.Player1.realizedCreature.room);
            var p2 = new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.Slugcat), null, host.Player1.pos, new EntityID(-1, 1));
            host.Game.session.Players.Add(p2); // a second parasite whose body is not realized
            // The controlled lizard is created but never realized or added to a room.
            p2.vars().setControlled(new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.GreenLizard), null, p2.pos, host.Game.GetNewID()));
            teller.Update();
            Assert.Null(host.Player1.realizedCreature.room);
            // Removing p2 keeps it out of the steering steps below.
            host.Game.session.Players.Remove(p2);

            // The Scavenger object is taken before steering begins and is read afterwards to check
            // pointing.
            Scavenger steered = other.scavenger;
            host.Player1.vars().setControlled(other.creature);
            // J and P together turn pointing on. J alone on the next tick turns it off. The
            // teller, which nobody steers, never points.
            host.Tick(GameHost.ParseInput("J P"));
            Assert.True(steered.IsControlPointing);
            host.Tick(GameHost.ParseInput("J"));
            Assert.False(steered.IsControlPointing);
            Assert.False(teller.scavenger.IsControlPointing);
        }

        /// <summary>
        /// A vulture that has seen the lizard watches the parasite leave its host and then
        /// remembers the lizard.
        /// </summary>
        [Fact]
        public void AVultureThatSeesTheParasiteBurstOutOfItsHostLearnsOfIt()
        {
            host.StartStory();
            host.Tick(default);
            AbstractCreature lizard = host.Host;
            VultureAI vulture = Mind<VultureAI>(Place(CreatureTemplate.Type.Vulture), lizard);
            // Holding J, P and M is ticked for up to 400 ticks and stops early once host.Host is
            // null.
            for (int i = 0; i < 400 && host.Host != null; i++) host.Tick(GameHost.ParseInput("J P M"));
            Assert.Null(host.Host);
            Assert.True(Remembers(vulture.creature, lizard));
        }

        /// <summary>
        /// A pup starts afraid of the host. After being held by the host and with player one as its
        /// friend, it ignores the host. Held pups follow steering input, and beating the Gourmand
        /// campaign fully raises the pup cap to 3.
        /// </summary>
        [Fact]
        public void APupUsedToTheParasiteIgnoresAndRidesWithTheHost_AndTheCampaignAllowsThreePups()
        {
            host.StartStory();
            host.Tick(default);
            AbstractCreature lizard = host.Host;
            AbstractCreature pupCreature = Place(MoreSlugcatsEnums.CreatureTemplateType.SlugNPC, 32);
            var pup = (Player)pupCreature.realizedCreature;
            SlugNPCAI ai = Mind<SlugNPCAI>(pupCreature, lizard);
            RelationshipTracker.DynamicRelationship seen = Rel(ai, lizard);
            // The track state starts with annoyingThreat at 1, so the later reset to 0 can be
            // seen.
            seen.state = new SlugNPCAI.SlugNPCTrackState { annoyingThreat = 1f };

            // Before it gets used to the parasite, the pup is Afraid and its threat value is left
            // at 1.
            Assert.Equal(Relation.Type.Afraid, ai.UpdateDynamicRelationship(seen).type);
            Assert.Equal(1f, ((SlugNPCAI.SlugNPCTrackState)seen.state).annoyingThreat);
            Assert.False(pupCreature.vars().usedToParasite);
            // The pup is moved onto the lizard's main chunk so the lizard can grab it.
            foreach (BodyChunk chunk in pup.bodyChunks) chunk.HardSetPosition(lizard.realizedCreature.mainBodyChunk.pos);
            lizard.realizedCreature.Grab(pup, 0, 0, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 1f, true, true);
            // One tick while held raises usedToParasiteCounter from 0 to 1.
            host.Tick(default);
            Assert.Equal(1, pupCreature.vars().usedToParasiteCounter);
            ai.friendTracker.friend = host.Player1.realizedCreature;
            // Now the relation is Ignores at 0, the threat is cleared to 0 and usedToParasite is
            // set.
            Assert.Equal(new Relation(Relation.Type.Ignores, 0f), ai.UpdateDynamicRelationship(seen));
            Assert.Equal(0f, ((SlugNPCAI.SlugNPCTrackState)seen.state).annoyingThreat);
            Assert.True(pupCreature.vars().usedToParasite);

            // While held, R and J give the pup input x = 1 with jump and no pick-up.
            host.Tick(GameHost.ParseInput("R J"));
            Assert.Equal(SlugNPCAI.BehaviorType.BeingHeld, ai.behaviorType);
            Assert.True(pup.input[0].x == 1 && pup.input[0].jmp && !pup.input[0].pckp);

            var progress = host.RainWorld.progression.miscProgressionData;
            try
            {
                // The flag is reset in finally so a failed assertion does not leak into later
                // tests.
                progress.beaten_Gourmand_Full = true;
                Assert.Equal(3, host.Game.GetStorySession.slugPupMaxCount);
            }
            finally { progress.beaten_Gourmand_Full = false; }
        }

        /// <summary>
        /// The pup cap is 0 by default and 3 with the slugpup cheat unlocked. It drops back to 0
        /// when slugpupSpawns is off.
        /// </summary>
        [Fact]
        public void ThePupCapNeedsSlugpupSpawnsAndAnUnlock()
        {
            host.StartStory(1);
            StoryGameSession session = host.Game.GetStorySession;
            Assert.Equal(0, session.slugPupMaxCount);
            try
            {
                // A static setting, so the finally block must turn it off again for the other
                // tests.
                MoreSlugcats.MoreSlugcats.chtUnlockSlugpups.Value = true;
                Assert.Equal(3, session.slugPupMaxCount);
                With("slugpupSpawns", "false", "true", () => Assert.Equal(0, session.slugPupMaxCount));
            }
            finally { MoreSlugcats.MoreSlugcats.chtUnlockSlugpups.Value = false; }
        }

        /// <summary>
        /// In coop, the first alive player not steering a host is chosen, and so is the first one
        /// in a shelter. Without the coop mod, player one is chosen even while it steers a host.
        /// </summary>
        [Fact]
        public void InCoopTheFirstFreePlayerIsPickedOverTheParasitizingOne()
        {
            host.StartStory();
            host.Tick(default);
            AbstractCreature p1 = host.Player1;
            var p2 = new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.Slugcat), null, p1.pos, new EntityID(-1, 1));
            // p2 is created with the parasite's character name but controls nothing, so it counts
            // as the free player.
            p2.state = new PlayerState(p2, 1, Main.parasitename, false);
            host.Game.session.Players.Add(p2);
            p1.Room.AddEntity(p2);
            p2.RealizeInRoom();

            Assert.Same(p1, Main.FirstAliveNonParasitizedPlayer);
            Assert.Same(p1, Main.FirstPlayerInShelter);
            WithMod("jollycoop", () =>
            {
                // With the coop mod, p2 wins because player one is steering the host.
                Assert.Same(p2, Main.FirstAliveNonParasitizedPlayer);
                // The room must be a shelter for FirstPlayerInShelter to pick anyone from it.
                p1.Room.shelter = true;
                Assert.Same(p2, Main.FirstPlayerInShelter);
                // Once player one controls nothing, it is first in the player list and is picked
                // again.
                host.Player1.vars().clearControlled();
                Assert.Same(p1, Main.FirstAliveNonParasitizedPlayer);
                Assert.Same(p1, Main.FirstPlayerInShelter);
            });
        }

        /// <summary>
        /// A bite multiplier of 0 in story becomes 100 in arena. While the active-player count runs
        /// with controlOnConsumption on, the player's danger grasp reads as null, and it is put
        /// back afterwards.
        /// </summary>
        [Fact]
        public void InArenaABiteAlwaysKillsTheParasite_AndItsDangerGraspIsHiddenFromTheActivePlayerCount()
        {
            host.StartStory(1);
            var player = (Player)host.Player1.realizedCreature;
            Assert.Equal(0f, player.DeathByBiteMultiplier());
            var arena = new ArenaGameSession(host.Game);
            arena.Players.AddRange(host.Game.Players);
            // The session is replaced by the arena one. Later tests start a new story.
            host.Game.session = arena;
            Assert.Equal(100f, player.DeathByBiteMultiplier());

            AbstractCreature lizard = Place(CreatureTemplate.Type.GreenLizard);
            lizard.realizedCreature.Grab(player, 0, 0, Creature.Grasp.Shareability.CanOnlyShareWithNonExclusive, 1f, true, false);
            Creature.Grasp grasp = player.dangerGrasp;
            Assert.Same(lizard.realizedCreature.grasps[0], grasp);
            Creature.Grasp duringCount = grasp;
            // The probe records dangerGrasp as seen inside PlayersStillActive, before calling the
            // original method.
            var probe = new On.ArenaGameSession.hook_PlayersStillActive((orig, self, add, losers) => { duringCount = player.dangerGrasp; return orig(self, add, losers); });
            GameFixture.Beneath(typeof(ArenaGameSession).GetMethod("PlayersStillActive"), probe, () =>
            {
                // With the option on, one player counts as still active and the grasp is hidden
                // during the count.
                With("controlOnConsumption", "true", "false", () => Assert.Equal(1, arena.PlayersStillActive(false, false)));
                Assert.Null(duringCount);
                // After the call, the same grasp object is back on the player.
                Assert.Same(grasp, player.dangerGrasp);
                // With the option reset to false, the probe sees the real grasp during the count.
                arena.PlayersStillActive(false, false);
                Assert.Same(grasp, duringCount);
            });
        }

        /// <summary>
        /// The same drawing checks run twice: once plain and once with the dressmyslugcat mod entry
        /// active.
        /// </summary>
        [Fact]
        public void TheParasiteWearsAMaskAndABlinkingCameraLight_AlsoWithTheCustomisationPlugin()
        {
            DrawMaskAndLight();
            GameFixture.WithMods(host, DrawMaskAndLight, "dressmyslugcat");
        }

        /// <summary>
        /// The player's sprites gain a mask and a camera light as the last two of 12. In the
        /// Midground container the mask sits right below the face sprite and the light right above
        /// it. Both follow the head and face sprites' element names and positions. The light shows
        /// while timeinroom % 50 is 25 or more.
        /// </summary>
        void DrawMaskAndLight()
        {
            host.StartStory(1);
            host.Tick(default);
            var player = (Player)host.Player1.realizedCreature;
            RoomCamera cam = host.Game.cameras[0];
            // Single throws unless the camera has exactly one leaser for the player's graphics.
            FSprite[] sprites = cam.spriteLeasers.Single(l => l.drawableObject == player.graphicsModule).sprites;
            FSprite head = sprites[3], face = sprites[9], mask = sprites[sprites.Length - 2], light = sprites[sprites.Length - 1];
            Assert.Equal(12, sprites.Length);
            Assert.Equal(new[] { "HeadA0ParasiteMask", "FaceA0CamLight" }, new[] { mask.element.name, light.element.name });
            Assert.True(mask.isVisible);
            Assert.False(light.isVisible);
            List<FNode> layer = cam.ReturnFContainer("Midground").childNodes;
            // In a Futile container, later children draw over earlier ones. Index face − 1 puts
            // the mask under the face, and face + 1 puts the light over it.
            Assert.Equal(layer.IndexOf(face) - 1, layer.IndexOf(mask));
            Assert.Equal(layer.IndexOf(face) + 1, layer.IndexOf(light));

            head.SetElementByName("HeadC4");
            head.SetPosition(12f, 34f);
            face.SetElementByName("PFaceA2");
            face.SetPosition(15f, 36f);
            while (player.vars().timeinroom % 50 < 25) host.Tick(default);
            // In this case the head's HeadC4 gives mask HeadA4ParasiteMask, and the face's PFaceA2
            // gives light FaceA2CamLight.
            Assert.Equal("HeadA4ParasiteMask", mask.element.name);
            Assert.Equal("FaceA2CamLight", light.element.name);
            Assert.True(mask.isVisible && light.isVisible);
            // The mask copies the head position (12, 34) and the light copies the face position
            // (15, 36).
            Assert.Equal(head.GetPosition(), mask.GetPosition());
            Assert.Equal(face.GetPosition(), light.GetPosition());

            while (player.vars().timeinroom % 50 >= 25) host.Tick(default);
            // Once the phase wraps below 25, the light hides again.
            Assert.False(light.isVisible);

            face.SetElementByName("FaceStunned");
            while (player.vars().timeinroom % 50 < 25) host.Tick(default);
            // A FaceStunned face is drawn as FaceA0, and the light follows with FaceA0CamLight.
            Assert.Equal(new[] { "FaceA0", "FaceA0CamLight" }, new[] { face.element.name, light.element.name });
        }

        /// <summary>
        /// Builds an oracle with the given id in player one's realized room, with one chunk at tile
        /// (24, 14). Its behavior is bound to player one's body.
        /// </summary>
        SSOracleBehavior Iterator(Oracle.OracleID id)
        {
            Room room = host.Player1.Room.realizedRoom;
            var oracle = new Oracle(new AbstractPhysicalObject(host.Game.world, null, null, host.Player1.pos, host.Game.GetNewID()), room, id);
            oracle.bodyChunks = new[] { new BodyChunk(oracle, 0, room.MiddleOfTile(24, 14), 10f, 1f) };
            return oracle.oracleBehavior = new SSOracleBehavior(oracle) { player = (Player)host.Player1.realizedCreature };
        }

        /// <summary>
        /// An SS meeting without the mark moves from the shocked stage to giving the mark within 21
        /// updates. Talk follows after that, and the iterator keeps its distance. The host lizard
        /// is pulled toward the iterator and stunned, while the parasite's body stays out of the
        /// room.
        /// </summary>
        [Fact]
        public void TheIteratorGivesTheParasiteTheMarkAndPullsItsHostIn()
        {
            host.StartStory();
            host.Tick(default);
            SSOracleBehavior iterator = Iterator(Oracle.OracleID.SS);
            iterator.NewAction(SSOracleBehavior.Action.MeetWhite_Shocked);
            iterator.currSubBehavior = new SSOracleBehavior.SSOracleMeetWhite(iterator);
            for (int i = 0; i < 21; i++) iterator.Update(false);
            Assert.Equal(SSOracleBehavior.Action.General_GiveMark, iterator.action);
            Assert.Equal(SSOracleBehavior.Action.General_MarkTalk, iterator.afterGiveMarkAction);
            Assert.Equal(SSOracleBehavior.MovementBehavior.KeepDistance, iterator.movementBehavior);

            Creature lizard = host.Host.realizedCreature;
            // The direction is taken before the updates. A positive dot product with the later
            // velocity means the lizard moves toward the oracle.
            Vector2 towardIterator = iterator.oracle.firstChunk.pos - lizard.mainBodyChunk.pos;
            for (int i = 0; i < 95; i++) iterator.Update(false);
            Assert.True(Vector2.Dot(lizard.mainBodyChunk.vel, towardIterator) > 0f);
            Assert.True(lizard.stun > 0);
            Assert.Null(iterator.player.room);

            // With the mark already held, the same 21 updates skip straight to MarkTalk.
            host.Game.GetStorySession.saveState.deathPersistentSaveData.theMark = true;
            iterator = Iterator(Oracle.OracleID.SS);
            iterator.NewAction(SSOracleBehavior.Action.MeetWhite_Shocked);
            iterator.currSubBehavior = new SSOracleBehavior.SSOracleMeetWhite(iterator);
            for (int i = 0; i < 21; i++) iterator.Update(false);
            Assert.Equal(SSOracleBehavior.Action.General_MarkTalk, iterator.action);
        }

        /// <summary>
        /// A first DM sleepover locks shortcuts and counts an encounter without the mark. A later
        /// visit with the mark counts both encounters and adds one greeting message. Talks start at
        /// index 1 for DM and 4 for SS, and the after-mark conversation has 7 events.
        /// </summary>
        [Fact]
        public void FirstVisitLocksTheParasiteInAndLaterVisitsGreetIt_AndTheMoonOnlyHums()
        {
            host.StartStory(1);
            SaveState save = host.Game.GetStorySession.saveState;
            SSOracleBehavior iterator = Iterator(MoreSlugcatsEnums.OracleID.DM);
            var first = new SSOracleBehavior.SSSleepoverBehavior(iterator);
            Assert.True(first.gravOn && first.firstMetOnThisCycle && iterator.shortcutsLocked);
            Assert.Equal(1f, iterator.getToWorking);
            Assert.True(iterator.voice.requireActiveUpkeep);
            iterator.currSubBehavior = first;
            iterator.NewAction(MoreSlugcatsEnums.SSOracleBehaviorAction.Moon_SlumberParty);
            iterator.Update(false); // met without the mark: the first visit with it still gets the full meeting
            // One encounter is counted in total, and none with the mark.
            Assert.Equal((1, 0), (save.miscWorldSaveData.SLOracleState.playerEncounters, save.miscWorldSaveData.SLOracleState.playerEncountersWithMark));
            save.deathPersistentSaveData.theMark = true;
            // With the mark, a fresh sleepover still counts as the first meeting this cycle.
            Assert.True(new SSOracleBehavior.SSSleepoverBehavior(iterator).firstMetOnThisCycle);

            save.miscWorldSaveData.SLOracleState.playerEncounters = 1;
            save.miscWorldSaveData.SLOracleState.playerEncountersWithMark = 1;
            save.deathPersistentSaveData.theMark = true;
            int said = iterator.dialogBox.messages.Count;
            new SSOracleBehavior.SSSleepoverBehavior(iterator);
            // From counts of 1 and 1, building a sleepover raises both to 2.
            Assert.Equal(2, save.miscWorldSaveData.SLOracleState.playerEncounters);
            Assert.Equal(2, save.miscWorldSaveData.SLOracleState.playerEncountersWithMark);
            Assert.Equal(said + 1, iterator.dialogBox.messages.Count);

            iterator.NewAction(SSOracleBehavior.Action.MeetWhite_Talking);
            var talk = new SSOracleBehavior.SSOracleMeetWhite(iterator);
            talk.NextCommunication();
            // On DM, talk begins at index 1 after a pause of 10.
            Assert.Equal(1, talk.communicationIndex);
            Assert.Equal(10, talk.communicationPause);
            Assert.True(talk.voice.requireActiveUpkeep);
            talk = new SSOracleBehavior.SSOracleMeetWhite(Iterator(Oracle.OracleID.SS));
            talk.owner.NewAction(SSOracleBehavior.Action.MeetWhite_Talking);
            talk.NextCommunication();
            // On SS, the same call lands on index 4.
            Assert.Equal(4, talk.communicationIndex);

            iterator = Iterator(MoreSlugcatsEnums.OracleID.DM);
            iterator.NewAction(MoreSlugcatsEnums.SSOracleBehaviorAction.Moon_AfterGiveMark);
            iterator.currSubBehavior = new SSOracleBehavior.SSOracleMeetWhite(iterator);
            for (int i = 0; i < 80; i++) iterator.Update(false);
            Assert.Equal(MoreSlugcatsEnums.ConversationID.MoonGiveMarkAfter, iterator.conversation.id);
            Assert.Equal(7, iterator.conversation.events.Count); // the plug-in's own warning
        }

        /// <summary>
        /// The Outer Expanse gate opens only when both the moreslugcats mod entry and the
        /// beaten_Gourmand flag are present. An echo spawned in the den room is removed, while one
        /// elsewhere stays.
        /// </summary>
        [Fact]
        public void TheOuterExpanseGateOpensForTheParasiteAfterGourmand_AndAnEchoAtTheDenIsSentAway()
        {
            host.StartStory(1);
            var gate = new RegionGate(host.Player1.Room.realizedRoom);
            var progress = host.RainWorld.progression.miscProgressionData;
            try
            {
                WithMod("moreslugcats", () => Assert.False(gate.customOEGateRequirements()));
                progress.beaten_Gourmand = true;
                Assert.False(gate.customOEGateRequirements());
                WithMod("moreslugcats", () => Assert.True(gate.customOEGateRequirements()));
            }
            finally { progress.beaten_Gourmand = false; }

            World world = host.Game.world;
            // The den is set to player one's current room, so the second echo below lands in the
            // den.
            host.Game.GetStorySession.saveState.denPosition = host.Player1.Room.name;
            world.worldGhost = new GhostWorldPresence(world, new AbstractRoom("EX_ECHO", new int[0], 5, -1, -1, -1) { world = world });
            // An echo in another room stays spawned.
            world.SpawnGhost();
            Assert.NotNull(world.worldGhost);
            world.worldGhost = new GhostWorldPresence(world, host.Player1.Room);
            world.SpawnGhost();
            // An echo in the den is cleared.
            Assert.Null(world.worldGhost);
        }

        /// <summary>
        /// The room script for OE_FINAL03 never reaches the probe, while OE_FINAL02's does. An echo
        /// sedater handles the free lizard but not the host. A vista check with an unrealized
        /// second parasite leaves player one's body out of any room.
        /// </summary>
        [Fact]
        public void TheVoidSeaRoomScriptIsLeftOut_AndAnEchoSedatesOnlyFreeCreatures()
        {
            host.StartStory();
            host.Tick(default);
            var scripted = new List<string>();
            GameFixture.Beneath(typeof(MSCRoomSpecificScript).GetMethod("AddRoomSpecificScript"), new On.MoreSlugcats.MSCRoomSpecificScript.hook_AddRoomSpecificScript((orig, room) => { scripted.Add(room.abstractRoom.name); orig(room); }), () =>
            {
                foreach (string name in new[] { "OE_FINAL03", "OE_FINAL02" })
                    MSCRoomSpecificScript.AddRoomSpecificScript(new Room(host.Game, host.Game.world, new AbstractRoom(name, new int[0], 7, -1, -1, -1) { world = host.Game.world }, false));
            });
            // Only OE_FINAL02 got through to the hooked method.
            Assert.Equal(new[] { "OE_FINAL02" }, scripted);

            Room room = host.Player1.Room.realizedRoom;
            AbstractCreature free = Place(CreatureTemplate.Type.GreenLizard);
            List<AbstractCreature> sedated = null;
            // The probe copies the room's creature list as it stands while the sedater updates.
            GameFixture.Beneath(typeof(GhostCreatureSedater).GetMethod("Update"), new On.GhostCreatureSedater.hook_Update((orig, self, eu) => { sedated = self.room.abstractRoom.creatures.ToList(); orig(self, eu); }), () =>
                new GhostCreatureSedater { room = room }.Update(false));
            Assert.Contains(free, sedated);
            Assert.DoesNotContain(host.Host, sedated);
            Assert.Contains(host.Host, room.abstractRoom.creatures);

            // An expedition's vista check with a second parasitizing player that has no body in a room.
            var p2 = new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.Slugcat), null, host.Player1.pos, new EntityID(-1, 1));
            host.Game.session.Players.Add(p2);
            p2.vars().setControlled(new AbstractCreature(host.Game.world, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.GreenLizard), null, host.Player1.pos, host.Game.GetNewID()));
            // p2 is not removed here, so later code in this test still sees it.
            new Expedition.VistaChallenge().Update();
            Assert.Null(host.Player1.realizedCreature.room);
        }

        /// <summary>
        /// While the music threat tracker and the threat determination update, player one's body
        /// reads as being in the host's room. It returns to having no room afterwards.
        /// </summary>
        [Fact]
        public void ThreatIsReadWithTheParasiteInItsHostsRoom()
        {
            host.StartStory();
            host.Tick(default);
            Creature body = host.Player1.realizedCreature;
            Room hostRoom = host.Host.realizedCreature.room;
            Assert.Null(body.room);
            var seen = new List<Room>();
            GameFixture.Beneath(typeof(Music.PlayerThreatTracker).GetMethod("Update"), new On.Music.PlayerThreatTracker.hook_Update((orig, self) => { seen.Add(body.room); orig(self); }), () =>
                GameFixture.Beneath(typeof(ThreatDetermination).GetMethod("Update"), new On.ThreatDetermination.hook_Update((orig, self, game) => { seen.Add(body.room); orig(self, game); }), () =>
                {
                    new Music.PlayerThreatTracker().Update();
                    new ThreatDetermination().Update(host.Game);
                }));
            // Both probes saw the host's room, one entry per hooked call.
            Assert.Equal(new[] { hostRoom, hostRoom }, seen);
            Assert.Null(body.room);
        }

        /// <summary>
        /// With the creature lock set to CyanLizard, an untreated parasite ends up in a cyan lizard
        /// host within 45 ticks. After a void sea treatment it is marked and has no host.
        /// </summary>
        [Fact]
        public void AVoidSeaTreatmentMarksTheParasite_AndTheCreatureLockNoLongerPutsItInAHost()
        {
            // creatureLock is reset to an empty string afterwards.
            With("creatureLock", "CyanLizard", "", () =>
            {
                foreach (bool treated in new[] { false, true })
                {
                    host.StartStory(1);
                    var player = (Player)host.Player1.realizedCreature;
                    if (treated) new VoidSea.VoidSeaScene().VoidSeaTreatment(player, 1f);
                    Assert.Equal(treated, player.vars().voidseamode);
                    for (int i = 0; i < 45; i++) host.Tick(default);
                    // Untreated, host.Host's template is CyanLizard. Treated, host.Host is null,
                    // so the ?. yields null.
                    Assert.Equal(treated ? null : CreatureTemplate.Type.CyanLizard, host.Host?.creatureTemplate.type);
                }
            });
        }

        /// <summary>
        /// Looks up a recipe from one to three items. Missing items are passed as default values.
        /// The result must be a spear, and the recipe's finishing step, if any, is run on a fresh
        /// spear so its flags can be read.
        /// </summary>
        AbstractSpear Craft(params Obj[] items)
        {
            ScavengerCrafting.ScavCraftingRecipe recipe = ScavengerCrafting.GetRecipe(items[0], items.ElementAtOrDefault(1), items.ElementAtOrDefault(2));
            Assert.Equal(Obj.Spear, recipe.result);
            var spear = new AbstractSpear(host.Game.world, null, host.Player1.pos, host.Game.GetNewID(), false, false);
            recipe.onFinish?.Invoke(spear);
            return spear;
        }

        [Fact]
        public void ScavengerRecipesAreFoundForTheirItemsAndNoneForAWrongSet()
        {
            host.StartStory(1);
            ScavengerCrafting.InitCraftingRecipes();
            // Three rocks make a plain spear. A spear with two firecracker plants makes an
            // explosive one.
            Assert.False(Craft(Obj.Rock, Obj.Rock, Obj.Rock).explosive);
            Assert.True(Craft(Obj.Spear, Obj.FirecrackerPlant, Obj.FirecrackerPlant).explosive);
            Assert.Equal(Obj.ScavengerBomb, ScavengerCrafting.GetRecipe(Obj.Rock, Obj.FirecrackerPlant).result);
            Assert.Equal(Obj.DataPearl, ScavengerCrafting.GetRecipe(Obj.Rock, Obj.VultureMask).result);
            // An unmatched pair returns null instead of a recipe.
            Assert.Null(ScavengerCrafting.GetRecipe(Obj.Rock, Obj.Rock));
            List<AbstractPhysicalObject> Items(params Obj[] types) => types.Select(type => new AbstractPhysicalObject(host.Game.world, type, null, host.Player1.pos, host.Game.GetNewID())).ToList();
            // The list overload finds the bomb from items given in the reverse order, firecracker
            // then rock. An empty list finds nothing.
            Assert.Equal(Obj.ScavengerBomb, ScavengerCrafting.GetRecipe(Items(Obj.FirecrackerPlant, Obj.Rock)).result);
            Assert.Null(ScavengerCrafting.GetRecipe(Items()));
        }

        /// <summary>
        /// Electric spear recipes exist only when recipes are built while the moreslugcats entry is
        /// active.
        /// </summary>
        [Fact]
        public void ElectricSpearRecipesComeOnlyWithMoreSlugcats()
        {
            host.StartStory(1);
            ScavengerCrafting.InitCraftingRecipes();
            Assert.Null(ScavengerCrafting.GetRecipe(Obj.Spear, Obj.FlareBomb));
            // The mod entry is present only during the rebuild, which shows that the recipe table
            // keeps what was active at build time.
            WithMod("moreslugcats", ScavengerCrafting.InitCraftingRecipes);
            AbstractSpear crafted = Craft(Obj.Spear, Obj.FlareBomb);
            Assert.True(crafted.electric);
            // The finished spear is electric with a charge of 3.
            Assert.Equal(3, crafted.electricCharge);
            // Rebuilding without the mod entry removes the electric recipes again before later
            // tests run.
            ScavengerCrafting.InitCraftingRecipes();
        }
    }
}
