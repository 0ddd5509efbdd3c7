// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class ModManager
{
    /// <summary>An installed mod: its id, display name and folder.</summary>
    public partial class Mod
    {
        public string id;
        public string name;
        public string path;
    }
}
