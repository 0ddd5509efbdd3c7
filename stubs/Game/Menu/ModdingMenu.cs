// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace Menu
{
    /// <summary>The Remix mod menu, where mods' options are shown.</summary>
    public partial class ModdingMenu : Menu
    {
        public ModdingMenu(ProcessManager manager) : base(manager) { }
    }
}
