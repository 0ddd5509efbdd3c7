// Stand-in for the host game: only the members this plug-in uses; not the real game.

/// <summary>A named image in an atlas.</summary>
public partial class FAtlasElement
{
    public string name;
    public FAtlas atlas;

    public FAtlasElement(string name)
    {
        this.name = name;
    }
}
