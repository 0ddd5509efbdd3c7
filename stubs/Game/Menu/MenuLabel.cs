// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

namespace Menu
{
    /// <summary>A text label on a menu.</summary>
    public partial class MenuLabel : MenuObject
    {
        public string text;
        public Vector2 pos;

        public MenuLabel(Menu menu, MenuObject owner, string text, Vector2 pos) : base(menu, owner)
        {
            this.text = text;
            this.pos = pos;
        }
    }
}
