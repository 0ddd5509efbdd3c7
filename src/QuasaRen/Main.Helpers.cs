/*
 * Helper methods for the parasite slugcat mod, which lets a slugcat player live inside and steer a
 * host creature. The status queries read the shared static `vars` table of `ParasiteVariables` to
 * tell controlled hosts and parasitizing players apart. The eating methods count what a host ate
 * and scale it by the host's food rate. They then pour it into the player's stomach, or into the
 * host's own store once the player is full, and heal the host. For each player call, the player's
 * `room` is briefly set to the host's room and then put back. The den helpers write and read den
 * contents and inactive dens as marker-joined strings, and the colour helper tints sprites without
 * compounding the tint over repeated frames.
 */
using BepInEx;
using DressMySlugcat;
using HUD;
using Menu.Remix.MixedUI;
using MonoMod.RuntimeDetour;
using RWCustom;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;
using static AbstractPhysicalObject;

namespace QuasaRen
{
    public partial class Main : BaseUnityPlugin
    {
        #region getting variables
        /// <summary>
        /// Returns a per-type scale for a host, 0.75 unless one branch below matches; a null host
        /// gets 1. The branches are tried in order and the first match wins, e.g. a red lizard gets
        /// 0.95 and a white lizard 0.5. Centipedes are matched by class, so every creature whose
        /// object is a `Centipede` takes 0.65.
        /// </summary>
        public static float getCreatureMaxFoodMul(Creature controlled)
        {
            if (controlled == null)
                return 1f;
            var type = controlled.Template.type;
            var mul = 0.75f;//default
            if (type == CreatureTemplate.Type.RedLizard || type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.TrainLizard)
                mul = 0.95f;
            else if (type == CreatureTemplate.Type.BrotherLongLegs || type == CreatureTemplate.Type.DaddyLongLegs || type == DLCSharedEnums.CreatureTemplateType.TerrorLongLegs)
                mul = 1f;
            else if (type == CreatureTemplate.Type.MirosBird || type == DLCSharedEnums.CreatureTemplateType.MirosVulture)
                mul = 0.85f;
            else if (type == CreatureTemplate.Type.WhiteLizard || type == CreatureTemplate.Type.BlackLizard || type == CreatureTemplate.Type.TentaclePlant || type == CreatureTemplate.Type.PoleMimic)
                mul = 0.5f;
            else if (type == CreatureTemplate.Type.GreenLizard || type == DLCSharedEnums.CreatureTemplateType.SpitLizard)
                mul = 0.65f;
            else if (controlled is Centipede || type == CreatureTemplate.Type.BigSpider || type == CreatureTemplate.Type.Spider)
                mul = 0.65f;
            return mul;
        }

        /// <summary>
        /// Food a host gains per point eaten, also the scale of how long it stays healthy (see
        /// randomSick). The host's food meter is weighed against the 7 pips of lizards, scavengers
        /// and Miros birds: a green lizard (13) gives about 1.86, a big spider (5) about 0.71. A host
        /// without a stomach counts as one pip, and a null host gets 1. The eaten object does not
        /// change the rate; its own food (meat or FoodPoints) is counted by the caller.
        /// </summary>
        public static float getCreatureNutrition(Creature controlled, PhysicalObject eaten)
        {
            if (controlled == null)
                return 1f;
            return Mathf.Max(Extensions.getFoodMeterLimits(controlled)[0], 1) / 7f;
        }

        /// <summary>
        /// True while a parasite player controls this creature: setController links the player and
        /// clearController unlinks it. Creatures that never got parasite variables, and null, are
        /// not controlled.
        /// </summary>
        public static bool isParasiteControlled(AbstractCreature creature)
        {
            return creature != null && vars.TryGetValue(creature, out ParasiteVariables v) && v.controller != null;
        }
        public static bool isParasiteControlled(Creature creature)
        {
            return creature != null && isParasiteControlled(creature.abstractCreature);
        }

