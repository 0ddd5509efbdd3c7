// Stand-in for the host game: only the members this plug-in uses; not the real game.

/// <summary>The sprite engine's entry point; here it only keeps the atlas manager.</summary>
public partial class Futile
{
    public static FAtlasManager atlasManager = new FAtlasManager();
}
