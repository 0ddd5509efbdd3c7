// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class YellowAI
{
    public YellowAI.YellowPack pack;

    /// <summary>The pack the given yellow lizard belongs to (read from its own AI).</summary>
    public YellowAI.YellowPack Pack(Lizard lizard)
    {
        if (lizard == null || lizard.AI == null || lizard.AI.yellowAI == null) return null;
        return lizard.AI.yellowAI.pack;
    }
}
