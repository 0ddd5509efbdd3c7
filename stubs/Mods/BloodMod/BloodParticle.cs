// Stand-in for BloodMod: only the members this plug-in uses; not the real BloodMod.
using UnityEngine;

/// <summary>A drop of blood: holds where it starts, how fast, its colour and whose it is.</summary>
public partial class BloodParticle : CosmeticSprite
{
    public Vector2 pos;
    public Vector2 vel;
    public Color color;
    public string creatureType;

    public BloodParticle(Vector2 pos, Vector2 vel, Color color, string creatureType)
    {
        this.pos = pos;
        this.vel = vel;
        this.color = color;
        this.creatureType = creatureType;
    }
}
