// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class DaddyAI : ArtificialIntelligence, IAINoiseReaction
{
    /// <summary>The AI of a realized daddy, with its path finder, tracker and noise tracker (it hears).</summary>
    public DaddyAI(AbstractCreature creature, World world)
    {
        this.creature = creature;
        pathFinder = new StandardPather { AI = this, world = world };
        tracker = new Tracker { AI = this };
        noiseTracker = new NoiseTracker { AI = this };
        if (creature.abstractAI != null) creature.abstractAI.RealAI = this;
    }
}
