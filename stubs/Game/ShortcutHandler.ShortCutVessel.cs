// Stand-in for the host game: only the members this plug-in uses; not the real game.
using RWCustom;

public partial class ShortcutHandler
{
    /// <summary>A creature inside a shortcut: the tile it is at and how long until it moves on.</summary>
    public partial class ShortCutVessel : Vessel
    {
        public IntVector2 pos;
        public int wait;

        public ShortCutVessel(IntVector2 pos, Creature creature, AbstractRoom room, int wait) : base(creature, room)
        {
            this.pos = pos;
            this.wait = wait;
        }
    }
}