        /// <summary>
        /// True while this slugcat is inside a host: setControlled sets the host and
        /// clearControlled removes it.
        /// </summary>
        public static bool isParasitizing(AbstractCreature creature)
        {
            return creature != null && vars.TryGetValue(creature, out ParasiteVariables v) && v.controlling != null;
        }
        public static bool isParasitizing(Player player)
        {
            return player != null && isParasitizing(player.abstractCreature);
        }

        /// <summary>
        /// True for a player of this mod's slugcat. A null player is not a parasite.
        /// </summary>
        public static bool isParasite(Player player)
        {
            return player != null && player.slugcatStats != null && isParasite(player.slugcatStats.name);
        }
        /// <summary>
        /// True when the name is this mod's slugcat. parasitename is only set in PostModInit, so
        /// before that nothing is a parasite.
        /// </summary>
        public static bool isParasite(SlugcatStats.Name name)
        {
            return name != null && parasitename != null && name == parasitename;
        }

        /// <summary>
        /// The creature's own knowledge of parasites, rolled once in ParasiteVariables.Update or
        /// loaded from its save string.
        /// </summary>
        public static bool knowsAboutParasite(AbstractCreature creature)
        {
            return creature != null && vars.TryGetValue(creature, out ParasiteVariables v) && v.knowsAboutParasite;
        }

        /// <summary>
        /// True for the creature types listed in unrevivable, which a parasite cannot revive into.
        /// </summary>
        public static bool isUnRevivable(AbstractCreature creature)
        {
            return creature != null && unrevivable != null && unrevivable.ContainsAlt(creature.creatureTemplate.type);
        }

        /// <summary>
        /// True when a parasite killed by this creature cannot take it over. Taking over a killer
        /// needs the "Control on death" option; the unrevivable types can never be taken over; and
        /// the restricted daddy long legs and leviathans also need "Restricted creatures can be
        /// controlled". A missing killer cannot be taken over.
        /// </summary>
        public static bool isUnPossessableThroughDeath(AbstractCreature creature)
        {
            // A missing killer, the option being off, or an unrevivable type all block take-over
            // before the type is even looked at.
            if (creature == null || !controlondeath || isUnRevivable(creature))
                return true;
            var type = creature.creatureTemplate.type;
            bool restricted = type == CreatureTemplate.Type.DaddyLongLegs || type == CreatureTemplate.Type.BrotherLongLegs || type == DLCSharedEnums.CreatureTemplateType.TerrorLongLegs || type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.HunterDaddy || type == CreatureTemplate.Type.BigEel;
            // Every type outside the restricted list can be taken over once the first check has
            // passed.
            return restricted && !config.dllCanBePossessed.Value;
        }

        /// <summary>
        /// The creature lock is on when the "Creature Lock" option names a creature template.
        /// </summary>
        public static bool hasCreatureLock()
        {
            return getCreatureLock() != null;
        }
        /// <summary>
        /// The template type named by the "Creature Lock" option, matched by exact type name as in
        /// getCreatureTemplate; null when the option is empty or names no template.
        /// </summary>
        public static CreatureTemplate.Type getCreatureLock()
        {
            // Guards the config, an empty option, and a creature template table that is not built
            // yet, because `getCreatureTemplate` walks `StaticWorld.creatureTemplates` without a
            // null check.
            if (config == null || string.IsNullOrEmpty(config.creatureLock.Value) || StaticWorld.creatureTemplates == null)
                return null;
            CreatureTemplate template = getCreatureTemplate(config.creatureLock.Value);
            return template != null ? template.type : null;
        }

        /// <summary>
        /// The slugcat stats of a player creature: its own once realized, otherwise those of the
        /// session's slugcat.
        /// </summary>
        public static SlugcatStats SlugClassOf(AbstractCreature player)
        {
            // Expects a non-null creature.
            if (player.realizedCreature is Player realized && realized.slugcatStats != null)
                return realized.slugcatStats;
            // Builds fresh stats on every call from the session's story character, with the
            // not-malnourished flag.
            return new SlugcatStats(game.StoryCharacter, false);
        }

