// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class FirecrackerPlant : Weapon
{
    public FirecrackerPlant(AbstractPhysicalObject abstractPhysicalObject, World world) : base(abstractPhysicalObject, world) { }

    /// <summary>Lights the firecrackers: the bangs are not made here.</summary>
    public void Ignite()
    {
    }
}
