// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>The part of a scavenger AI that guards an outpost (only its presence is read).</summary>
public partial class ScavengerOutpostModule
{
}
