// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>A drawn part of a creature's body (head, limb...) with a position and a speed.</summary>
public partial class BodyPart
{
    public Vector2 pos;
    public Vector2 vel;
}
