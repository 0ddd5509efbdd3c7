// Stand-in for the host game: only the members this plug-in uses; not the real game.
namespace Smoke
{
    /// <summary>A room's smoke effect; the smoke is drawing only and not made here.</summary>
    public partial class SmokeSystem : UpdatableAndDeletable
    {
        public SmokeSystem(Room room)
        {
            this.room = room;
        }
    }
}
