// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class ShockWave : CosmeticSprite
{
    public ShockWave(Vector2 pos, float size, float intensity, int lifeTime, bool highLayer)
    {
        this.pos = pos;
        lastPos = pos;

    }
}
