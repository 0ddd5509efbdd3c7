// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class AbstractWorldEntity
{
    public World world;
    public WorldCoordinate pos;
    public EntityID ID;
    /// <summary>True while the entity sits in a den of its room.</summary>
    public bool InDen;
    public bool slatedForDeletion;

    public AbstractWorldEntity(World world, WorldCoordinate pos, EntityID ID)
    {
        this.world = world;
        this.pos = pos;
        this.ID = ID;
    }

    /// <summary>The abstract room at <see cref="pos"/>; null without a world.</summary>
    public AbstractRoom Room => world == null ? null : world.GetAbstractRoom(pos.room);

    public virtual void Destroy()
    {
        slatedForDeletion = true;
    }
}
