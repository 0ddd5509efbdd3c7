// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

/// <summary>A room's settings: palette, darkness, rain danger, ceiling drips and room effects.</summary>
public partial class RoomSettings
{
    public string name;
    public int Palette;
    /// <summary>How dark the room is, from 0 (lit) to 1 (black).</summary>
    public float Clouds;
    /// <summary>Palette to fade to per camera position, or null.</summary>
    public FadePalette fadePalette;
    public float CeilingDrips;
    public RoomRain.DangerType DangerType = RoomRain.DangerType.Rain;
    public List<RoomEffect> effects = new List<RoomEffect>();

    public RoomSettings(string name)
    {
        this.name = name;
    }

    /// <summary>The amount of the room's effect of this type, or 0 when the room has none.</summary>
    public float GetEffectAmount(RoomEffect.Type type)
    {
        foreach (RoomEffect e in effects)
            if (e.type == type) return e.amount;
        return 0f;
    }

    public partial class FadePalette
    {
        public int palette;
        /// <summary>Fade amount for each camera position.</summary>
        public float[] fades;

        public FadePalette(int palette, int cameras)
        {
            this.palette = palette;
            fades = new float[cameras];
        }
    }

    public partial class RoomEffect
    {
        public Type type;
        public float amount;

        public RoomEffect(Type type, float amount)
        {
            this.type = type;
            this.amount = amount;
        }

        public partial class Type : ExtEnum<Type>
        {
            public Type(string value, bool register = false) : base(value, register) { }
            public static readonly Type DayNight = new Type("DayNight", true);
        }
    }
}
