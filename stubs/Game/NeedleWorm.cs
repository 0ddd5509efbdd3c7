// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>Base of the needle worms (big and small).</summary>
public partial class NeedleWorm : Creature
{
    public NeedleWorm(AbstractCreature abstractCreature, World world) : base(abstractCreature, world) { }
}
