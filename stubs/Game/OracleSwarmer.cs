// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class OracleSwarmer : PlayerCarryableItem, IDrawable
{
    public OracleSwarmer(AbstractPhysicalObject abstractPhysicalObject, World world) : base(abstractPhysicalObject) { }
}
