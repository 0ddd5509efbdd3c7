// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class VultureAI : ArtificialIntelligence
{
    public Vulture vulture;

    /// <summary>The AI of a realized vulture, with its path finder, tracker, stuck tracker and looker.</summary>
    public VultureAI(AbstractCreature creature, World world)
    {
        this.creature = creature;
        vulture = creature.realizedCreature as Vulture;
        pathFinder = new VulturePather { AI = this, world = world };
        tracker = new Tracker { AI = this };
        stuckTracker = new StuckTracker { AI = this };
        creatureLooker = new CreatureLooker { creature = vulture };
        if (creature.abstractAI != null) creature.abstractAI.RealAI = this;
    }
    public Behavior behavior = Behavior.Idle;
    public Tracker.CreatureRepresentation focusCreature;
    public bool preyInTuskChargeRange;
    public CreatureLooker creatureLooker;
    public StuckTracker stuckTracker;
    public AIModule disencouragedTracker;

    public virtual bool OnlyHurtDontGrab(PhysicalObject testObj) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureAI self, PhysicalObject testObj) => false, this, testObj);
    public virtual CreatureTemplate.Relationship UpdateDynamicRelationship(RelationshipTracker.DynamicRelationship dRelation) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureAI self, RelationshipTracker.DynamicRelationship dRelation) => self.StaticRelationship(dRelation.trackerRep.representedCreature), this, dRelation);
    /// <summary>
    /// Unhooked, this gives null, unlike the game's, which names the module tracking that
    /// relationship.
    /// </summary>
    public virtual AIModule ModuleToTrackRelationship(CreatureTemplate.Relationship relationship) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (VultureAI self, CreatureTemplate.Relationship relationship) => default(AIModule), this, relationship);
}