        /// <summary>
        /// The host's counterpart of the player's map discovery: a controlled host uncovers the map
        /// while it is conscious in a room of a story world.
        /// </summary>
        public static bool CreatureMapDiscoveryActive(Creature creature)
        {
            // Needs both a story session and a conscious host that sits in a realized room.
            return creature != null && storysession && creature.Consious && creature.room != null;
        }

        #endregion
        #region food and eating
        /// <summary>
        /// Counts the food from one thing a realized host ate, then feeds it through `AddFood` and
        /// heals the host. With `onebyone`, a creature gives one meat point per call and loses that
        /// point. Otherwise it gives all its meat at once and is left with none. A host eating 3
        /// meat as a green lizard gets 3 × 13/7 ≈ 5.57 food and +0.125 health.
        /// </summary>
        public static void CreatureConsumed(Creature controlled, PhysicalObject eaten, Player ply, bool onebyone = false)
        {
            float food = 0;//doesnt include multis
            // Items that override edibility count their `FoodPoints` only if this host may eat
            // them. In one-by-one mode this branch is skipped, so such an item can only give food
            // through the creature branch.
            if (eaten is IPlayerEdible edibleItem && edibleItem.EdibleOverride() && !onebyone)
            {
                if (CanEatEdible(controlled, eaten))
                    food += edibleItem.FoodPoints;
            }
            else if (eaten is Creature crit && crit.State != null && crit.State.meatLeft > 0)
            {
                food += onebyone ? 1f : crit.State.meatLeft;
                if (onebyone)
                    crit.State.meatLeft--;
                else
                    crit.State.meatLeft = 0;
            }
            else if (eaten is Leech && controlled is Cicada)
            {
                food += 1;
            }
            // Nothing eatable means no food, no `ateFood` flag, no eat record and no healing.
            if (food <= 0)
                return;
            // The whole points are kept before scaling, so the healing below depends on what was
            // eaten and not on the host's nutrition rate.
            int foodadded = (int)food;
            food *= getCreatureNutrition(controlled, eaten);
            CustomLog("Adding food to parasite stomach: " + food);
            // Marks that the host has eaten; other code reads this flag.
            controlled.vars().ateFood = true;
            AddFood(controlled, ply, food);
            AddEat(ply, eaten);
            if (controlled.State != null && controlled.State is HealthState health)
            {
                // Each whole point eaten restores 0.0416 health, so 24 points take a host from 0
                // to nearly full.
                var healthadd = 0.0416f * foodadded;
                health.health += healthadd;
                // Vulture wings and lizard limbs heal by the same amount, each clamped to 0..1.
                if (controlled.State is Vulture.VultureState vulture)
                {
                    for (int i = 0; i < vulture.wingHealth.Length; i++)
                    {
                        vulture.wingHealth[i] += healthadd;
                        vulture.wingHealth[i] = Mathf.Clamp(vulture.wingHealth[i], 0, 1);
                    }
                }
                if (controlled.State is LizardState lizard)
                {
                    for (int i = 0; i < lizard.limbHealth.Length; i++)
                    {
                        lizard.limbHealth[i] += healthadd;
                        lizard.limbHealth[i] = Mathf.Clamp(lizard.limbHealth[i], 0, 1);
                    }
                }
                // Body health is only capped at 1 here, since the amount added is never negative.
                health.health = Mathf.Min(health.health, 1);
            }
        }

        /// <summary>
        /// The highest karmic potential among parasitizing players whose realized host is a living
        /// scavenger. Returns 0 when there is none.
        /// </summary>
        public static int getExtraKarma()
        {
            int max = 0;
            foreach (var p in game.Players)
                if (isParasitizing(p) && p.vars().ctrledreal != null && !p.vars().ctrledreal.dead && p.vars().ctrledreal is Scavenger)
                    max = Mathf.Max(max, p.vars().controlling.karmicPotential);
            return max;
        }

