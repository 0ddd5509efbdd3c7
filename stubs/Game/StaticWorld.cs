// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using T = CreatureTemplate.Type;
using DLC = DLCSharedEnums.CreatureTemplateType;
using MSC = MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType;
using Rel = CreatureTemplate.Relationship.Type;

/// <summary>The game's creature templates: one per creature type.</summary>
public static partial class StaticWorld
{
    /// <summary>One template for every creature type declared in CreatureTemplate.Type, DLCSharedEnums.CreatureTemplateType, MoreSlugcatsEnums.CreatureTemplateType and the Hailstorm plug-in's HSEnums.CreatureType (whose template that plug-in adds).</summary>
    public static CreatureTemplate[] creatureTemplates = MakeTemplates();

    /// <summary>The template of that creature type; null when the type has none.</summary>
    public static CreatureTemplate GetCreatureTemplate(CreatureTemplate.Type type)
    {
        if (creatureTemplates == null || type == null)
        {
            return null;
        }
        // This stub finds the template by scanning the array and comparing types, so a type with
        // no template gives null. The game itself looks the template up directly by the type's
        // index.
        for (int i = 0; i < creatureTemplates.Length; i++)
        {
            if (creatureTemplates[i].type == type)
            {
                return creatureTemplates[i];
            }
        }
        return null;
    }

    static CreatureTemplate[] MakeTemplates()
    {
        List<CreatureTemplate> list = new List<CreatureTemplate>();
        foreach (System.Type holder in new[] { typeof(CreatureTemplate.Type), typeof(DLCSharedEnums.CreatureTemplateType), typeof(MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType), typeof(Hailstorm.HSEnums.CreatureType) })
        {
            foreach (FieldInfo field in holder.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.GetValue(null) is CreatureTemplate.Type type)
                {
                    list.Add(new CreatureTemplate(type));
                }
            }
        }
        CreatureTemplate[] all = list.ToArray();
        CreatureTemplate[] Kinds(params T[] types) => all.Where(t => types.Contains(t.type)).ToArray();

