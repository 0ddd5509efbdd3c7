// Stand-in for the host game: only the members this plug-in uses; not the real game.
public static partial class DLCSharedEnums
{
    public static partial class CreatureTemplateType
    {
        /// <summary>
        /// Every value in this file is registered when the class loads in this stub. The game
        /// instead registers these DLC values only when the DLC's enums are registered.
        /// </summary>
        public static readonly CreatureTemplate.Type MirosVulture = new CreatureTemplate.Type("MirosVulture", true);
        public static readonly CreatureTemplate.Type SpitLizard = new CreatureTemplate.Type("SpitLizard", true);
        public static readonly CreatureTemplate.Type EelLizard = new CreatureTemplate.Type("EelLizard", true);
        public static readonly CreatureTemplate.Type ZoopLizard = new CreatureTemplate.Type("ZoopLizard", true);
        public static readonly CreatureTemplate.Type ScavengerElite = new CreatureTemplate.Type("ScavengerElite", true);
        public static readonly CreatureTemplate.Type TerrorLongLegs = new CreatureTemplate.Type("TerrorLongLegs", true);
        public static readonly CreatureTemplate.Type JungleLeech = new CreatureTemplate.Type("JungleLeech", true);
        public static readonly CreatureTemplate.Type StowawayBug = new CreatureTemplate.Type("StowawayBug", true);
    }

    public static partial class ScavengerAnimationID
    {
        public static readonly Scavenger.ScavengerAnimation.ID PrepareToJump = new Scavenger.ScavengerAnimation.ID("PrepareToJump", true);
        public static readonly Scavenger.ScavengerAnimation.ID Jumping = new Scavenger.ScavengerAnimation.ID("Jumping", true);
    }
}
