// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class ExplosiveSpear
{
    public partial class SpearFragment : CosmeticSprite
    {
        public SpearFragment(Vector2 pos, Vector2 vel)
        {
            this.pos = pos;
            lastPos = pos;
            this.vel = vel;
        }
    }
}
