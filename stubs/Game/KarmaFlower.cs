// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>A flower that keeps the eater's karma.</summary>
public partial class KarmaFlower : PlayerCarryableItem, IDrawable, IPlayerEdible
{
    public bool Edible => true;

    /// <summary>It fills no food pips.</summary>
    public int FoodPoints => 0;

    /// <summary>Eaten in one bite.</summary>
    public void BitByPlayer(Creature.Grasp grasp, bool eu) => EatenInOneBite(grasp);
}
