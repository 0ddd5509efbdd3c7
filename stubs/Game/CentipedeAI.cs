// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class CentipedeAI : ArtificialIntelligence
{
    public virtual bool DoIWantToShockCreature(AbstractCreature critter) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (CentipedeAI self, AbstractCreature critter) => false, this, critter);
    public virtual CreatureTemplate.Relationship UpdateDynamicRelationship(RelationshipTracker.DynamicRelationship dRelation) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (CentipedeAI self, RelationshipTracker.DynamicRelationship dRelation) => self.StaticRelationship(dRelation.trackerRep.representedCreature), this, dRelation);

    /// <summary>How much the AI wants to move (0 = stay).</summary>
    public float run;

    /// <summary>The AI of a realized centipede, with its path finder.</summary>
    public CentipedeAI(AbstractCreature creature, World world)
    {
        this.creature = creature;
        pathFinder = new CentipedePather { AI = this, world = world };
        if (creature.abstractAI != null) creature.abstractAI.RealAI = this;
    }
}
