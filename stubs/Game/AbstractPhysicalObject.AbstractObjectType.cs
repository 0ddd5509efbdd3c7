// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class AbstractPhysicalObject
{
    public partial class AbstractObjectType : ExtEnum<AbstractPhysicalObject.AbstractObjectType>
    {
        public AbstractObjectType(string value, bool register = false) : base(value, register) { }

        /// <summary>
        /// Only these types are registered in this stub, while the game itself registers many more,
        /// such as DangleFruit and KarmaFlower.
        /// </summary>
        public static readonly AbstractPhysicalObject.AbstractObjectType Creature = new AbstractPhysicalObject.AbstractObjectType("Creature", true);
        public static readonly AbstractPhysicalObject.AbstractObjectType Rock = new AbstractPhysicalObject.AbstractObjectType("Rock", true);
        public static readonly AbstractPhysicalObject.AbstractObjectType Spear = new AbstractPhysicalObject.AbstractObjectType("Spear", true);
        public static readonly AbstractPhysicalObject.AbstractObjectType DataPearl = new AbstractPhysicalObject.AbstractObjectType("DataPearl", true);
        public static readonly AbstractPhysicalObject.AbstractObjectType SSOracleSwarmer = new AbstractPhysicalObject.AbstractObjectType("SSOracleSwarmer", true);
        public static readonly AbstractPhysicalObject.AbstractObjectType SLOracleSwarmer = new AbstractPhysicalObject.AbstractObjectType("SLOracleSwarmer", true);
        public static readonly AbstractPhysicalObject.AbstractObjectType SeedCob = new AbstractPhysicalObject.AbstractObjectType("SeedCob", true);
        public static readonly AbstractPhysicalObject.AbstractObjectType FlareBomb = new AbstractPhysicalObject.AbstractObjectType("FlareBomb", true);
        public static readonly AbstractPhysicalObject.AbstractObjectType Lantern = new AbstractPhysicalObject.AbstractObjectType("Lantern", true);
        public static readonly AbstractPhysicalObject.AbstractObjectType JellyFish = new AbstractPhysicalObject.AbstractObjectType("JellyFish", true);
        public static readonly AbstractPhysicalObject.AbstractObjectType VultureMask = new AbstractPhysicalObject.AbstractObjectType("VultureMask", true);
        public static readonly AbstractPhysicalObject.AbstractObjectType FirecrackerPlant = new AbstractPhysicalObject.AbstractObjectType("FirecrackerPlant", true);
        public static readonly AbstractPhysicalObject.AbstractObjectType OverseerCarcass = new AbstractPhysicalObject.AbstractObjectType("OverseerCarcass", true);
        public static readonly AbstractPhysicalObject.AbstractObjectType EggBugEgg = new AbstractPhysicalObject.AbstractObjectType("EggBugEgg", true);
        public static readonly AbstractPhysicalObject.AbstractObjectType ScavengerBomb = new AbstractPhysicalObject.AbstractObjectType("ScavengerBomb", true);
        public static readonly AbstractPhysicalObject.AbstractObjectType Mushroom = new AbstractPhysicalObject.AbstractObjectType("Mushroom", true);
    }
}
