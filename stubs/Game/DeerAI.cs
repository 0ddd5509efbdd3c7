// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class DeerAI : ArtificialIntelligence
{
    public StuckTracker stuckTracker;
    public int restingCounter;
    public int closeEyesCounter;
    public int layDownAndRestCounter;
    public int kneelCounter;
    public WorldCoordinate cantEatFromCoordinate;
    public bool AllowMovementBetweenRooms;
}