        /// <summary>
        /// The abstract-host version of eating. It has no one-by-one mode and leaves the eaten
        /// creature's `meatLeft` unchanged. It scales by the realized host's rate, which falls back
        /// to 1 when the host is not realized. If the host's room is not realized, the abstract
        /// `AddFood` adds nothing, yet `ateFood` and the eat record are still set.
        /// </summary>
        public static void CreatureConsumed(AbstractCreature controlled, PhysicalObject eaten, Player ply)
        {
            float food = 0;//doesnt include multis
            if (eaten is IPlayerEdible edibleItem && edibleItem.EdibleOverride())
            {
                // An unrealized host cannot be checked with `CanEatEdible`, so edible items give
                // it no food.
                if (controlled.realizedCreature != null && CanEatEdible(controlled.realizedCreature, eaten))
                    food += edibleItem.FoodPoints;
            }
            else if (eaten is Centipede centi && centi.EdibleOverride())
            {
                food += centi.FoodPoints;
            }
            else if (eaten is Creature crit && crit.State != null && crit.State.meatLeft > 0)
            {
                food += crit.State.meatLeft;
            }
            else if (eaten is Leech && controlled.creatureTemplate.IsCicada)
            {
                food += 1;
            }
            if (food <= 0)
                return;
            int foodadded = (int)food;
            food *= getCreatureNutrition(controlled.realizedCreature, eaten);
            CustomLog("Adding food to parasite stomach: " + food);
            controlled.vars().ateFood = true;
            AddFood(controlled, ply, food);
            AddEat(ply, eaten);
            if (controlled.state != null && controlled.state is HealthState health)
            {
                // Heals by the same 0.0416 per whole point as the realized version, with the same
                // wing and limb clamping.
                var healthadd = 0.0416f * foodadded;
                health.health += healthadd;
                if (controlled.state is Vulture.VultureState vulture)
                {
                    for (int i = 0; i < vulture.wingHealth.Length; i++)
                    {
                        vulture.wingHealth[i] += healthadd;
                        vulture.wingHealth[i] = Mathf.Clamp(vulture.wingHealth[i], 0, 1);
                    }
                }
                if (controlled.state is LizardState lizard)
                {
                    for (int i = 0; i < lizard.limbHealth.Length; i++)
                    {
                        lizard.limbHealth[i] += healthadd;
                        lizard.limbHealth[i] = Mathf.Clamp(lizard.limbHealth[i], 0, 1);
                    }
                }
                health.health = Mathf.Min(health.health, 1);
            }
        }

