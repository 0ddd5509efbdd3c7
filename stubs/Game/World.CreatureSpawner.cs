// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class World
{
    /// <summary>A den that spawns creatures at the start of a cycle.</summary>
    public partial class CreatureSpawner
    {
        public int SpawnerID;
        public WorldCoordinate den;

        public CreatureSpawner(WorldCoordinate den, int spawnerID)
        {
            this.den = den;
            SpawnerID = spawnerID;
        }
    }
}
