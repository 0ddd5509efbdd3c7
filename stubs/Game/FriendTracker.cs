// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>The AI module that keeps the creature a creature follows as its friend.</summary>
public partial class FriendTracker : AIModule
{
    /// <summary>The friend, or null.</summary>
    public Creature friend;
}
