// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>An arm or leg drawn by a graphics module.</summary>
public partial class Limb : BodyPart
{
    public Limb.Mode mode = Limb.Mode.Dangle;
    public int limbNumber;
    /// <summary>The position the limb reaches for in the HuntAbsolutePosition mode.</summary>
    public Vector2 absoluteHuntPos;
}
