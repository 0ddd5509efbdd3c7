// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class ArtificialIntelligence
{
    public virtual float CurrentPlayerAggression(AbstractCreature player) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ArtificialIntelligence self, AbstractCreature player) => 0f, this, player);
    public virtual void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ArtificialIntelligence self) => { }, this);

    /// <summary>The creature this AI runs.</summary>
    public AbstractCreature creature;
    public Tracker tracker;
    public PathFinder pathFinder;
    public NoiseTracker noiseTracker;
    public DenFinder denFinder;

    /// <summary>How this AI relates to a tracked creature now (plain: the stored relationship, else its kind's, else none).</summary>
    public virtual CreatureTemplate.Relationship DynamicRelationship(Tracker.CreatureRepresentation rep)
    {
        if (rep != null && rep.dynamicRelationship != null) return rep.dynamicRelationship.currentRelationship;
        if (rep != null) return StaticRelationship(rep.representedCreature);
        return default(CreatureTemplate.Relationship);
    }

    /// <summary>How this creature's kind relates to the other creature's kind (the AIs' relationships start from it).</summary>
    public CreatureTemplate.Relationship StaticRelationship(AbstractCreature otherCreature)
    {
        return creature.creatureTemplate.CreatureRelationship(otherCreature.creatureTemplate);
    }

    /// <summary>How this AI relates to a creature now, through the tracker's representation of it.</summary>
    public virtual CreatureTemplate.Relationship DynamicRelationship(AbstractCreature crit)
    {
        return DynamicRelationship(tracker != null ? tracker.RepresentationForCreature(crit, false) : null);
    }
}
