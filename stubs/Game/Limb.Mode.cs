// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Limb
{
    public partial class Mode : ExtEnum<Limb.Mode>
    {
        public Mode(string value, bool register = false) : base(value, register) { }

        public static readonly Limb.Mode Dangle = new Limb.Mode("Dangle", true);
        public static readonly Limb.Mode HuntAbsolutePosition = new Limb.Mode("HuntAbsolutePosition", true);
    }
}