        /// <summary>
        /// Splits scaled food into whole points and quarter pips. It sends them to the player while
        /// the player has room; once the player's stomach is full and the host's store has room, it
        /// sends them to the host's store instead. The player's room is set to the host's room for
        /// these calls and restored afterwards, so the player methods act in the host's room.
        /// </summary>
        public static void AddFood(Creature controlled, Player ply, float add)
        {
            var oldRoom = ply.room;
            ply.room = controlled.room;
            if (controlled.vars().sick)
            {
                // A sick host gets less food: with `sicktime` 2, the amount is divided by 1 + 0.7
                // = 1.7.
                add /= 1 + (controlled.vars().sicktime * 0.35f);
            }
            // Any leftover fraction is rounded up to whole quarters. For 2.6, the fraction 0.6
            // runs the loop for 0, 0.25 and 0.5, giving 3 quarters plus 2 whole points.
            float quarterfood = add % 1;
            int foodadd = (int)(add - quarterfood);
            // The host store is used only while the player is at its maximum and the host's `food`
            // is below its `maxFood`. Otherwise everything goes to the player.
            if (ply.FoodInStomach >= ply.MaxFoodInStomach && controlled.vars().food < controlled.vars().maxFood)
            {
                for (float j = 0; j < quarterfood; j += 0.25f)
                {
                    controlled.vars().quarterfood++;
                    // Every fourth quarter rolls over into one whole point of host food.
                    if (controlled.vars().quarterfood >= 4)
                    {
                        controlled.vars().quarterfood = 0;
                        controlled.vars().food++;
                    }
                }
                controlled.vars().food += foodadd;
            }
            else
            {
                for (float j = 0; j < quarterfood; j += 0.25f)
                {
                    ply.AddQuarterFood();
                }
                ply.AddFood(foodadd);
            }
            ply.room = oldRoom;
        }
        /// <summary>
        /// The abstract-host version. It applies no sickness divisor and returns at once, adding
        /// nothing, when the host's room is not realized, because the player needs a realized room
        /// to stand in.
        /// </summary>
        public static void AddFood(AbstractCreature controlled, Player ply, float add)
        {
            if (controlled.Room == null || controlled.Room.realizedRoom == null)
                return;
            var oldRoom = ply.room;
            ply.room = controlled.Room.realizedRoom;
            float quarterfood = add % 1;
            int foodadd = (int)(add - quarterfood);
            if (ply.FoodInStomach >= ply.MaxFoodInStomach && controlled.vars().food < controlled.vars().maxFood)
            {
                for (float j = 0; j < quarterfood; j += 0.25f)
                {
                    controlled.vars().quarterfood++;
                    if (controlled.vars().quarterfood >= 4)
                    {
                        controlled.vars().quarterfood = 0;
                        controlled.vars().food++;
                    }
                }
                controlled.vars().food += foodadd;
            }
            else
            {
                for (float j = 0; j < quarterfood; j += 0.25f)
                {
                    ply.AddQuarterFood();
                }
                ply.AddFood(foodadd);
            }
            ply.room = oldRoom;
        }
        /// <summary>
        /// Records the eaten object in the player's session record while the object's room is
        /// briefly set to the first camera's room. Null player, record or object does nothing.
        /// </summary>
        public static void AddEat(Player ply, PhysicalObject eatenObject)
        {
            if (ply == null || ply.SessionRecord == null || eatenObject == null)
                return;
            Room oldroom = eatenObject.room;
            eatenObject.room = ply.abstractCreature.world.game.cameras[0].room;
            ply.SessionRecord.AddEat(eatenObject);
            eatenObject.room = oldroom;
        }
        /// <summary>
        /// Removes food from the player while standing in the host's room. It expects the host's
        /// abstract room to be realized, since its realized room is read without a check.
        /// </summary>
        public static void SubtractFood(AbstractCreature controlled, Player ply, int add)
        {
            var oldRoom = ply.room;
            ply.room = controlled.Room.realizedRoom;
            ply.SubtractFood(add);
            ply.room = oldRoom;
        }
        /// <summary>
        /// Linear search of the built template table by exact, case-sensitive type name. Returns
        /// the first match, or null when there is none.
        /// </summary>
        public static CreatureTemplate getCreatureTemplate(string name)
        {
            for (int i = 0; i < StaticWorld.creatureTemplates.Length; i++)
            {
                if (StaticWorld.creatureTemplates[i].type.ToString() == name)
                    return StaticWorld.creatureTemplates[i];
            }
            return null;
        }
        /// <summary>
        /// Lists the hosts that may eat plant items; matches are by template type or by class.
        /// </summary>
        public static bool CanEatPlants(Creature creature)
        {
            if (creature.Template.type == CreatureTemplate.Type.JetFish
                || creature is Spider
                || creature.Template.type == DLCSharedEnums.CreatureTemplateType.ZoopLizard
                || creature.Template.type == CreatureTemplate.Type.Salamander
                || creature.Template.type == CreatureTemplate.Type.BlueLizard
                || creature.Template.type == CreatureTemplate.Type.PinkLizard
                || creature is DropBug
                || creature is Scavenger
                || creature is Cicada)
                return true;
            return false;
        }
        public static bool CanEatEdible(Creature creature, PhysicalObject edible)
        {
            // Only items that override edibility count. Meat is open to every host, plants only to
            // the hosts in `CanEatPlants`, and karma flowers and mushrooms to every host.
            return edible is IPlayerEdible playerEdible && playerEdible.EdibleOverride() && ((isMeat(edible) || CanEatPlants(creature) || edible is KarmaFlower) || edible is Mushroom);
        }
        public static bool isMeat(PhysicalObject obj)
        {
            var type = obj.abstractPhysicalObject.type;

            // Every creature counts as meat except flies, along with eggbug eggs, jellyfish and
            // both oracle swarmer kinds. One object type is compared by its value string rather
            // than by an enum member.
            return (type == AbstractObjectType.Creature && obj is Creature && (obj as Creature).Template.type != CreatureTemplate.Type.Fly)
                || type == AbstractObjectType.EggBugEgg
                || type == AbstractObjectType.JellyFish
                || type == AbstractObjectType.SSOracleSwarmer
                || type == AbstractObjectType.SLOracleSwarmer
                || type.value == "LizardCutLeg";
        }
        /// <summary>
        /// Matches by class, so subclasses of these creatures also count.
        /// </summary>
        public static bool CanEatMeatOutsideOfDen(Creature creature)
        {
            if (creature is MirosBird
                || creature is Scavenger
                || creature is Lizard
                || creature is DropBug
                || creature is Vulture
                || creature is BigSpider
                || creature is Centipede)
                return true;
            return false;
        }

