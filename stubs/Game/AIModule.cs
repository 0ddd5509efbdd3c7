// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>A part of a creature's AI.</summary>
public partial class AIModule
{
    public ArtificialIntelligence AI;
}
