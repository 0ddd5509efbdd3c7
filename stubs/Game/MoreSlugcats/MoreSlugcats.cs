// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace MoreSlugcats
{
    /// <summary>More Slugcats' cheat options (all off until set).</summary>
    public partial class MoreSlugcats
    {
        public static Configurable<bool> chtUnlockOuterExpanse = new Configurable<bool>(null, "chtUnlockOuterExpanse", false, null);
        public static Configurable<bool> chtUnlockSlugpups = new Configurable<bool>(null, "chtUnlockSlugpups", false, null);
    }
}
