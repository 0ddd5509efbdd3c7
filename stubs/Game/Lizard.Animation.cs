// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Lizard : AirBreatherCreature
{
    public partial class Animation : ExtEnum<Animation>
    {
        /// <summary>
        /// The game's enum has more values, such as PreySpotted; this stub registers only these
        /// ten.
        /// </summary>
        public Animation(string value, bool register = false) : base(value, register) { }
        public static readonly Animation Standard = new Animation("Standard", true);
        public static readonly Animation HearSound = new Animation("HearSound", true);
        public static readonly Animation PrepareToJump = new Animation("PrepareToJump", true);
        public static readonly Animation Jumping = new Animation("Jumping", true);
        public static readonly Animation FightingStance = new Animation("FightingStance", true);
        public static readonly Animation PrepareToLounge = new Animation("PrepareToLounge", true);
        public static readonly Animation Lounge = new Animation("Lounge", true);
        public static readonly Animation ShakePrey = new Animation("ShakePrey", true);
        public static readonly Animation ShootTongue = new Animation("ShootTongue", true);
        public static readonly Animation Spit = new Animation("Spit", true);
    }
}
