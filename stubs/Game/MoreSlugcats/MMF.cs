// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace MoreSlugcats
{
    /// <summary>The Remix mod's options (all off until set).</summary>
    public partial class MMF : OptionInterface
    {
        public static Configurable<bool> cfgDeerBehavior = new Configurable<bool>(null, "cfgDeerBehavior", false, null);
        public static Configurable<bool> cfgHideRainMeterNoThreat = new Configurable<bool>(null, "cfgHideRainMeterNoThreat", false, null);
        public static Configurable<bool> cfgShowUnderwaterShortcuts = new Configurable<bool>(null, "cfgShowUnderwaterShortcuts", false, null);
        public static Configurable<bool> cfgTickTock = new Configurable<bool>(null, "cfgTickTock", false, null);
    }
}
