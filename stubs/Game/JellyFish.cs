// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class JellyFish : PlayerCarryableItem, IDrawable
{
    public JellyFish(AbstractPhysicalObject abstractPhysicalObject, World world) : base(abstractPhysicalObject) { }

    /// <summary>Tossed away by a creature: its flight is not computed here.</summary>
    public void Tossed(Creature tossedBy)
    {
    }
}
