// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

namespace Expedition
{
    /// <summary>Expedition mode's run state: the unlocks (perks and burdens) chosen and the burden trackers running.</summary>
    public partial class ExpeditionGame
    {
        /// <summary>Ids of the active unlocks, e.g. "bur-hunted".</summary>
        public static List<string> activeUnlocks = new List<string>();
        public static List<BurdenTracker> burdenTrackers = new List<BurdenTracker>();

        /// <summary>Runs a burden's effect during the game.</summary>
        public partial class BurdenTracker
        {
            public RainWorldGame game;

            public BurdenTracker(RainWorldGame game)
            {
                this.game = game;
            }

            public virtual void Update() { }
        }
    }
}
