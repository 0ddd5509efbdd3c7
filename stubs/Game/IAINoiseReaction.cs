// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>An AI that reacts to noises.</summary>
public partial interface IAINoiseReaction
{
}
