// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>The on-screen effect of a player's adrenaline: drawing only, nothing here.</summary>
public partial class AdrenalineEffect : UpdatableAndDeletable
{
    public AdrenalineEffect(Player player)
    {
    }
}
