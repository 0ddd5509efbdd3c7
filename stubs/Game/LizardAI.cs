// Stand-in for the host game: only the members this plug-in uses; not the real game.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RWCustom;
using MonoMod.RuntimeDetour.HookGen;

public partial class LizardAI : ArtificialIntelligence, IAINoiseReaction
{
    public override float CurrentPlayerAggression(AbstractCreature player) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (LizardAI self, AbstractCreature player) => base.CurrentPlayerAggression(player), this, player);
    /// <summary>
    /// Unhooked, this stub never wants to bite, while the game's AI decides from its relationship
    /// to the target.
    /// </summary>
    public virtual bool DoIWantToBiteThisCreature(Tracker.CreatureRepresentation target) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (LizardAI self, Tracker.CreatureRepresentation target) => false, this, target);
    public virtual CreatureTemplate.Relationship UpdateDynamicRelationship(RelationshipTracker.DynamicRelationship dRelation) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (LizardAI self, RelationshipTracker.DynamicRelationship dRelation) => self.StaticRelationship(dRelation.trackerRep.representedCreature), this, dRelation);
    public virtual void AggressiveBehavior(Tracker.CreatureRepresentation target, float tongueChance) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (LizardAI self, Tracker.CreatureRepresentation target, float tongueChance) => { }, this, target, tongueChance);
    public virtual void SocialEvent(SocialEventRecognizer.EventID ID, Creature subjectCrit, Creature objectCrit, PhysicalObject involvedItem) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (LizardAI self, SocialEventRecognizer.EventID ID, Creature subjectCrit, Creature objectCrit, PhysicalObject involvedItem) => { }, this, ID, subjectCrit, objectCrit, involvedItem);
    public virtual bool DoIWantToHoldThisWithMyTongue(BodyChunk chunk) => HookEndpointManager.Run(MethodBase.GetCurrentMethod(), (LizardAI self, BodyChunk chunk) => false, this, chunk);

    public Lizard lizard;
    public float runSpeed;

    /// <summary>The AI of a realized lizard, with its tracker, stuck tracker and noise tracker (it hears); red lizards also get a spit tracker, yellow lizards their pack AI.</summary>
    public LizardAI(AbstractCreature creature, World world)
    {
        this.creature = creature;
        lizard = creature.realizedCreature as Lizard;
        tracker = new Tracker { AI = this };
        stuckTracker = new StuckTracker();
        noiseTracker = new NoiseTracker { AI = this };
        if (creature.creatureTemplate.type == CreatureTemplate.Type.RedLizard) redSpitAI = new LizardAI.LizardSpitTracker();
        if (creature.creatureTemplate.type == CreatureTemplate.Type.YellowLizard) yellowAI = new YellowAI(this);
        if (creature.abstractAI != null) creature.abstractAI.RealAI = this;
    }
    public Tracker.CreatureRepresentation casualAggressionTarget;
    public Tracker.CreatureRepresentation focusCreature;
    public LizardAI.LizardSpitTracker redSpitAI;
    public YellowAI yellowAI;
    public StuckTracker stuckTracker;

    // Judgements of the real AI: not rebuilt here.
    public virtual bool UnpleasantFallRisk(IntVector2 tile) => false;
    public virtual void BitCreature(BodyChunk chunk) { }

    /// <summary>Spit state of a spitting lizard's AI: plain fields.</summary>
    public partial class LizardSpitTracker
    {
        public bool spitting;
        public bool wantToSpit;
        public WorldCoordinate spitFromPos;
        public int delay;
        public bool AtSpitPos { get; set; }
    }
}
