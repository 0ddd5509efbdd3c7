// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

/// <summary>A colour as hue, saturation and lightness (each 0..1); converts to RGB for real.</summary>
public partial struct HSLColor
{
    public float hue;
    public float saturation;
    public float lightness;

    public HSLColor(float hue, float saturation, float lightness)
    {
        this.hue = hue;
        this.saturation = saturation;
        this.lightness = lightness;
    }

    /// <summary>The opaque RGB colour.</summary>
    public Color rgb
    {
        get
        {
            if (saturation <= 0f)
                return new Color(lightness, lightness, lightness, 1f);
            float q = lightness < 0.5f ? lightness * (1f + saturation) : lightness + saturation - lightness * saturation;
            float p = 2f * lightness - q;
            return new Color(HueToChannel(p, q, hue + 1f / 3f), HueToChannel(p, q, hue), HueToChannel(p, q, hue - 1f / 3f), 1f);
        }
    }

    static float HueToChannel(float p, float q, float t)
    {
        t -= Mathf.FloorToInt(t);
        if (t < 1f / 6f)
            return p + (q - p) * 6f * t;
        if (t < 0.5f)
            return q;
        if (t < 2f / 3f)
            return p + (q - p) * (2f / 3f - t) * 6f;
        return p;
    }

    /// <summary>Component-wise blend of hue, saturation and lightness (t clamped to 0..1).</summary>
    public static HSLColor Lerp(HSLColor a, HSLColor b, float t) =>
        new HSLColor(Mathf.Lerp(a.hue, b.hue, t), Mathf.Lerp(a.saturation, b.saturation, t), Mathf.Lerp(a.lightness, b.lightness, t));
}
