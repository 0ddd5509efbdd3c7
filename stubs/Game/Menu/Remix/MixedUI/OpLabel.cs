// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

namespace Menu.Remix.MixedUI
{
    /// <summary>A line of text; big labels use the large font.</summary>
    public partial class OpLabel : UIelement
    {
        public string text;
        public bool bigText;
        public Color color = new Color(0.66f, 0.66f, 0.66f);

        public OpLabel(float posX, float posY, string text = "TEXT", bool bigText = false) : base(new Vector2(posX, posY), new Vector2(100f, bigText ? 30f : 20f))
        {
            this.text = text;
            this.bigText = bigText;
        }
    }
}
