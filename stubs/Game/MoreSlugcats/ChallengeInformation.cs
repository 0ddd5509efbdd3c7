// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace MoreSlugcats
{
    public partial class ChallengeInformation
    {
        /// <summary>The rules of one arena challenge.</summary>
        public partial class ChallengeMeta
        {
            /// <summary>Whether falling out of the room is forgiven.</summary>
            public bool oobProtect;
        }
    }
}
