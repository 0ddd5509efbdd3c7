// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class AbstractSpear : AbstractPhysicalObject
{
    public bool explosive;
    public bool electric;
    public int electricCharge;

    public AbstractSpear(World world, Spear realizedObject, WorldCoordinate pos, EntityID ID, bool explosive, bool electric) : base(world, AbstractPhysicalObject.AbstractObjectType.Spear, realizedObject, pos, ID)
    {
        this.explosive = explosive;
        this.electric = electric;
    }

    /// <summary>Makes an explosive, electric or plain spear.</summary>
    public override void Realize()
    {
        if (realizedObject != null)
        {
            return;
        }
        if (explosive)
        {
            realizedObject = new ExplosiveSpear(this, world);
        }
        else if (electric)
        {
            realizedObject = new MoreSlugcats.ElectricSpear(this, world);
        }
        else
        {
            realizedObject = new Spear(this, world);
        }
    }
}
