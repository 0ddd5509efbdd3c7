// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

/// <summary>The fixed data of one kind of creature. <see cref="StaticWorld"/> holds one per type.</summary>
public partial class CreatureTemplate
{
    public CreatureTemplate.Type type;
    public string name;
    /// <summary>How many grasps (hands, jaws) a creature of this kind has.</summary>
    public int grasps;
    public int meatPoints;
    public bool smallCreature;
    public float lungCapacity = 1f;
    public string jumpAction = "";
    public string throwAction = "";
    public string pickupAction = "";
    public bool wormgrassTilesIgnored;
    public float visualRadius;
    public float movementBasedVision;
    public bool usesRegionTransportation;
    public bool usesNPCTransportation;
    public bool doesNotUseDens;
    public bool canFly;
    public float bodySize = 1f;
    public float baseDamageResistance = 1f;
    /// <summary>Whether creatures of this kind have an AI.</summary>
    public bool AI;
    public bool BlizzardAdapted;
    public bool BlizzardWanderer;
    /// <summary>A lizard breed's numbers, which each lizard of this kind reads; null for other kinds.</summary>
    public LizardBreedParams breedParameters;
    /// <summary>How this kind relates to other kinds, by their type; a kind not in it is ignored.</summary>
    public Dictionary<CreatureTemplate.Type, CreatureTemplate.Relationship> relationships = new Dictionary<CreatureTemplate.Type, CreatureTemplate.Relationship>();

    public CreatureTemplate(CreatureTemplate.Type type)
    {
        this.type = type;
        name = type == null ? "" : type.value;
    }

    public bool IsLizard =>
        type == CreatureTemplate.Type.PinkLizard || type == CreatureTemplate.Type.GreenLizard || type == CreatureTemplate.Type.BlueLizard ||
        type == CreatureTemplate.Type.YellowLizard || type == CreatureTemplate.Type.WhiteLizard || type == CreatureTemplate.Type.RedLizard ||
        type == CreatureTemplate.Type.BlackLizard || type == CreatureTemplate.Type.Salamander || type == CreatureTemplate.Type.CyanLizard ||
        type == DLCSharedEnums.CreatureTemplateType.SpitLizard || type == DLCSharedEnums.CreatureTemplateType.EelLizard ||
        type == DLCSharedEnums.CreatureTemplateType.ZoopLizard || type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.TrainLizard ||
        type == Hailstorm.HSEnums.CreatureType.FreezerLizard;

    public bool IsVulture =>
        type == CreatureTemplate.Type.Vulture || type == CreatureTemplate.Type.KingVulture || type == DLCSharedEnums.CreatureTemplateType.MirosVulture;

    public bool IsCicada => type == CreatureTemplate.Type.CicadaA || type == CreatureTemplate.Type.CicadaB;

    /// <summary>The path cost of a kind of terrain for this creature: path costs are not computed here, so the neutral cost.</summary>
    public PathCost AccessibilityResistance(AItile.Accessibility accessibility)
    {
        return default(PathCost);
    }

    /// <summary>How this kind of creature relates to another creature's kind, looked up in <see cref="relationships"/>.</summary>
    public CreatureTemplate.Relationship CreatureRelationship(Creature crit)
    {
        return CreatureRelationship(crit.Template);
    }

    public CreatureTemplate.Relationship CreatureRelationship(CreatureTemplate crit)
    {
        return relationships.TryGetValue(crit.type, out CreatureTemplate.Relationship relationship) ? relationship : new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0f);
    }
}
