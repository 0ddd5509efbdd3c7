// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>A scavenger AI's gesturing part: which communication animation is playing.</summary>
public partial class ScavengerCommunicationModule
{
    public Scavenger.CommunicationAnimation playingAnim;
}
