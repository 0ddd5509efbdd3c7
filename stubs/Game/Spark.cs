// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class Spark : CosmeticSprite
{
    public Spark(Vector2 pos, Vector2 vel, Color color, LizardGraphics lizard, int standardLifeTime, int exceptionalLifeTime)
    {
        this.pos = pos;
        lastPos = pos;
        this.vel = vel;
    }
}
