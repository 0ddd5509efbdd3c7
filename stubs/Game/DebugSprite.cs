// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class DebugSprite
{
    public Vector2 pos;
}
