// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

/// <summary>A run of arena rounds and the players' running scores.</summary>
public partial class ArenaSitting
{
    public List<ArenaPlayer> players = new List<ArenaPlayer>();

    public partial class ArenaPlayer
    {
        public int playerNumber;
        public int parries;

        public ArenaPlayer(int playerNumber)
        {
            this.playerNumber = playerNumber;
        }
    }
}
