// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class CreatureTemplate
{
    public partial struct Relationship
    {
        public partial class Type : ExtEnum<CreatureTemplate.Relationship.Type>
        {
            public Type(string value, bool register = false) : base(value, register) { }

            /// <summary>
            /// The game's list also has kinds left out here, such as DoesntTrack, Uncomfortable,
            /// StayOutOfWay, Antagonizes and PlaysWith, so this stub cannot name them.
            /// </summary>
            public static readonly CreatureTemplate.Relationship.Type Ignores = new CreatureTemplate.Relationship.Type("Ignores", true);
            public static readonly CreatureTemplate.Relationship.Type Eats = new CreatureTemplate.Relationship.Type("Eats", true);
            public static readonly CreatureTemplate.Relationship.Type Afraid = new CreatureTemplate.Relationship.Type("Afraid", true);
            public static readonly CreatureTemplate.Relationship.Type Attacks = new CreatureTemplate.Relationship.Type("Attacks", true);
            public static readonly CreatureTemplate.Relationship.Type AgressiveRival = new CreatureTemplate.Relationship.Type("AgressiveRival", true);
            public static readonly CreatureTemplate.Relationship.Type Pack = new CreatureTemplate.Relationship.Type("Pack", true);
            public static readonly CreatureTemplate.Relationship.Type SocialDependent = new CreatureTemplate.Relationship.Type("SocialDependent", true);
        }
    }
}
