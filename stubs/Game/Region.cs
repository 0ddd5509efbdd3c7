// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>A region of the world, known by its short name (e.g. "SU").</summary>
public partial class Region
{
    public string name;
    /// <summary>Names of the rooms that the region data lets Miros birds enter.</summary>
    public System.Collections.Generic.List<string> mirosBirdRooms = new System.Collections.Generic.List<string>();

    public Region(string name)
    {
        this.name = name;
    }
}
