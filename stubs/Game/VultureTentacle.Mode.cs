// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class VultureTentacle
{
    public partial class Mode : ExtEnum<Mode>
    {
        public Mode(string value, bool register = false) : base(value, register) { }
        public static readonly Mode Climb = new Mode("Climb", true);
        public static readonly Mode Fly = new Mode("Fly", true);
    }
}
