// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Rock : Weapon
{
    public Rock(AbstractPhysicalObject abstractPhysicalObject, World world) : base(abstractPhysicalObject, world) { }

}
