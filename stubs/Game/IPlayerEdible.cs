// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>Something a player can eat, bite by bite.</summary>
public partial interface IPlayerEdible
{
    bool Edible { get; }
    int FoodPoints { get; }
    void BitByPlayer(Creature.Grasp grasp, bool eu);
}
