// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class Deer
{
    public partial class PlayerInAntlers
    {
        public Player player;
        public bool playerDisconnected;

        public PlayerInAntlers(Player player, Deer deer)
        {
            this.player = player;
        }
    }
}
