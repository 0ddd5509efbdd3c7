// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>How uncomfortable an AI finds a tile.</summary>
public partial class DiscomfortTracker
{
    /// <summary>What the real game works out from threats and crowding: 0 here.</summary>
    public float DiscomfortOfTile(WorldCoordinate coord) => 0f;
}