        // Each kind: grasps (hands, jaws), meat points, visual radius (0: blind), lung capacity (ticks of held breath), small creature, travels through region pipes.
        foreach ((T[] types, int grasps, int meat, float sight, float lungs, bool small, bool regionPipes) kind in new (T[], int, int, float, float, bool, bool)[]
        {
            (new[] { T.Slugcat }, 2, 3, 1000f, 400f, false, false),
            (new[] { MSC.SlugNPC }, 2, 2, 1000f, 300f, false, false),
            (new[] { T.BlueLizard, T.YellowLizard, DLC.ZoopLizard }, 1, 4, 1200f, 200f, false, true),
            (new[] { T.PinkLizard, T.WhiteLizard, T.CyanLizard, Hailstorm.HSEnums.CreatureType.FreezerLizard }, 1, 5, 1200f, 200f, false, true),
            (new[] { T.BlackLizard }, 1, 5, 0f, 200f, false, true),
            (new[] { T.Salamander, DLC.EelLizard }, 1, 5, 1000f, 3000f, false, true),
            (new[] { T.GreenLizard, DLC.SpitLizard }, 1, 7, 1200f, 200f, false, true),
            (new[] { T.RedLizard, MSC.TrainLizard }, 1, 9, 1600f, 250f, false, true),
            (new[] { T.Fly }, 0, 0, 600f, 100f, true, false),
            (new[] { T.Leech, T.SeaLeech, DLC.JungleLeech }, 0, 0, 0f, 1000f, true, false),
            (new[] { T.Snail }, 0, 2, 300f, 300f, false, false),
            (new[] { T.Vulture, T.KingVulture, DLC.MirosVulture, T.MirosBird }, 1, 8, 2200f, 150f, false, true),
            (new[] { T.CicadaA, T.CicadaB }, 0, 3, 1200f, 150f, false, true),
            (new[] { T.Spider }, 1, 1, 400f, 100f, true, false),
            (new[] { T.BigSpider, T.DropBug }, 1, 4, 700f, 150f, false, true),
            (new[] { T.DaddyLongLegs, T.BrotherLongLegs, DLC.TerrorLongLegs, MSC.HunterDaddy }, 0, 5, 0f, 300f, false, true),
            (new[] { T.TentaclePlant, T.PoleMimic }, 1, 3, 0f, 200f, false, false),
            (new[] { T.Centipede }, 2, 6, 300f, 200f, false, true),
            (new[] { T.Scavenger, DLC.ScavengerElite }, 4, 5, 2000f, 300f, false, true),
            (new[] { MSC.ScavengerKing }, 4, 8, 2000f, 300f, false, false),
            (new[] { T.TubeWorm }, 0, 1, 100f, 100f, true, false),
            (new[] { T.JetFish }, 0, 4, 800f, 2000f, false, false),
            (new[] { T.BigEel }, 0, 20, 500f, 5000f, false, false),
            (new[] { T.Deer }, 0, 10, 1500f, 300f, false, true),
            (new[] { T.EggBug }, 0, 2, 600f, 150f, false, true),
            (new[] { DLC.StowawayBug }, 3, 6, 0f, 200f, false, false),
        })
        {
            foreach (CreatureTemplate template in Kinds(kind.types))
            {
                (_, template.grasps, template.meatPoints, template.visualRadius, template.lungCapacity, template.smallCreature, template.usesRegionTransportation) = kind;
            }
        }
        // Damage resistance (violence divides the damage by it): small creatures below 1, big and armoured ones above; every other kind, slugcats and scavengers among them, 1.
        foreach ((T[] types, float resistance) kind in new (T[], float)[]
        {
            (new[] { T.Fly, T.Leech, T.SeaLeech, DLC.JungleLeech, T.Spider }, 0.2f),
            (new[] { T.TubeWorm, T.Snail, T.EggBug, T.CicadaA, T.CicadaB, T.JetFish }, 0.6f),
            (new[] { T.BlueLizard, DLC.ZoopLizard }, 1.4f), (new[] { T.YellowLizard, T.BigSpider, DLC.ScavengerElite }, 1.5f),
            (new[] { T.PinkLizard, T.BlackLizard, T.Salamander, T.TentaclePlant, T.PoleMimic }, 1.8f),
            (new[] { T.WhiteLizard, T.CyanLizard, DLC.EelLizard, Hailstorm.HSEnums.CreatureType.FreezerLizard }, 2f),
            (new[] { DLC.SpitLizard, T.MirosBird, DLC.StowawayBug, MSC.ScavengerKing, T.BrotherLongLegs }, 3f), (new[] { T.GreenLizard }, 3.5f),
            (new[] { T.RedLizard, T.Vulture, DLC.MirosVulture }, 4.5f), (new[] { T.KingVulture, T.DaddyLongLegs, MSC.HunterDaddy }, 6f),
            (new[] { MSC.TrainLizard, DLC.TerrorLongLegs, T.Deer }, 8f), (new[] { T.BigEel }, 12f),
        })
        {
            foreach (CreatureTemplate template in Kinds(kind.types)) template.baseDamageResistance = kind.resistance;
        }
        // Centipedes see only what moves; scavengers also travel through the NPC pipes.
        foreach (CreatureTemplate template in Kinds(T.Centipede)) template.movementBasedVision = 0.9f;
        foreach (CreatureTemplate template in Kinds(T.Scavenger, DLC.ScavengerElite)) template.usesNPCTransportation = true;

