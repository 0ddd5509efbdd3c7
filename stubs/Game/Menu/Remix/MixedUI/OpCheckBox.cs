// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

namespace Menu.Remix.MixedUI
{
    /// <summary>A 24-pixel check box bound to a bool configurable.</summary>
    public partial class OpCheckBox : UIconfig
    {
        public Color colorEdge = new Color(0.66f, 0.66f, 0.66f);

        public OpCheckBox(Configurable<bool> config, float posX, float posY) : base(config, new Vector2(posX, posY), new Vector2(24f, 24f)) { }
    }
}
