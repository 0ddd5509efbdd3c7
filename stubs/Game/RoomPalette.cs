// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>The colours a room is drawn with.</summary>
public partial class RoomPalette
{
    public Color blackColor;
    public Color fogColor;
}