        /// <summary>
        /// Shows a translated prompt only when the HUD has no message queued. It returns whether
        /// the prompt was shown, so a caller can try again later.
        /// </summary>
        public static bool PlyTutorialMessage(string txt, int wait, int dur)
        {
            if (game.cameras[0].hud.textPrompt.messages.Count == 0)
            {
                game.cameras[0].hud.textPrompt.AddMessage(game.manager.rainWorld.inGameTranslator.Translate(txt), wait, dur, true, true);
                return true;
            }
            return false;
        }


        #endregion


        #region Methods

        /// <summary>
        /// Sets each parasitizing player's realized body into its host's room, or to null when
        /// `reset` is true. With `reset` false, players without a realized host are left as they
        /// are.
        /// </summary>
        public static void simulatePlayerInCtrlRoom(bool reset)
        {
            if (game == null) return;
            foreach (var player in game.Players)
            {
                if (isParasitizing(player) && player.realizedCreature != null && (reset || player.vars().ctrledreal != null))
                {
                    player.realizedCreature.room = reset ? null : player.vars().ctrledreal.room;
                }
            }
        }
        /// <summary>
        /// Component-wise mean of the vectors; an empty list gives NaN components.
        /// </summary>
        public static Vector2 Merge(List<Vector2> vecs)
        {
            var final = new Vector2();
            foreach (var v in vecs)
            {
                final += v;
            }
            return final / vecs.Count;
        }
        /// <summary>
        /// Mean of the values; an empty list gives NaN.
        /// </summary>
        public static float Merge(List<float> values)
        {
            var final = 0f;
            foreach (var v in values)
            {
                final += v;
            }
            return final / values.Count;
        }

        /// <summary>
        /// Clears the session's static collections and flags and sets the tutorial phase back to 0.
        /// </summary>
        public static void ResetValues()
        {
            IsTrueGameOver = false;
            plyInDenRoom.Clear();
            hasStartedFirstCycle.Clear();
            creaturesToSpawn.Clear();
            creaturesSpawnedFromParasiteData.Clear();
            lastColors.Clear();
            lastTriColors.Clear();
            parasiteStartSprite.Clear();
            tempDenRooms.Clear();
            travellingCreatures.Clear();
            validShelterDens.Clear();
            hudstuff.Clear();


            resetMarkTalk = false;
            pebblesSlappedParasite = false;
            npctransporttutorial = false;
            cycleEnding = false;
            showntutorials = false;
            showtutorials = false;
            scavSquadLeaderInformed = false;
            gameStarted = false;


            tutorialphase = 0;
        }

