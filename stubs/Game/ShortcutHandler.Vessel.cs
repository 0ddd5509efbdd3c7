// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class ShortcutHandler
{
    /// <summary>A creature on its way between places.</summary>
    public partial class Vessel
    {
        public Creature creature;
        public AbstractRoom room;

        public Vessel(Creature creature, AbstractRoom room)
        {
            this.creature = creature;
            this.room = room;
        }
    }
}
