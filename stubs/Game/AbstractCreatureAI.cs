// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System.Collections.Generic;

/// <summary>The part of a creature's AI that runs while it is abstract: where it wants to go.</summary>
public partial class AbstractCreatureAI
{
    public World world;
    public AbstractCreature parent;
    /// <summary>The AI of the realized creature; null while the creature is abstract.</summary>
    public ArtificialIntelligence RealAI;
    public WorldCoordinate destination;
    /// <summary>The coordinates still to go through, next first.</summary>
    public List<WorldCoordinate> path = new List<WorldCoordinate>();

    public AbstractCreatureAI(World world, AbstractCreature parent)
    {
        this.world = world;
        this.parent = parent;
    }

    protected AbstractCreatureAI() : this(null, null) { }

    public virtual void SetDestination(WorldCoordinate destination)
    {
        this.destination = destination;
    }

    /// <summary>Moves the creature along its path by that many steps.</summary>
    public void FollowPath(int time)
    {
        for (int i = 0; i < time && path.Count > 0; i++)
        {
            WorldCoordinate next = path[0];
            path.RemoveAt(0);
            parent?.Move(next);
        }
    }
}
