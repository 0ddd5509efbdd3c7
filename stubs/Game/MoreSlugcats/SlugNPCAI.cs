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
        // Plain bodies: the AI decides its behaviour on each update; the pup's own movement is not
        // rebuilt, so its plain move writes an empty input package.
        public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SlugNPCAI self) => { self.BaseUpdate(); self.DecideBehavior(); }, this);
        public virtual void Move() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SlugNPCAI self) => { self.cat.input[0] = default(Player.InputPackage); }, this);
        public virtual void DecideBehavior() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SlugNPCAI self) => { }, this);
        public virtual void Communicate(Player player) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SlugNPCAI self, Player player) => { }, this, player);
        public virtual CreatureTemplate.Relationship UpdateDynamicRelationship(RelationshipTracker.DynamicRelationship dRelation) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (SlugNPCAI self, RelationshipTracker.DynamicRelationship dRelation) => self.StaticRelationship(dRelation.trackerRep.representedCreature), this, dRelation);
        void BaseUpdate() => base.Update();

        /// <summary>The AI of a realized slugpup, with its tracker and friend tracker.</summary>
        public SlugNPCAI(AbstractCreature creature, World world)
        {
            this.creature = creature;
            tracker = new Tracker { AI = this };
            friendTracker = new FriendTracker { AI = this };
            if (creature.abstractAI != null) creature.abstractAI.RealAI = this;
        }

        /// <summary>The slugpup this AI runs.</summary>
        public Player cat => creature != null ? creature.realizedCreature as Player : null;
        public SlugNPCAI.BehaviorType behaviorType;
        public FriendTracker friendTracker;
        public bool catchPoles;
        public PhysicalObject grabTarget;
        public int heldWiggle;

        /// <summary>What the pup is doing.</summary>
        public partial class BehaviorType : ExtEnum<BehaviorType>
        {
            public BehaviorType(string value, bool register = false) : base(value, register) { }
            public static readonly BehaviorType BeingHeld = new BehaviorType("BeingHeld", true);
            public static readonly BehaviorType OnHead = new BehaviorType("OnHead", true);
        }
    }
}