        // Lizard breeds: head size (scales jaws, bite reach and muscles), base speed, bite damage, tongue reach (0: no tongue).
        foreach ((T type, float head, float speed, float bite, float tongue) breed in new (T, float, float, float, float)[]
        {
            (T.PinkLizard, 1f, 4.5f, 1f, 0f), (T.GreenLizard, 1.3f, 3.5f, 1.5f, 0f), (T.BlueLizard, 0.9f, 5f, 0.7f, 250f),
            (T.YellowLizard, 0.9f, 5f, 0.8f, 0f), (T.WhiteLizard, 1f, 4f, 1.2f, 350f), (T.RedLizard, 1.4f, 5.5f, 2.5f, 300f),
            (T.BlackLizard, 1f, 4.5f, 1f, 0f), (T.Salamander, 1f, 3.5f, 1f, 250f), (T.CyanLizard, 1f, 6f, 1.1f, 0f),
            (DLC.SpitLizard, 1.3f, 3.5f, 1.5f, 0f), (DLC.EelLizard, 1.1f, 4f, 1.2f, 0f), (DLC.ZoopLizard, 0.9f, 4.5f, 0.8f, 300f),
            (MSC.TrainLizard, 1.6f, 6f, 3f, 0f), (Hailstorm.HSEnums.CreatureType.FreezerLizard, 1.1f, 4f, 1.3f, 0f),
        })
        {
            Kinds(breed.type)[0].breedParameters = new LizardBreedParams
            {
                headSize = breed.head, baseSpeed = breed.speed, biteDamage = breed.bite, tongueAttackRange = breed.tongue,
                attemptBiteRadius = 60f * breed.head, biteHomingSpeed = 1.2f, biteDominance = 0.5f * breed.head, biteDelay = 14,
                jawOpenAngle = 90f, jawOpenLowerJawFac = 0.6f, maxMusclePower = 5f * breed.head, regainFootingCounter = 4,
                smoothenLegMovement = true, wiggleSpeed = 0.5f,
            };
        }

        // Who eats, fears, rivals or packs with whom, for the pairs the plug-in meets; every other pair stays neutral.
        CreatureTemplate[] lizards = all.Where(t => t.breedParameters != null).ToArray();
        CreatureTemplate[] slugcats = Kinds(T.Slugcat, MSC.SlugNPC), scavengers = Kinds(T.Scavenger, DLC.ScavengerElite, MSC.ScavengerKing), small = all.Where(t => t.smallCreature).ToArray();
        CreatureTemplate[] birds = Kinds(T.Vulture, T.KingVulture, DLC.MirosVulture, T.MirosBird), daddies = Kinds(T.DaddyLongLegs, T.BrotherLongLegs, DLC.TerrorLongLegs, MSC.HunterDaddy);
        CreatureTemplate[] lurkers = Kinds(T.BigEel, T.TentaclePlant, T.PoleMimic, T.Centipede, T.BigSpider, T.DropBug, DLC.StowawayBug);
        Relate(lizards, Rel.AgressiveRival, 0.3f, lizards);
        Relate(lizards, Rel.Eats, 0.6f, slugcats, small, scavengers, Kinds(T.CicadaA, T.CicadaB, T.EggBug, T.JetFish));
        Relate(birds, Rel.Eats, 1f, slugcats, scavengers, lizards);
        Relate(daddies, Rel.Eats, 0.8f, all.Except(daddies).ToArray());
        Relate(lurkers, Rel.Eats, 0.7f, slugcats, small, scavengers);
        Relate(lizards, Rel.Afraid, 1f, birds, daddies, Kinds(T.BigEel));
        Relate(scavengers, Rel.Pack, 1f, scavengers);
        Relate(scavengers, Rel.Attacks, 0.5f, lizards);
        Relate(scavengers, Rel.Afraid, 1f, birds, daddies, lurkers);
        Relate(slugcats.Concat(small).ToArray(), Rel.Afraid, 1f, lizards, birds, daddies, lurkers);
        return all;
    }

    /// <summary>Sets how each of these kinds relates to each kind of the other groups.</summary>
    static void Relate(CreatureTemplate[] kinds, CreatureTemplate.Relationship.Type type, float intensity, params CreatureTemplate[][] others)
    {
        foreach (CreatureTemplate template in kinds)
        {
            foreach (CreatureTemplate other in others.SelectMany(group => group))
            {
                template.relationships[other.type] = new CreatureTemplate.Relationship(type, intensity);
            }
        }
    }
}
