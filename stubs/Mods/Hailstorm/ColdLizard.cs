// Stand-in for Hailstorm: only the members this plug-in uses; not the real Hailstorm.
using System.Reflection;
using MonoMod.RuntimeDetour.HookGen;

namespace Hailstorm
{
    /// <summary>Hailstorm's ice lizards.</summary>
    public partial class ColdLizard : Lizard
    {
        public ColdLizard(AbstractCreature abstractCreature, World world) : base(abstractCreature, world) { }

        /// <summary>Whether the lizard wants to spit at its prey (plain: false; AI is not rebuilt). Reached through the hook registry.</summary>
        public bool WantsToSpit(Tracker.CreatureRepresentation mostAttractivePrey) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ColdLizard self, Tracker.CreatureRepresentation mostAttractivePrey) => false, this, mostAttractivePrey);
    }
}
