// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class LizardPather : PathFinder
{
    // Path following of the real game is not rebuilt here: no connection to follow.
    public virtual MovementConnection FollowPath(WorldCoordinate originPos, int? bodyDirection, bool actuallyFollowingThisPath) => default(MovementConnection);
}
