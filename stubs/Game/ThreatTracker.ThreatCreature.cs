// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Reflection;
using MonoMod.RuntimeDetour.HookGen;

public partial class ThreatTracker
{
    /// <summary>One threatening creature.</summary>
    public partial class ThreatCreature
    {
        public ThreatTracker owner;
        public Tracker.CreatureRepresentation creature;
        float threat;

        public ThreatCreature(ThreatTracker owner, Tracker.CreatureRepresentation creature)
        {
            this.owner = owner;
            this.creature = creature;
        }

        /// <summary>How threatening the creature is now (hooked getter: the plain body returns the stored value).</summary>
        public float CurrentThreat
        {
            get => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ThreatCreature self) => self.threat, this);
            set => threat = value;
        }
    }
}
