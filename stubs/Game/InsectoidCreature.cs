// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class InsectoidCreature : Creature
{
    /// <summary>Poison in the body, 0..1.</summary>
    public float poison;

    public InsectoidCreature(AbstractCreature abstractCreature, World world) : base(abstractCreature, world) { }

    protected InsectoidCreature() : this(null, null) { }
}
