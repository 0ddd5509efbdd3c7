// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>Something creatures climb along: a chain of points, each with a thickness.</summary>
public partial interface IClimbableVine
{
    int TotalPositions();
    Vector2 Pos(int index);
    float Rad(int index);
}
