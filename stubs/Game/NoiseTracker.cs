// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>The AI module that hears noises.</summary>
public partial class NoiseTracker : AIModule
{
    public float hearingSkill;
}
