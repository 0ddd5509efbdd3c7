// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class AbstractRoomNode
{
    public partial class Type : ExtEnum<Type>
    {
        public Type(string value, bool register = false) : base(value, register) { }
        public static readonly Type Exit = new Type("Exit", true);
        public static readonly Type Den = new Type("Den", true);
        public static readonly Type SkyExit = new Type("SkyExit", true);
        public static readonly Type SideExit = new Type("SideExit", true);
        public static readonly Type SeaExit = new Type("SeaExit", true);
    }
}
