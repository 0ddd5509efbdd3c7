// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

namespace Menu.Remix.MixedUI
{
    /// <summary>A one-line text box, 24 pixels high, bound to a configurable.</summary>
    public partial class OpTextBox : UIconfig
    {
        public OpTextBox(ConfigurableBase config, Vector2 pos, float sizeX) : base(config, pos, new Vector2(sizeX, 24f)) { }
    }
}
