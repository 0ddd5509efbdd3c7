// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

/// <summary>What kind of game runs (story or arena) and who plays it.</summary>
public partial class GameSession
{
    public RainWorldGame game;
    /// <summary>The players' abstract creatures, by player number.</summary>
    public List<AbstractCreature> Players = new List<AbstractCreature>();
    public SlugcatStats characterStats;

    public GameSession(RainWorldGame game)
    {
        this.game = game;
    }
}
