// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>The standard path finder most creatures use.</summary>
public partial class StandardPather : PathFinder
{

    /// <summary>The next move towards the destination: path finding is not done here, so none.</summary>
    public virtual MovementConnection FollowPath(WorldCoordinate originPos, bool actuallyFollowingThisPath) => default(MovementConnection);
}
