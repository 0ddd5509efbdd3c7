// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Player : Creature
{
    public partial class ObjectGrabability : ExtEnum<ObjectGrabability>
    {
        public ObjectGrabability(string value, bool register = false) : base(value, register) { }
        public static readonly ObjectGrabability Drag = new ObjectGrabability("Drag", true);
    }
}
