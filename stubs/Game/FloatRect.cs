// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>An axis-aligned rectangle of floats.</summary>
public partial struct FloatRect
{
    public float left;
    public float bottom;
    public float right;
    public float top;

    public FloatRect(float left, float bottom, float right, float top)
    {
        this.left = left;
        this.bottom = bottom;
        this.right = right;
        this.top = top;
    }

    /// <summary>The rectangle from its bottom-left to its top-right corner.</summary>
    public static FloatRect MakeFromVector2(Vector2 bottomLeft, Vector2 topRight) => new FloatRect(bottomLeft.x, bottomLeft.y, topRight.x, topRight.y);
}
