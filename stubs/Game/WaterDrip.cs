// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class WaterDrip : CosmeticSprite
{
    public WaterDrip(Vector2 pos, Vector2 vel, bool waterColor)
    {
        this.pos = pos;
        lastPos = pos;
        this.vel = vel;
    }
}
