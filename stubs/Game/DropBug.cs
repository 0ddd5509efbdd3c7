// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class DropBug : InsectoidCreature
{
    public DropBug(AbstractCreature abstractCreature, World world) : base(abstractCreature, world) { }
}
