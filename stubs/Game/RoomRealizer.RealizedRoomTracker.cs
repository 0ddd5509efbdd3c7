// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class RoomRealizer
{
    /// <summary>A realized room and how long it has been kept.</summary>
    public partial class RealizedRoomTracker
    {
        public AbstractRoom room;
        public int age;

        public RealizedRoomTracker(AbstractRoom room)
        {
            this.room = room;
        }
    }
}
