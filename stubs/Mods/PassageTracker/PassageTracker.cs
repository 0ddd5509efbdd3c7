// Stand-in for PassageTracker: only the members this plug-in uses; not the real PassageTracker.
namespace PassageTrackerMod
{
    /// <summary>The passage-tracker plug-in's state.</summary>
    public static partial class PassageTracker
    {
        /// <summary>The room the tracked creature is in.</summary>
        public static Room room;
    }
}
