// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>The AI module that finds the creature's den.</summary>
public partial class DenFinder : AIModule
{
}
