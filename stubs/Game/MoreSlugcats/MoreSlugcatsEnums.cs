// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace MoreSlugcats
{
    public static partial class MoreSlugcatsEnums
    {
        public static partial class CreatureTemplateType
        {
            /// <summary>
            /// These register on first use of this class, while the game registers them only with
            /// its expansion enabled and clears them on disable.
            /// </summary>
            public static readonly CreatureTemplate.Type SlugNPC = new CreatureTemplate.Type("SlugNPC", true);
            public static readonly CreatureTemplate.Type TrainLizard = new CreatureTemplate.Type("TrainLizard", true);
            public static readonly CreatureTemplate.Type ScavengerKing = new CreatureTemplate.Type("ScavengerKing", true);
            public static readonly CreatureTemplate.Type HunterDaddy = new CreatureTemplate.Type("HunterDaddy", true);
        }

        public static partial class ConversationID
        {
            public static readonly Conversation.ID MoonGiveMark = new Conversation.ID("MoonGiveMark", true);
            public static readonly Conversation.ID MoonGiveMarkAfter = new Conversation.ID("MoonGiveMarkAfter", true);
        }

        public static partial class OracleID
        {
            public static readonly Oracle.OracleID DM = new Oracle.OracleID("DM", true);
        }

        public static partial class SSOracleBehaviorAction
        {
            public static readonly SSOracleBehavior.Action MeetWhite_StartDialog = new SSOracleBehavior.Action("MeetWhite_StartDialog", true);
            public static readonly SSOracleBehavior.Action MeetWhite_ThirdCurious = new SSOracleBehavior.Action("MeetWhite_ThirdCurious", true);
            public static readonly SSOracleBehavior.Action Moon_BeforeGiveMark = new SSOracleBehavior.Action("Moon_BeforeGiveMark", true);
            public static readonly SSOracleBehavior.Action Moon_AfterGiveMark = new SSOracleBehavior.Action("Moon_AfterGiveMark", true);
            public static readonly SSOracleBehavior.Action Moon_SlumberParty = new SSOracleBehavior.Action("Moon_SlumberParty", true);
        }

        public static partial class SSOracleBehaviorSubBehavID
        {
            public static readonly SSOracleBehavior.SubBehavior.SubBehavID SlumberParty = new SSOracleBehavior.SubBehavior.SubBehavID("SlumberParty", true);
        }
    }
}
