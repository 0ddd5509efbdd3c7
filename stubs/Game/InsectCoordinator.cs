// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>Keeps a room's swarms of small insects.</summary>
public partial class InsectCoordinator : UpdatableAndDeletable
{
}
