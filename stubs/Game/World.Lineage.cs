// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class World
{
    /// <summary>A spawner whose creature type moves along a lineage from cycle to cycle.</summary>
    public partial class Lineage : CreatureSpawner
    {
        public Lineage(WorldCoordinate den, int spawnerID) : base(den, spawnerID) { }

        /// <summary>The chance roll is game logic that is not rebuilt; the lineage stays where it is.</summary>
        public void ChanceToProgress(World world) { }
    }
}
