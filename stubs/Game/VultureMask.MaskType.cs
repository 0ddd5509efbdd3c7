// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class VultureMask
{
    public partial class MaskType : ExtEnum<VultureMask.MaskType>
    {
        public MaskType(string value, bool register = false) : base(value, register) { }

        public static readonly VultureMask.MaskType NORMAL = new VultureMask.MaskType("NORMAL", true);
        public static readonly VultureMask.MaskType KING = new VultureMask.MaskType("KING", true);
    }
}
