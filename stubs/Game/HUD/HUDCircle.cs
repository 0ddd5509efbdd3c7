// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

namespace HUD
{
    /// <summary>A circle drawn on the HUD: where, how big and how thick; last values kept for drawing.</summary>
    public partial class HUDCircle
    {
        public HUD hud;
        public Vector2 pos;
        public Vector2 lastPos;
        public float rad;
        public float lastRad;
        public float thickness;
        public float lastThickness;
        public float fade;
        public float lastFade;
        public int color;
        public SnapToGraphic snapGraphic;
        public float snapRad;
        public float snapThickness;

        public HUDCircle(HUD hud, SnapToGraphic snapGraphic)
        {
            this.hud = hud;
            this.snapGraphic = snapGraphic;
        }

        public void Update()
        {
            lastPos = pos;
            lastRad = rad;
            lastThickness = thickness;
            lastFade = fade;
        }

        public partial class SnapToGraphic : ExtEnum<SnapToGraphic>
        {
            public SnapToGraphic(string value, bool register = false) : base(value, register) { }
            public static readonly SnapToGraphic None = new SnapToGraphic("None", true);
            public static readonly SnapToGraphic Circle4 = new SnapToGraphic("Circle4", true);
            public static readonly SnapToGraphic smallEmptyCircle = new SnapToGraphic("smallEmptyCircle", true);
        }
    }
}
