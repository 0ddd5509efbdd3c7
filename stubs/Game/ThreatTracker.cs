// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

/// <summary>The AI module that keeps the creatures that threaten this one.</summary>
public partial class ThreatTracker : AIModule
{
    public List<ThreatTracker.ThreatCreature> threatCreatures = new List<ThreatTracker.ThreatCreature>();
}
