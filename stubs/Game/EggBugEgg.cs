// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class EggBugEgg : PlayerCarryableItem, IDrawable
{
    public EggBugEgg(AbstractPhysicalObject abstractPhysicalObject) : base(abstractPhysicalObject) { }
}
