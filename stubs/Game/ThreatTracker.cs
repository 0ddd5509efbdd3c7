// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>The AI module that keeps the creatures that threaten this one.</summary>
public partial class ThreatTracker : AIModule
{
}
