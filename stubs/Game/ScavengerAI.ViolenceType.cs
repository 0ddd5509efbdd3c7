// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class ScavengerAI : ArtificialIntelligence
{
    public partial class ViolenceType : ExtEnum<ViolenceType>
    {
        public ViolenceType(string value, bool register = false) : base(value, register) { }
        public static readonly ViolenceType Warning = new ViolenceType("Warning", true);
        public static readonly ViolenceType Lethal = new ViolenceType("Lethal", true);
        public static readonly ViolenceType ForFun = new ViolenceType("ForFun", true);
    }
}
