// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>The world-wide scavenger planner (squads and their missions).</summary>
public partial class ScavengersWorldAI
{
    /// <summary>Per-tick planning of squads and missions: AI, not rebuilt (the plug-in only IL-hooks it).</summary>
    public void Update() { }
}
