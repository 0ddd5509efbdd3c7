// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class Bubble : CosmeticSprite
{
    public Bubble(Vector2 pos, Vector2 vel, bool bottomBubble, bool fakeWaterBubble)
    {
        this.pos = pos;
        lastPos = pos;
        this.vel = vel;
    }
}
