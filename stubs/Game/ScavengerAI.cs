// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class ScavengerAI : ArtificialIntelligence, IAINoiseReaction
{
    /// <summary>The scavenger this AI runs: its creature's realized creature.</summary>
    public Scavenger scavenger => creature?.realizedCreature as Scavenger;

    /// <summary>The AI of a realized scavenger, with its path finder, tracker and noise tracker (it hears).</summary>
    public ScavengerAI(AbstractCreature creature, World world)
    {
        this.creature = creature;
        pathFinder = new StandardPather { AI = this, world = world };
        tracker = new Tracker { AI = this };
        noiseTracker = new NoiseTracker { AI = this };
        if (creature.abstractAI != null) creature.abstractAI.RealAI = this;
    }

    public Behavior behavior;
    public float agitation;
    public float scared;
    public float backedByPack;
    public float discomfortWithOtherCreatures;
    public float runSpeedGoal;
    public float likeB;
    public float tempLikeB;
    public int arrangeInventoryCounter;
    public int controlWalkCooldown;
    public int goToSquadLeaderFirstTime;
    public int idleCounter;
    public int scavageItemCheck;
    public int lastPickupPressed;
    public int numPickupPressed;
    public int pickupDownTime;
    public List<WorldCoordinate> alreadyIdledAt = new List<WorldCoordinate>();
    public WorldCoordinate? tradeSpot;
    public Tracker.CreatureRepresentation wantToTradeWith;
    public PhysicalObject giftForMe;
    public PhysicalObject scavengeCandidate;
    public DiscomfortTracker discomfortTracker = new DiscomfortTracker();
    public ScavengerCommunicationModule communicationModule = new ScavengerCommunicationModule();
    /// <summary>Set when the scavenger belongs to an outpost; null here.</summary>
    public ScavengerOutpostModule outpostModule;

    // What the real game works out (likes, violence, item values): neutral values here.
    public float LikeOfPlayer(RelationshipTracker.DynamicRelationship dRelation) => 0f;
    public ViolenceType ViolenceTypeAgainstCreature(Tracker.CreatureRepresentation critRep) => null;
    public bool RealWeapon(PhysicalObject obj) => false;
    public float WeaponScore(PhysicalObject obj, bool pickupDropInsteadOfWeaponSelection, bool reallyWantsSpear) => 0f;
    public int CollectScore(PhysicalObject obj, bool weaponFiltered) => 0;
    public float WantToThrowSpearAtCreature(Tracker.CreatureRepresentation critRep) => 0f;
    public void UpdateLookPoint() { }

    public virtual void ControlledBehavior() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ScavengerAI self) => { }, this);
    /// <summary>
    /// Unless a hook replaces it, this gives back the creature's static template relationship
    /// unchanged, unlike the game, which works the relationship out from how this scavenger stands
    /// with that creature.
    /// </summary>
    public virtual CreatureTemplate.Relationship UpdateDynamicRelationship(RelationshipTracker.DynamicRelationship dRelation) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ScavengerAI self, RelationshipTracker.DynamicRelationship dRelation) => self.StaticRelationship(dRelation.trackerRep.representedCreature), this, dRelation);
    /// <summary>
    /// Only the base update runs here, plus ControlledBehavior when the scavenger is
    /// safari-controlled; the game's Update also chooses the scavenger's behavior and acts on it,
    /// and none of that happens in this stub.
    /// </summary>
    public override void Update() => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ScavengerAI self) => { self.BaseUpdate(); if (self.scavenger != null && self.scavenger.safariControlled) self.ControlledBehavior(); }, this);
    void BaseUpdate() => base.Update();
    public virtual void SocialEvent(SocialEventRecognizer.EventID ID, Creature subjectCrit, Creature objectCrit, PhysicalObject involvedItem) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (ScavengerAI self, SocialEventRecognizer.EventID ID, Creature subjectCrit, Creature objectCrit, PhysicalObject involvedItem) => { }, this, ID, subjectCrit, objectCrit, involvedItem);
}