        /// <summary>
        /// Shallow copy: a new list that holds the same creature objects.
        /// </summary>
        public static List<AbstractCreature> CloneList(List<AbstractCreature> list)
        {
            List<AbstractCreature> newlist = new List<AbstractCreature>();
            foreach (var item in list)
            {
                newlist.Add(item);
            }
            return newlist;
        }
        /// <summary>
        /// True when less than half the template's meat is left, or when the creature is sick. The
        /// half uses integer division: with 5 meat points the limit is 2, so 0 or 1 meat left
        /// counts. A null state is false.
        /// </summary>
        public static bool creatureIsHalfEaten(CreatureState state)
        {
            return state != null && (state.meatLeft < state.creature.creatureTemplate.meatPoints / 2
                || state.creature.vars().sick);
        }
        /// <summary>
        /// Writes each inactive den as key `&lt;denRB&gt;` value and joins the dens with
        /// `&lt;denRA&gt;`; no dens gives an empty string. Keys and values must not contain either
        /// marker, or reading them back splits wrongly.
        /// </summary>
        public static string saveInactiveDens()
        {
            var saved = "";
            foreach (var den in inactiveDens)
            {
                saved += (saved == "" ? "" : "<denRA>") + den.Key + "<denRB>" + den.Value;
            }
            return saved;
        }
        /// <summary>
        /// Replaces the inactive dens with those in `data`. Pieces without a `&lt;denRB&gt;`
        /// marker, such as the one piece left by an empty string, are skipped. Only the text up to
        /// the second marker is used as the value.
        /// </summary>
        public static void loadInactiveDens(string data)
        {
            inactiveDens.Clear();
            var dens = Regex.Split(data, "<denRA>");
            foreach (var den in dens)
            {
                if (!den.Contains("<denRB>"))
                    continue;
                var keyValue = Regex.Split(den, "<denRB>");
                CustomLog("loading den data for " + keyValue[0]);
                inactiveDens.Add(keyValue[0], keyValue[1]);
            }
        }
        /// <summary>
        /// Builds the save string for all active dens. Before saving each den, it copies what
        /// stands in that den's temporary den room into the den's creature and object lists. Each
        /// den writes its own text, and the dens are joined with `&lt;DEND&gt;`.
        /// </summary>
        public static string SaveDenDataToString()
        {
            if (activeDens.Count == 0) return "";
            string result = "";
            //go through every den
            foreach (var den in activeDens)
            {
                //save all objects in den

                if (den.Room != null && tempDenRooms.ContainsKey(den.Room) && tempDenRooms[den.Room].ContainsKey(den.pos.abstractNode) && tempDenRooms[den.Room][den.pos.abstractNode] != null)
                {
                    int p = 0;
                    while (p < tempDenRooms[den.Room][den.pos.abstractNode].entities.Count)
                    {
                        // Entities that are not physical objects are never saved into the den.
                        if (tempDenRooms[den.Room][den.pos.abstractNode].entities[p] is not AbstractPhysicalObject)
                        {
                            p++;
                            continue;
                        }
                        var c = tempDenRooms[den.Room][den.pos.abstractNode].entities[p] as AbstractCreature;
                        // Skips controlled hosts, carried creatures and the players themselves, so
                        // they are not stored as den contents.
                        if (c != null && (isParasiteControlled(c) || c.vars().carrier != null || tempDenRooms[den.Room][den.pos.abstractNode].world.game.Players.Contains(c)))
                        {
                            p++;
                            continue;
                        }
                        if (tempDenRooms[den.Room][den.pos.abstractNode].entities[p] is AbstractCreature crit)
                            den.creatures.Add(crit);
                        else
                            den.objects.Add(tempDenRooms[den.Room][den.pos.abstractNode].entities[p] as AbstractPhysicalObject);
                        p++;
                    }
                }

                string saveden = den.ToString();
                // Dens whose text comes out empty are left out, so no empty piece sits between
                // markers.
                if (saveden == "")
                    continue;
                result += (result == "" ? "" : "<DEND>") + saveden;
            }
            return result;
        }

