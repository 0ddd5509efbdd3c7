// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

/// <summary>A loaded atlas: its name, the path it came from and its elements.</summary>
public partial class FAtlas
{
    public string name;
    public string dataPath;
    public readonly List<FAtlasElement> elements = new List<FAtlasElement>();

    public FAtlas(string name, string dataPath)
    {
        this.name = name;
        this.dataPath = dataPath;
    }
}
