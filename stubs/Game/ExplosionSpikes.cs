// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class ExplosionSpikes : CosmeticSprite
{
    public ExplosionSpikes(Room room, Vector2 pos, int _spikes, float innerRad, float lifeTime, float width, float length, Color color)
    {
        this.pos = pos;
        lastPos = pos;

    }
}