        /// <summary>
        /// Adds the dens from a `&lt;DEND&gt;`-joined string to `activeDens` without clearing it
        /// first. Pieces that `DenData.FromString` cannot read (returns null) are skipped.
        /// </summary>
        public static void LoadDenDataFromString(string str, World world)
        {
            var datas = Regex.Split(str, "<DEND>");
            if (datas.ItemCount() > 0)
            {
                foreach (var data in datas)
                {
                    var d = DenData.FromString(world, data);
                    if (d != null)
                    {
                        activeDens.Add(d);
                    }
                }
            }
        }
        /// <summary>
        /// The first active den in the same room and at the same abstract node as `pos`; null if
        /// there is none.
        /// </summary>
        public static DenData GetDenDataWithPos(WorldCoordinate pos)
        {
            foreach (var den in activeDens)
            {
                if (den.pos.abstractNode == pos.abstractNode && den.pos.room == pos.room)
                    return den;
            }
            return null;
        }
        /// <summary>
        /// The first active den at node 0 of the world's offscreen den room; null if there is none.
        /// </summary>
        public static DenData GetOffScreenDenData()
        {
            foreach (var den in activeDens)
            {
                if (den.pos.abstractNode == 0 && den.pos.room == game.world.offScreenDen.index)
                    return den;
            }
            return null;
        }

        /// <summary>
        /// True if any player's host uses dens.
        /// </summary>
        public static bool AnyDenUsers()
        {
            if (game == null) return false;
            foreach (var p in game.Players)
            {
                if (isParasitizing(p) && !p.vars().controlling.creatureTemplate.doesNotUseDens)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// True if any player's host uses NPC transportation.
        /// </summary>
        public static bool AnyNPCPipeUsers()
        {
            if (game == null) return false;
            foreach (var p in game.Players)
            {
                if (isParasitizing(p) && p.vars().controlling.creatureTemplate.usesNPCTransportation)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// True if any player's host uses region transportation, not counting scavenger hosts.
        /// </summary>
        public static bool AnyRegionPipeUsers()
        {
            if (game == null) return false;
            foreach (var p in game.Players)
            {
                if (isParasitizing(p) && p.vars().controlling.creatureTemplate.usesRegionTransportation && p.vars().controlling.creatureTemplate.type != CreatureTemplate.Type.Scavenger)
                    return true;
            }
            return false;
        }
        #endregion

        #region common methods
        /// <summary>
        /// Thin wrappers over Unity's debug log.
        /// </summary>
        public static void CustomLog(object logsubject)
        {
            Debug.Log(logsubject);
        }
        public static void CustomLogException(Exception logsubject)
        {
            Debug.LogException(logsubject);
        }
        #endregion

        #region colors
        /// <summary>
        /// Tints every sprite toward `newcolor` by `fac`, keeping each sprite's untinted colour in
        /// `lastColors` or `lastTriColors`. A sprite whose colour still equals last time's tinted
        /// result is left alone, so calling this every frame does not stack the tint. Example: base
        /// red, white, fac 0.5 gives pink, and on the next frame pink matches, so nothing changes.
        /// </summary>
        public static void MixSpritesColorWithColor(RoomCamera.SpriteLeaser self, Color newcolor, float fac)
        {
            foreach (var sprite in self.sprites)
            {
                // Triangle meshes with custom colours are tinted per vertex, keyed by vertex
                // index. Meshes without custom colours fall through to the whole-sprite colour
                // below.
                if (sprite is TriangleMesh t && t.customColor)
                {
                    if (!lastTriColors.ContainsKey(t))
                    {
                        lastTriColors[t] = new Dictionary<int, Color>();
                    }
                    for (int j = 0; j < t.verticeColors.Length; j++)
                    {
                        // A vertex that something else recoloured no longer matches the stored
                        // tint, so its new colour becomes the base and is tinted again.
                        if (!lastTriColors[t].ContainsKey(j) || t.verticeColors[j] != Color.Lerp(lastTriColors[t][j], newcolor, fac))
                        {
                            lastTriColors[t][j] = t.verticeColors[j];
                            t.verticeColors[j] = Color.Lerp(lastTriColors[t][j], newcolor, fac);
                        }
                    }
                    continue;
                }
                if (!lastColors.ContainsKey(sprite) || sprite.color != Color.Lerp(lastColors[sprite], newcolor, fac))
                {
                    lastColors[sprite] = sprite.color;
                    sprite.color = Color.Lerp(lastColors[sprite], newcolor, fac);
                }
            }
        }
        #endregion
    }
}
