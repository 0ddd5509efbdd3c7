// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class Explosion
{
    public partial class ExplosionSmoke : CosmeticSprite
    {
        public ExplosionSmoke(Vector2 pos, Vector2 vel, float size)
        {
            this.pos = pos;
            lastPos = pos;
            this.vel = vel;
        }
    }
}
