// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class EggBugEgg
{
    public partial class LiquidDrip : CosmeticSprite
    {
        public LiquidDrip(Vector2 pos, Vector2 vel, Color color)
        {
            this.pos = pos;
            lastPos = pos;
            this.vel = vel;
        }
    }
}
