// Stand-in for LineOfSight: only the members this plug-in uses; not the real LineOfSight.
using System.Reflection;
using MonoMod.RuntimeDetour.HookGen;

namespace LineOfSight
{
    /// <summary>LineOfSight's per-room sight controller.</summary>
    public partial class LOSController
    {
        /// <summary>Redraws what the player can see (plain: nothing; drawing is not rebuilt). Reached through the hook registry.</summary>
        public void LateUpdate() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (LOSController self) => { }, this);
    }
}
