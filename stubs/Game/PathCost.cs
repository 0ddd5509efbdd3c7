// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>What moving through a kind of terrain costs a creature, and whether it may at all.</summary>
public partial struct PathCost
{
    public float resistance;
    public PathCost.Legality legality;

    public PathCost(float resistance, PathCost.Legality legality)
    {
        this.resistance = resistance;
        this.legality = legality;
    }

    public bool Allowed => legality == PathCost.Legality.Allowed;
}
