// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class SootMark : CosmeticSprite
{
    public SootMark(Room room, Vector2 pos, float size, bool bigSprite)
    {
        this.pos = pos;
        lastPos = pos;

    }
}
