// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class VulturePather : PathFinder
{
    /// <summary>Path following is path finding: no connection.</summary>
    public MovementConnection FollowPath(WorldCoordinate originPos, bool actuallyFollowingThisPath) => default(MovementConnection);
}
