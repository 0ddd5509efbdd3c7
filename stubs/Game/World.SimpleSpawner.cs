// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class World
{
    /// <summary>A spawner of a fixed creature type.</summary>
    public partial class SimpleSpawner : CreatureSpawner
    {
        public CreatureTemplate.Type creatureType;

        public SimpleSpawner(WorldCoordinate den, int spawnerID, CreatureTemplate.Type creatureType) : base(den, spawnerID)
        {
            this.creatureType = creatureType;
        }
    }
}
