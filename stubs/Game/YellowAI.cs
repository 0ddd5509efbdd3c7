// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class YellowAI
{
    public YellowAI.YellowPack pack;

    /// <summary>A yellow lizard's pack AI: it starts with a pack of its own, with the lizard as leader and only member.</summary>
    public YellowAI(ArtificialIntelligence AI)
    {
        pack = new YellowAI.YellowPack { PackLeader = AI.creature };
        pack.members.Add(new YellowAI.YellowPack.PackMember { lizard = AI.creature });
    }

    /// <summary>The pack the given yellow lizard belongs to (read from its own AI).</summary>
    public YellowAI.YellowPack Pack(Lizard lizard)
    {
        if (lizard == null || lizard.AI == null || lizard.AI.yellowAI == null) return null;
        return lizard.AI.yellowAI.pack;
    }
}
