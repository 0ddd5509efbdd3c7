// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class ExplosiveSpear : Spear
{
    public ExplosiveSpear(AbstractPhysicalObject abstractPhysicalObject, World world) : base(abstractPhysicalObject, world) { }

    /// <summary>The spear blows up and is gone (the blast itself is not computed here).</summary>
    public void Explode()
    {
        Destroy();
    }
}
