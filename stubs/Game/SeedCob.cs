// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class SeedCob : PhysicalObject, IDrawable
{
    public SeedCob.AbstractSeedCob AbstractCob => abstractPhysicalObject as SeedCob.AbstractSeedCob;

    /// <summary>A seed cob while abstract: whether it has opened and whether it is used up.</summary>
    public partial class AbstractSeedCob : AbstractPhysicalObject
    {
        public bool dead;
        public bool opened;

        public AbstractSeedCob(World world, PhysicalObject realizedObject, WorldCoordinate pos, EntityID ID, bool dead, bool opened) : base(world, AbstractPhysicalObject.AbstractObjectType.SeedCob, realizedObject, pos, ID)
        {
            this.dead = dead;
            this.opened = opened;
        }
    }
}
