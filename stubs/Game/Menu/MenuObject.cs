// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace Menu
{
    /// <summary>Something on a menu, owned by another menu object (or by none).</summary>
    public partial class MenuObject
    {
        public Menu menu;
        public MenuObject owner;

        public MenuObject(Menu menu, MenuObject owner)
        {
            this.menu = menu;
            this.owner = owner;
        }
    }
}
