// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class StationaryEffect : CosmeticSprite
{
    public StationaryEffect(Vector2 pos, Color color, LizardGraphics lizard, StationaryEffect.EffectType type)
    {
        this.pos = pos;
        lastPos = pos;
    }

    public partial class EffectType : ExtEnum<StationaryEffect.EffectType>
    {
        public EffectType(string value, bool register = false) : base(value, register) { }

        public static readonly StationaryEffect.EffectType FlashingOrb = new StationaryEffect.EffectType("FlashingOrb", true);
    }
}
