// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace Menu
{
    /// <summary>A menu screen.</summary>
    public partial class Menu : MainLoopProcess
    {
        public Menu(ProcessManager manager) : base(manager) { }

        /// <summary>Menu text in the game's language.</summary>
        public string Translate(string s) => manager != null && manager.rainWorld != null && manager.rainWorld.inGameTranslator != null ? manager.rainWorld.inGameTranslator.Translate(s) : s;
    }
}
