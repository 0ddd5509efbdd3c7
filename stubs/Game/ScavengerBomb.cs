// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class ScavengerBomb : Weapon
{
    public ScavengerBomb(AbstractPhysicalObject abstractPhysicalObject, World world) : base(abstractPhysicalObject, world) { }

    /// <summary>Set once the fuse is lit.</summary>
    public bool ignited;
}
