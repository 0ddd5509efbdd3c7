// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>Looks to the Moon's memory of the slugcat.</summary>
public partial class SLOrcacleState
{
    public int playerEncounters;
    public int playerEncountersWithMark;
}
