// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;
using System.Reflection;

/// <summary>The game's creature templates: one per creature type.</summary>
public static partial class StaticWorld
{
    /// <summary>One template for every creature type declared in CreatureTemplate.Type, DLCSharedEnums.CreatureTemplateType and MoreSlugcatsEnums.CreatureTemplateType.</summary>
    public static CreatureTemplate[] creatureTemplates = MakeTemplates();

    /// <summary>The template of that creature type; null when the type has none.</summary>
    public static CreatureTemplate GetCreatureTemplate(CreatureTemplate.Type type)
    {
        if (creatureTemplates == null || type == null)
        {
            return null;
        }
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
        foreach (System.Type holder in new[] { typeof(CreatureTemplate.Type), typeof(DLCSharedEnums.CreatureTemplateType), typeof(MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType) })
        {
            foreach (FieldInfo field in holder.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.GetValue(null) is CreatureTemplate.Type type)
                {
                    CreatureTemplate template = new CreatureTemplate(type);
                    // Slugcats and scavengers have two hands; lizards and vultures hold with their one jaw.
                    if (type == CreatureTemplate.Type.Slugcat || type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.SlugNPC)
                    {
                        template.grasps = 2;
                    }
                    else if (template.IsLizard || template.IsVulture)
                    {
                        template.grasps = 1;
                    }
                    // Miros birds, pole mimics, tentacle plants and drop bugs hold with one grasp; a stowaway bug holds with each of its three heads.
                    else if (type == CreatureTemplate.Type.MirosBird || type == CreatureTemplate.Type.PoleMimic || type == CreatureTemplate.Type.TentaclePlant || type == CreatureTemplate.Type.DropBug)
                    {
                        template.grasps = 1;
                    }
                    else if (type == DLCSharedEnums.CreatureTemplateType.StowawayBug)
                    {
                        template.grasps = 3;
                    }
                    // Centipedes hold with both ends; scavengers carry four items.
                    else if (type == CreatureTemplate.Type.Centipede)
                    {
                        template.grasps = 2;
                    }
                    else if (type == CreatureTemplate.Type.Scavenger || type == DLCSharedEnums.CreatureTemplateType.ScavengerElite || type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.ScavengerKing)
                    {
                        template.grasps = 4;
                    }
                    // Scavengers travel through the NPC pipes.
                    template.usesNPCTransportation = type == CreatureTemplate.Type.Scavenger || type == DLCSharedEnums.CreatureTemplateType.ScavengerElite;
                    list.Add(template);
                }
            }
        }
        return list.ToArray();
    }
}
