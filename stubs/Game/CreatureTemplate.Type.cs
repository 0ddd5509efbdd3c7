// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class CreatureTemplate
{
    public partial class Type : ExtEnum<CreatureTemplate.Type>
    {
        public Type(string value, bool register = false) : base(value, register) { }

        /// <summary>
        /// The game's list also registers kinds left out here, such as StandardGroundCreature and
        /// LizardTemplate ahead of these and others such as Overseer in between. Any count of
        /// registered types, or any index taken from the order of registration, therefore differs
        /// from the game's.
        /// </summary>
        public static readonly CreatureTemplate.Type Slugcat = new CreatureTemplate.Type("Slugcat", true);
        public static readonly CreatureTemplate.Type PinkLizard = new CreatureTemplate.Type("PinkLizard", true);
        public static readonly CreatureTemplate.Type GreenLizard = new CreatureTemplate.Type("GreenLizard", true);
        public static readonly CreatureTemplate.Type BlueLizard = new CreatureTemplate.Type("BlueLizard", true);
        public static readonly CreatureTemplate.Type YellowLizard = new CreatureTemplate.Type("YellowLizard", true);
        public static readonly CreatureTemplate.Type WhiteLizard = new CreatureTemplate.Type("WhiteLizard", true);
        public static readonly CreatureTemplate.Type RedLizard = new CreatureTemplate.Type("RedLizard", true);
        public static readonly CreatureTemplate.Type BlackLizard = new CreatureTemplate.Type("BlackLizard", true);
        public static readonly CreatureTemplate.Type Salamander = new CreatureTemplate.Type("Salamander", true);
        public static readonly CreatureTemplate.Type CyanLizard = new CreatureTemplate.Type("CyanLizard", true);
        public static readonly CreatureTemplate.Type Fly = new CreatureTemplate.Type("Fly", true);
        public static readonly CreatureTemplate.Type Leech = new CreatureTemplate.Type("Leech", true);
        public static readonly CreatureTemplate.Type SeaLeech = new CreatureTemplate.Type("SeaLeech", true);
        public static readonly CreatureTemplate.Type Snail = new CreatureTemplate.Type("Snail", true);
        public static readonly CreatureTemplate.Type Vulture = new CreatureTemplate.Type("Vulture", true);
        public static readonly CreatureTemplate.Type KingVulture = new CreatureTemplate.Type("KingVulture", true);
        public static readonly CreatureTemplate.Type CicadaA = new CreatureTemplate.Type("CicadaA", true);
        public static readonly CreatureTemplate.Type CicadaB = new CreatureTemplate.Type("CicadaB", true);
        public static readonly CreatureTemplate.Type Spider = new CreatureTemplate.Type("Spider", true);
        public static readonly CreatureTemplate.Type BigSpider = new CreatureTemplate.Type("BigSpider", true);
        public static readonly CreatureTemplate.Type DaddyLongLegs = new CreatureTemplate.Type("DaddyLongLegs", true);
        public static readonly CreatureTemplate.Type BrotherLongLegs = new CreatureTemplate.Type("BrotherLongLegs", true);
        public static readonly CreatureTemplate.Type TentaclePlant = new CreatureTemplate.Type("TentaclePlant", true);
        public static readonly CreatureTemplate.Type PoleMimic = new CreatureTemplate.Type("PoleMimic", true);
        public static readonly CreatureTemplate.Type MirosBird = new CreatureTemplate.Type("MirosBird", true);
        public static readonly CreatureTemplate.Type Centipede = new CreatureTemplate.Type("Centipede", true);
        public static readonly CreatureTemplate.Type Scavenger = new CreatureTemplate.Type("Scavenger", true);
        public static readonly CreatureTemplate.Type TubeWorm = new CreatureTemplate.Type("TubeWorm", true);
        public static readonly CreatureTemplate.Type JetFish = new CreatureTemplate.Type("JetFish", true);
        public static readonly CreatureTemplate.Type BigEel = new CreatureTemplate.Type("BigEel", true);
        public static readonly CreatureTemplate.Type Deer = new CreatureTemplate.Type("Deer", true);
        public static readonly CreatureTemplate.Type DropBug = new CreatureTemplate.Type("DropBug", true);
        public static readonly CreatureTemplate.Type EggBug = new CreatureTemplate.Type("EggBug", true);
    }
}
