// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace MoreSlugcats
{
    /// <summary>An iterator's panic fit shown in its room. Nothing is drawn.</summary>
    public partial class OraclePanicDisplay : UpdatableAndDeletable
    {
        public Oracle oracle;

        public OraclePanicDisplay(Oracle oracle)
        {
            this.oracle = oracle;
        }
    }
}
