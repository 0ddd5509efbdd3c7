// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>A mushroom that slows the eater's world down.</summary>
public partial class Mushroom : PlayerCarryableItem, IDrawable, IPlayerEdible
{
    public Mushroom(AbstractPhysicalObject abstractPhysicalObject) : base(abstractPhysicalObject) { }

    public bool Edible => true;

    /// <summary>It fills no food pips.</summary>
    public int FoodPoints => 0;

    /// <summary>Eaten in one bite.</summary>
    public void BitByPlayer(Creature.Grasp grasp, bool eu) => EatenInOneBite(grasp);
}
