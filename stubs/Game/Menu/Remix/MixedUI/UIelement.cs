// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

namespace Menu.Remix.MixedUI
{
    /// <summary>An element of an options tab: where it sits, how big it is, and its hover text.</summary>
    public partial class UIelement
    {
        public Vector2 pos;
        public Vector2 size;
        /// <summary>Text shown while the element is hovered.</summary>
        public string description = "";
        /// <summary>The tab the element was added to.</summary>
        public OpTab tab;

        public UIelement(Vector2 pos, Vector2 size)
        {
            this.pos = pos;
            this.size = size;
        }
    }
}
