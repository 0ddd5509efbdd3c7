// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Player
{
    /// <summary>Something other than the input device that drives a player's input.</summary>
    public partial class PlayerController
    {
        public virtual Player.InputPackage GetInput() => default(Player.InputPackage);
    }
}
