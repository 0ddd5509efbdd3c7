// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class Explosion
{
    public partial class ExplosionLight : UpdatableAndDeletable
    {
        public ExplosionLight(Vector2 pos, float rad, float alpha, int lifeTime, Color lightColor)
        {
        }
    }
}
