// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

namespace MoreSlugcats
{
    public partial class SlugNPCAI : ArtificialIntelligence
    {
        public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SlugNPCAI self) => { }, this);
        public virtual void Move() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SlugNPCAI self) => { }, this);
        public virtual void DecideBehavior() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SlugNPCAI self) => { }, this);
        public virtual void Communicate(Player player) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SlugNPCAI self, Player player) => { }, this, player);
        public virtual CreatureTemplate.Relationship UpdateDynamicRelationship(RelationshipTracker.DynamicRelationship dRelation) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SlugNPCAI self, RelationshipTracker.DynamicRelationship dRelation) => default, this, dRelation);
    }
}
