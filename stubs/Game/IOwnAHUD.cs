// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>Something a HUD belongs to (a player).</summary>
public partial interface IOwnAHUD
{
    /// <summary>Whether the owner is showing the map now.</summary>
    bool RevealMap { get; }
}
