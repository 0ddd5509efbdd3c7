// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class ScavengerAI : ArtificialIntelligence
{
    public virtual void ControlledBehavior() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ScavengerAI self) => { }, this);
    public virtual CreatureTemplate.Relationship UpdateDynamicRelationship(RelationshipTracker.DynamicRelationship dRelation) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ScavengerAI self, RelationshipTracker.DynamicRelationship dRelation) => default, this, dRelation);
    public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ScavengerAI self) => { }, this);
    public virtual void SocialEvent(SocialEventRecognizer.EventID ID, Creature subjectCrit, Creature objectCrit, PhysicalObject involvedItem) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ScavengerAI self, SocialEventRecognizer.EventID ID, Creature subjectCrit, Creature objectCrit, PhysicalObject involvedItem) => { }, this, ID, subjectCrit, objectCrit, involvedItem);
}
