// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class FlareBomb : Weapon
{
    public FlareBomb(AbstractPhysicalObject abstractPhysicalObject, World world) : base(abstractPhysicalObject, world) { }

    /// <summary>Lights the flare: its light is not made here.</summary>
    public void StartBurn()
    {
    }
}
