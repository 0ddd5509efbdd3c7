// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class CentipedePather : StandardPather
{
    // Path judgement of the real game: not rebuilt here.
    public virtual bool TileClosestToGoal(WorldCoordinate tile, WorldCoordinate other) => false;
}
