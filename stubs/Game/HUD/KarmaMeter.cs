// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;
using RWCustom;

namespace HUD
{
    /// <summary>The karma symbol: which karma it shows (x = karma, y = cap), where, and how visible.</summary>
    public partial class KarmaMeter : HudPart
    {
        public IntVector2 displayKarma;
        public FSprite karmaSprite;
        public Vector2 pos;
        public float fade;
        public int forceVisibleCounter;
        public float rad = 22.5f;

        public KarmaMeter(HUD hud) : base(hud)
        {
            karmaSprite = new FSprite(KarmaSymbolSprite(true, displayKarma));
        }

        public float Radius => rad;

        /// <summary>Name of the symbol sprite for a karma and cap: "smallKarma&lt;karma&gt;-&lt;cap&gt;" or "karma&lt;karma&gt;-&lt;cap&gt;".</summary>
        public static string KarmaSymbolSprite(bool small, IntVector2 k) => (small ? "smallKarma" : "karma") + k.x + "-" + k.y;

        /// <summary>The scavenger-flash effect is drawing only.</summary>
        public void DropScavengerFlash() { }
        public void ClearScavengerFlash() { }

        public override void Update()
        {
            if (forceVisibleCounter > 0) forceVisibleCounter--;
        }
    }
}
