// Stand-in for PassageTracker: only the members this plug-in uses; not the real PassageTracker.
namespace PassageTrackerMod
{
    public static partial class PassageTracker
    {
    }
}
